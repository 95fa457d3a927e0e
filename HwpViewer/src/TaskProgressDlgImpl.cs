/*
 * Implements the progress-dialog site for a document save. Run polls the document every 50 ms
 * while its "GetSaveInProgress" query returns "TRUE", and forwards the "GetSaveProgressRate" value
 * to Framework.ProgressDlg under the Id that the dialog assigns. Cancelling is not supported, and
 * Complete and Dispose do nothing.
 */
using Talretec.Controls;
using IProgressEngineSite = Talretec.Controls.ProgressDlg.IProgressEngineSite;
using HwpAppModule;
using System;

namespace Hwp
{
    public sealed class TaskProgressDlgImpl : IProgressEngineSite, IDisposable
    {
        Engine Engine = null;
        HwpAppDocProxy DocProxy = null;
        int Id = -1;
        public string Caption = string.Empty;
        public string Text = string.Empty;
        public TaskProgressDlgImpl(Engine engine, HwpAppDocProxy doc)
        {
            Engine = engine; DocProxy = doc;
        }
        int IProgressEngineSite.Id { get => Id; set => Id = value; }

        IntPtr IProgressEngineSite.Run()
        {
            while(DocProxy.ProcessQuery("GetSaveInProgress") == "TRUE")
            {
                System.Threading.Thread.Sleep(50);
                // int.Parse throws if the rate query returns text that is not an integer.
                Engine.Framework.ProgressDlg(Id, Text, Caption, int.Parse(DocProxy.ProcessQuery("GetSaveProgressRate")), null);
                
            }          
            return IntPtr.Zero;
        }

        bool IProgressEngineSite.IsSupportCancel()
        {
            return false;
        }

        void IProgressEngineSite.Cancel()
        {
        }

        void IProgressEngineSite.Complete(IntPtr param)
        {
        }

        void IDisposable.Dispose()
        {
        }
    }
}
