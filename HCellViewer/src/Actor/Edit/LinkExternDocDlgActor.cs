/*
 * Connects the external document link dialog to document actions. OnInit runs the base setup and
 * then subscribes five dialog events; Dispose removes those subscriptions, once. Open source opens
 * each selected linked path that exists and warns for each one that does not. Change source, break
 * link, check state and update value each run one link action with the dialog's parameter set, and
 * break link writes the action's result back into the event args.
 */
using Hcl.Dialog;
using HclAppModule;
using BriraTor;
using Talretec.Controls;
using System;
using System.IO;
using System.Windows;

namespace Hcl.Actor.Edit
{
    internal class LinkExternDocDlgActor : HclDlgActor
    {
        /// <summary>
        /// Set after the first Dispose, so later calls return at once and handlers are not detached
        /// twice.
        /// </summary>
        private bool disposed;

        protected override bool OnInit(HclCommand command)
        {
            // The handlers are attached whatever the base call returns, and its result is passed
            // back unchanged; Dlg must be a LinkExternDocDlg by this point.
            bool bResult = base.OnInit(command);
            (Dlg as LinkExternDocDlg).ExecuteOpenSource += new RoutedEventHandler(LinkExternDocDlgActor_ExecuteOpen);
            (Dlg as LinkExternDocDlg).ExecuteChangeSource += new RoutedEventHandler(LinkExternDocDlgActor_ExecuteChange);
            (Dlg as LinkExternDocDlg).ExecuteBreakLink += new RoutedEventHandler(LinkExternDocDlgActor_ExecuteBreakLink);
            (Dlg as LinkExternDocDlg).ExecuteCheckState += new RoutedEventHandler(LinkExternDocDlgActor_ExecuteCheckState);
            (Dlg as LinkExternDocDlg).ExecuteUpdateValue += new RoutedEventHandler(LinkExternDocDlgActor_ExecuteUpdateValue);

            return bResult;
        }

        //
        // dispose
        //
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            // Handlers are detached only on an explicit dispose, not on the finalizer path where
            // disposing is false.
            if (disposing)    
            {
                UnregisterEvent();
            }

            base.Dispose(disposing);

            this.disposed = true;
        }

        /// <summary>
        /// Each -= builds a new delegate to the same method; delegate equality makes it remove the
        /// handler that OnInit added.
        /// </summary>
        protected void UnregisterEvent()
        {
            (Dlg as LinkExternDocDlg).ExecuteOpenSource -= new RoutedEventHandler(LinkExternDocDlgActor_ExecuteOpen);
            (Dlg as LinkExternDocDlg).ExecuteChangeSource -= new RoutedEventHandler(LinkExternDocDlgActor_ExecuteChange);
            (Dlg as LinkExternDocDlg).ExecuteBreakLink -= new RoutedEventHandler(LinkExternDocDlgActor_ExecuteBreakLink);
            (Dlg as LinkExternDocDlg).ExecuteCheckState -= new RoutedEventHandler(LinkExternDocDlgActor_ExecuteCheckState);
            (Dlg as LinkExternDocDlg).ExecuteUpdateValue -= new RoutedEventHandler(LinkExternDocDlgActor_ExecuteUpdateValue);
        }

        private void LinkExternDocDlgActor_ExecuteOpen(object sender, RoutedEventArgs e)
        {
            //
            // openSource Clicked
            HclFrame frame = HclApp.Instance.Current;

            // Each int in the index array is a position in the path array and selects one linked
            // path.
            TalretecParameterArray pathArray = Dlg.Set.GetItemArray((int)HclDefine.ParamId.IDP_LINK_EXTERN_DOC_PATH_ARRAY);
            TalretecParameterArray selectedPathArray = Dlg.Set.GetItemArray((int)HclDefine.ParamId.IDP_LINK_EXTERN_DOC_INDEX_ARRAY);

            String path = null;
            int selectedIndex = -1;
            // Example: indices [2, 0] open path 2 first and then path 0.
            for (int idx = 0; idx < selectedPathArray.GetCount(); ++idx)
            {
                selectedIndex = selectedPathArray.GetInt(idx);
                path = pathArray.GetString(selectedIndex);
                // Null or empty paths are skipped without a message.
                if (!string.IsNullOrEmpty(path))
                {
                    FileInfo fi = new FileInfo(path);
                    if (fi.Exists)
                    {
                        frame.OpenDocument(path, 0, 0);
                    }
                    else
                    {
                        // 파일이 존재하지 않는 경우 <%FILENAME%> 파일이 존재하지 않습니다.
                        string formatString = HclDlgApp.ControlEngine.StringManager.GetFormatString("IDS_FILE_NOT_EXIST");
                        string message = null;
                        // If no format string is found, the message falls back to the full path
                        // alone.
                        if (formatString != null)
                        {
                            // The format string receives the file name, without its folder, as
                            // argument 0.
                            message = string.Format(formatString, fi.Name);
                        }
                        else
                        {
                            message = fi.FullName;
                        }

                        HclDlgApp.ControlEngine.Framework.WarningMessage(message);
                    }
                }
            }
        }

        private void LinkExternDocDlgActor_ExecuteChange(object sender, RoutedEventArgs e)
        {
            // Runs the change-source action with the dialog's set under this actor's marker; the
            // result is not used.
            HclActionManager.GetInstance().ExecuteAction(Marker, (int)HclDefine.ActionId.IDA_LINK_EXTERN_DOC_CHANGE_SOURCE, Dlg.Set);
        }

        private void LinkExternDocDlgActor_ExecuteBreakLink(object sender, RoutedEventArgs e)
        {
            // The result is passed back through LinkExternArgs, so this event must be raised with
            // that argument type.
            bool isOK = HclActionManager.GetInstance().ExecuteAction(Marker, (int)HclDefine.ActionId.IDA_LINK_EXTERN_DOC_BREAK, Dlg.Set);
            (e as LinkExternArgs).isOK = isOK;
        }

        private void LinkExternDocDlgActor_ExecuteCheckState(object sender, RoutedEventArgs e)
        {
            // Runs the check-state action on the dialog's set; the result is not used.
            HclActionManager.GetInstance().ExecuteAction(Marker, (int)HclDefine.ActionId.IDA_LINK_EXTERN_DOC_CHECK_STATE, Dlg.Set);
        }

        private void LinkExternDocDlgActor_ExecuteUpdateValue(object sender, RoutedEventArgs e)
        {
            // Runs the update-value action on the dialog's set; the result is not used.
            HclActionManager.GetInstance().ExecuteAction(Marker, (int)HclDefine.ActionId.IDA_LINK_EXTERN_DOC_UPDATE_VALUE, Dlg.Set);
        }
    }
}
