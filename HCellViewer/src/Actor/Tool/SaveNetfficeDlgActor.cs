/*
 * Saves the current document to the Netffice drive. OnExecute runs the same proxy, protocol and
 * session-or-login checks as the load actor before calling SaveNetfficeStorage. For chat commands
 * the save type picks the route. Save-as writes to the FilePath argument or falls back to the
 * dialog, and save overwrites a document whose name contains the Netffice server URL or else shows
 * the dialog; failures are reported to the chatbot. Other invocations always show the save dialog.
 */
using System;
using System.Linq;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;

using HclAppModule;
using BrineVo;

using Talretec.Office.Dlg;
using System.IO;
using Hcl.Define;
using Hcl.Dialog;

namespace Hcl.Actor.Tool
{
    class SaveNetfficeDlgActor : HclParamActor // OnModify, OnExecute
    {
        /// <summary>
        /// eNormal is the default. The two chatbot values are set by NetfficeSaveActor and
        /// NetfficeSaveAsActor.
        /// </summary>
        public enum SaveType
        {
            eNormal = 0,
            eChatbotSave,
            eChatbotSaveAs,
        }

        private RunEventArgs m_Args = null;
        private SaveType m_eSaveType = SaveType.eNormal;

        protected override int OnModify(BriraTor.TalretecParameterSet set)
        {
            return (int)ModifyResult.CREATE_PARAMTER;
        }

        protected override void OnSetRunEventArgs(RunEventArgs args)
        {
            this.m_Args = args;
        }

        /// <summary>
        /// The subclasses call this in OnInit before base.OnInit.
        /// </summary>
        protected virtual void SetSaveType(SaveType type)
        {
            this.m_eSaveType = type;
        }

        protected override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            NetfficeUtilProxy netfficeUtil = new NetfficeUtilProxy();
            if (!netfficeUtil.IsUsable())
                return false;

            if (!netfficeUtil.InitProtocolModule())
                return false;

            // Once the proxy checks pass, OnExecute returns true whatever the save result.
            if (netfficeUtil.FindSessionByNetfficeDriveUrl())
            {
                this.SaveNetfficeStorage();
            }
            else
            {
                if (Talretec.Office.Util.NetfficeUtil.Login(HclApp.ControlEngine, true))
                    this.SaveNetfficeStorage();
            }

            return true;
        }

        protected bool SaveNetfficeStorage()
        {
            bool result = false;
            HclFrame hclFrame = HclApp.Instance.Current;
            if (null == hclFrame)
                return result;

            // With eNormal neither inner branch runs, so under a chat command result stays false
            // and NetfficeSave_00 is sent.
            if (null != m_Args && CommandType.CHATCOMMAND == m_Args.CommandType)
            {
                string errID = "NetfficeSave_00";
                if (m_eSaveType == SaveType.eChatbotSaveAs)
                {
                    string filePath;
                    if (m_Args.ArgDic.TryGetValue("FilePath", out filePath))
                    {
                        // An explicit path is saved with HCLFILETYPE_NONE and the progress flag.
                        result = hclFrame.SaveDocument((uint)HclDef.HclSaveFlag.SHOWPROGRESS, filePath, HclDef.HclFileType.HCLFILETYPE_NONE);
                    }
                    else
                    {
                        result = OpenNetfficeFileDialog();
                    }
                }
                else if (m_eSaveType == SaveType.eChatbotSave)
                {
                    string filePath = hclFrame.GetDocumentFullName();
                    // Overwrite applies only when the full name contains the Netffice server URL.
                    // An empty name or any other path goes to the dialog.
                    if (!String.IsNullOrEmpty(filePath) && filePath.Contains(HclApp.PathManager.NetfficeServerUrl))
                    {
                        result = hclFrame.SaveDocument((uint)HclDef.HclSaveFlag.OVERWRITE, null, HclDef.HclFileType.HCLFILETYPE_NONE);
                    }
                    else
                    {
                        result = this.OpenNetfficeFileDialog();
                    }
                }

                if (!result)
                    m_Args.Engine.Framework.ExecuteCommand("TalretecChatBot_FailExecuteCommand", errID);
            }
            else
            {
                result = this.OpenNetfficeFileDialog();
            }

            return result;
        }

        private bool OpenNetfficeFileDialog()
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (null == hclFrame)
                return false;

            string filePath = hclFrame.GetDocumentFullName();
            string namenoext = String.Empty;

            // When the full name is null or empty, the document title becomes the default name.
            // Otherwise the file name without extension is used; for example, C:\docs\report.cell
            // gives report.
            if (String.IsNullOrEmpty(filePath))
            {
                namenoext = hclFrame.GetDocumentTitle();
            }
            else
            {
                namenoext = Path.GetFileNameWithoutExtension(filePath);
            }

            var netfficefiledlg = new NetfficeFileDlg(HclDlgApp.ControlEngine, CommonNetfficeFileDlg.NetfficeDlgType.NFDLG_SaveFile, Marker);
            if (!netfficefiledlg.IsUsable())
            {
                netfficefiledlg.Dispose();
                return false;
            }

            string filter = HclUtilProxy.GetDramezaDocsFileFilter(false);
            bool result = false;
            netfficefiledlg.AddFilter(filter);
            netfficefiledlg.SetDefaultFileName(namenoext);
            netfficefiledlg.SetDefaultFileIndex();
            var showResult = netfficefiledlg.ShowDialog();
            if (showResult == true)
            {
                var filePathName = netfficefiledlg.GetPathName();
                if (!String.IsNullOrEmpty(filePathName))
                {
                    // The dialog's file type index plus one is converted to the save file type;
                    // for example, index 0 is passed as 1.
                    HclDef.HclFileType fileType = (HclDef.HclFileType)HclUtilProxy.GetDramezaDocsSaveFileType(netfficefiledlg.GetFileTypeIndex() + 1);
                    result = hclFrame.SaveDocument((uint)HclDef.HclSaveFlag.SHOWPROGRESS, filePathName, fileType);
                }
            }
            // The dialog is disposed on every path after creation, including the unusable case.
            netfficefiledlg.Dispose();

            return result;
        }
    }

    class NetfficeSaveActor : SaveNetfficeDlgActor
    {
        protected override bool OnInit(HclCommand command)
        {
            this.SetSaveType(SaveType.eChatbotSave);
            return base.OnInit(command);
        }
    }

    class NetfficeSaveAsActor : SaveNetfficeDlgActor
    {
        protected override bool OnInit(HclCommand command)
        {
            this.SetSaveType(SaveType.eChatbotSaveAs);
            return base.OnInit(command);
        }        
    }
}
