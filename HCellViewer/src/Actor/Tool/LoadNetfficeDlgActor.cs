/*
 * Opens a document from the Netffice drive. OnModify asks for a new parameter set and
 * OnSetRunEventArgs keeps the run arguments. OnExecute checks that the Netffice proxy is usable
 * and its protocol module starts, logs in when no drive session exists, and then calls
 * OpenNetfficeStorage. Chat commands name the file in their FilePath argument and report failures
 * back to the chatbot; all other runs show the Netffice open dialog.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclAppModule;
using BrineVo;

using Talretec.Office.Dlg;
using Talretec.Office.Util;
using Hcl.Define;
using Hcl.Dialog;

namespace Hcl.Actor.Tool
{
    class LoadNetfficeDlgActor : HclParamActor // OnModify, OnExecute
    {
        /// <summary>
        /// While this is null, OpenNetfficeStorage treats the run as a non-chat one and shows the
        /// dialog.
        /// </summary>
        private RunEventArgs m_Args = null;

        protected override int OnModify(BriraTor.TalretecParameterSet set)
        {
            return (int)ModifyResult.CREATE_PARAMTER;
        }

        protected override void OnSetRunEventArgs(RunEventArgs args)
        {
            this.m_Args = args;
        }

        protected override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            NetfficeUtilProxy netfficeUtil = new NetfficeUtilProxy();
            if (!netfficeUtil.IsUsable())
                return false;

            if (!netfficeUtil.InitProtocolModule())
                return false;

            // Once the proxy checks pass, OnExecute returns true even when login is declined or
            // opening fails.
            if (netfficeUtil.FindSessionByNetfficeDriveUrl())
            {
                this.OpenNetfficeStorage();
            }
            else
            {
                if (Talretec.Office.Util.NetfficeUtil.Login(HclApp.ControlEngine, true))
                    this.OpenNetfficeStorage();
            }

            return true;
        }

        protected bool OpenNetfficeStorage()
        {
            bool result = false;
            if (null != this.m_Args && CommandType.CHATCOMMAND == this.m_Args.CommandType)
            {
                string filePath;
                // NetfficeOpen_00 is sent when the open call fails, and NetfficeOpen_01 when no
                // FilePath argument is given.
                string errID = "NetfficeOpen_00";
                if (this.m_Args.ArgDic.TryGetValue("FilePath", out filePath))
                {
                    result = HclFileManager.Instance.OpenDocument(HclApp.Instance.Current, filePath, (uint)HclDef.HclOpenFlag.SHOWPROGRESS,
                                                                                                        (uint)HclDef.HclOpenFlag.MOVETO_HOFF_ROOT, null);
                }
                else
                {
                    errID = "NetfficeOpen_01";
                }

                if (!result)
                    this.m_Args.Engine.Framework.ExecuteCommand("TalretecChatBot_FailExecuteCommand", errID);
            }
            else
            {
                result = OpenNetfficeFileDialog();
            }

            return result;
        }

        private bool OpenNetfficeFileDialog()
        {
            bool result = false;

            Engine engine = HclDlgApp.ControlEngine;
            var netfficefiledlg = new NetfficeFileDlg(engine, CommonNetfficeFileDlg.NetfficeDlgType.NFDLG_OpenFile, Marker);
            if (!netfficefiledlg.IsUsable())
            {
                netfficefiledlg.Dispose();
                return false;
            }

            // The all-files filter is added before the documents filter, and .cell is the default
            // extension.
            string stringall = engine.StringManager.GetString("IDS_FILE_FILTER_ALL", false);
            netfficefiledlg.AddFilter(stringall);
            string filter = HclUtilProxy.GetDramezaDocsFileFilter(true);
            netfficefiledlg.AddFilter(filter);
            netfficefiledlg.SetDefaultExt(".cell");
            netfficefiledlg.SetDefaultFileIndex();
            var showResult = netfficefiledlg.ShowDialog();
            // ShowDialog returns a nullable bool, so only an explicit true opens the chosen path.
            if (showResult == true)
            {
                var filePathName = netfficefiledlg.GetPathName();
                if (!String.IsNullOrEmpty(filePathName))
                {
                    result = HclFileManager.Instance.OpenDocument(HclApp.Instance.Current, filePathName, (uint)HclDef.HclOpenFlag.SHOWPROGRESS,
                                                                                                        (uint)HclDef.HclOpenFlag.MOVETO_HOFF_ROOT, null);
                }
            }
            // The dialog is disposed on every path after creation, including the unusable case
            // above.
            netfficefiledlg.Dispose();

            return result;
        }
    }
}
