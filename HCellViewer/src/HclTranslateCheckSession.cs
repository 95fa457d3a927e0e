/*
 * Runs as a progress dialog task that checks whether the translator session is logged in, then
 * updates the frame's translate state and workspace. Run does the check and stores the result in
 * IsLogin. Complete reads IsLogin to set the state and logs out whenever a login was found. Cancel
 * closes the progress dialog, logs out and sets the state to off.
 */
using System;
using System.Diagnostics;
using Talretec.Controls;
using IProgressEngineSite = Talretec.Controls.ProgressDlg.IProgressEngineSite;

namespace Hcl
{
    using BrineVo;

    public class HclTranslateCheckSession : IProgressEngineSite, IDisposable
    {
        HclFrame frame;

        public int Id { get; set; }
        public Boolean IsLogin { get; set; }

        public HclTranslateCheckSession(HclFrame frame)
        {
            this.frame = frame;

        }

        public Boolean IsSupportCancel()
        {
            return true;
        }
        public void Cancel()
        {
            ((Framework)HclApp.Framework).ProgressDlg(Id, "", "", -2);

            frame.LogoutTranslate();

            frame.SetTranslateState(false);
            frame.UpdateWorkspace("IDC_TRANSLATE");

            Trace.WriteLine("HclTranslateCheckSession::Cancel");
        }
        public IntPtr Run()
        {
            Trace.WriteLine("HslTranslateCheckSession::Run - Start");

            // 번역방: 로그인 상태 확인
            TalretecTranslatorSessionUIProxy proxy = new TalretecTranslatorSessionUIProxy();
            if (proxy == null)
            {
                return IntPtr.Zero;
            }

            // IsLogin is only written here, so Complete sees false if Run never reached this line.
            IsLogin = proxy.IsLogined();

            Trace.WriteLine("HclTranslateCheckSession::Run - End");

            return IntPtr.Zero;
        }

        public void Complete(IntPtr param)
        {
            Trace.WriteLine(string.Format("HclTranslateCheckSession::Complete - {0}", IsLogin.ToString()));

            frame.SetTranslateState(IsLogin);

            // 정책과 관계없이 로그인은 초기화한다
            if (IsLogin)
            {
                // The state has already been set to true when the session is logged out here.
                frame.LogoutTranslate();
            }

            frame.UpdateWorkspace("IDC_TRANSLATE");
        }


        bool disposed;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;


            if (disposing)
            {
                // Disposal only drops the frame reference and releases nothing else.
                frame = null;
            }

            disposed = true;
        }
    }   
}
