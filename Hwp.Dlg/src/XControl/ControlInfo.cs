using System;
using System.Windows;

namespace Hwp.XControl
{
    /// <summary>
    /// <para>XControl 메시지 싞호</para>
    /// </summary>
    public class Message : IDisposable
    {
        /// <summary>
        /// disposed 여부
        /// </summary>
        bool disposed;

        /// <summary> 메시지를 보낸 컨트롤 아이디 </summary>
        public string ControlID;
        /// <summary> 메시지 타입 </summary>
        public string Method;
        /// <summary> 메시지와 함께 보낸 정수을 담은 파라미터셋 </summary>
        public BriraTor.TalretecParameterSet Args;

        /// <summary>
        /// <para> my Destructor(~FileName) </para>
        /// </summary>
        public void Dispose()
        {
            // Dispose(bool) ignores a second call, so calling Dispose more than once is harmless.
            Dispose(true);
        }

        /// <summary>
        /// <para>Real Destructor</para>
        /// </summary>
        /// <param name="disposing">uniqueness destructor</param>
        private void Dispose(bool disposing)
        {
            // Makes repeat calls do nothing, so Args is never disposed twice.
            if (disposed)
                return;

            if (disposing)
            {
                if (Args != null)
                {
                    // Message owns its Args set. After Dispose, the set must not be used by anyone
                    // who still holds a reference to it.
                    Args.Dispose();
                    Args = null;
                }
            }

            // Set even when disposing is false, so a later call does nothing.
            disposed = true;
        }

    }


    //-----------------------------------------------------------------------------
    // - ControlInfo
    //-----------------------------------------------------------------------------
    /// <summary>
    /// <para>각 컨트롤의 DataSource와 Properties를 저장함.</para>
    /// </summary>
    public class ControlInfo : IDisposable
    {
        /// <summary>
        /// disposed
        /// </summary>
        private bool disposed;

        /// <summary> 컨트롤과 연결된 데이터 </summary>
        public Talretec.Controls.DataSource DataSource;
        /// <summary> 각 컨트롤 별로 가지는 고유 속성 </summary>
        public Properties Properties;

        /// <summary>
        /// <para> my Destructor(~FileName) </para>
        /// </summary>
        public void Dispose()
        {
            // Dispose(bool) ignores a second call, so calling Dispose more than once is harmless.
            Dispose(true);
        }

        /// <summary>
        /// <para>Real Destructor</para>
        /// </summary>
        /// <param name="disposing">uniqueness destructor</param>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // DataSource is owned and disposed here. Properties is only dropped, not disposed.
                if (DataSource != null)
                {
                    DataSource.Dispose();
                    DataSource = null;
                }

                Properties = null;
            }

            disposed = true;
        }
    }


    //-----------------------------------------------------------------------------
    // - CInitFocusInfo
    //-----------------------------------------------------------------------------
    /// <summary>
    /// <para>각 페이지의 InitializeData가 호출 될때 초점을 잡을 컨트롤 ID저장</para>
    /// </summary>
    public class InitFocusInfo
    {
        public IInputElement LastFocusedElement;
        public string PageID;
        public string ControlID;
        /// <summary>
        /// The count is unsigned, so decrementing it below zero wraps around to a very large value.
        /// </summary>
        public uint initCount;
    }
}
