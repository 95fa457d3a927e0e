/*
 * Routes named method calls, each carrying argument and result parameter sets, onto the WPF
 * dispatcher thread and answers them. Invoke first tries InvokeAsync: when BaseUtil.GetMstMode()
 * is nonzero and the caller is not on the engine's main thread, it copies the arguments into a
 * Message and queues OnMessage, returning true at once without filling the caller's result.
 * Otherwise _Invoke runs _InvokeFunc on the dispatcher thread, blocking until it finishes.
 * _InvokeFunc lets the AppProxy set by SetAppProxy answer first, then handles message boxes, file
 * dialogs and folder dialogs itself.
 */
using Talretec.Office.Dlg;
using Talretec.Office.UI;
using AlbeNia;
using BriraTor;
using System;
using System.Windows;
using System.Windows.Threading;
using XControl;

namespace Hwp.XControl
{
    /// <summary>
    /// MST -> App 으로 보내는 매세지 처리 객체
    /// </summary>
    public class Agent : MarshalByRefObject, IAgent, IDisposable
    {
        /// <summary>
        /// Engine handed to every helper and dialog factory this agent creates.
        /// </summary>
        Talretec.Controls.Engine Engine { get; set; }

        private bool disposed = false;

        /// <summary>
        /// 매핑되는 App 객체
        /// </summary>
        private AppProxy m_AppProxy;

        public Agent(Talretec.Controls.Engine engine)
        {
            Engine = engine;
        }

        [System.Security.SecurityCritical]  // satisfies link demand for Security permission
        public override Object InitializeLifetimeService()
        {
            // return null to have infinite lifetime of remote objects
            return null;
        }


        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeat calls no-ops. Clearing m_AppProxy means later calls skip
        /// the proxy in _InvokeFunc, and IsFrameHandle returns false.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // If disposing equals true, dispose all managed  
            // and unmanaged resources. 
            if (disposing)
            {
                if (m_AppProxy != null)
                {
                    m_AppProxy.Dispose();
                    m_AppProxy = null;
                }
            }

            // Indicate that the instance has been disposed.
            disposed = true;
        }



        /// <summary>
        /// Runs on the dispatcher thread for calls queued by InvokeAsync. The result set is local
        /// and disposed right after, so whatever the handler writes into it is discarded. Disposing
        /// the message also disposes its cloned Args.
        /// </summary>
        public void OnMessage(Message message)
        {
            TalretecParameterSet result = new TalretecParameterSet(ID.ResultSet);
            _Invoke(message.Method, ref message.Args, ref result);
            message.Dispose();
            result.Dispose();
        }

        public bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (InvokeAsync(method, ref args, ref result))
                return true;

            return _Invoke(method, ref args, ref result);
        }

        private bool InvokeAsync(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            // Only this combination is queued; in every other case the call goes through _Invoke
            // and the caller gets a real result.
            if (BaseUtil.GetMstMode() != 0 && !HwpEngineWrapper.HwpEngineUtil.IsMainThreadProc())
            {
                Message message = new Message();
                message.Method = method;
                if (args != null)
                {
                    // The arguments are cloned into a set the message owns, because the call runs
                    // later and the caller's set may have changed or been disposed by then. With
                    // null args, message.Args stays null.
                    message.Args = new TalretecParameterSet(ID.ArgsSet);
                    args.Clone(message.Args);
                }

                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<Message>(OnMessage), message);
                return true;
            }

            return false;
        }

        private delegate bool InvokeDelegator(string method, TalretecParameterSet args, TalretecParameterSet result);

        private bool _Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            //UI Interface 로 Dispatcher.
            bool is_invoke = false;
            // Already on the dispatcher thread, so the function is called directly; a dispatcher
            // Invoke from that thread would also work but is not needed.
            if (Application.Current.Dispatcher.CheckAccess())
            {
                is_invoke = _InvokeFunc(method, args, result);
            }
            else
            {
                InvokeDelegator func = _InvokeFunc;

                // Blocks the calling thread until the dispatcher reaches SystemIdle priority and
                // runs the function. A non-bool or null return leaves is_invoke false.
                object ret = Application.Current.Dispatcher.Invoke(func, DispatcherPriority.SystemIdle, method, args, result);

                if (ret != null && ret is bool)
                {
                    is_invoke = (bool)ret;
                }
            }

            return is_invoke;
        }

        private bool _InvokeFunc(string method, TalretecParameterSet  args, TalretecParameterSet  result)
        {
            // The proxy gets the first chance; a method is handled below only if the proxy is null
            // or returns false.
            if (m_AppProxy != null)
            {
                if (m_AppProxy.Invoke(method, ref args, ref result))
                    return true;
            }

            InvokeHelper helper = null;

            if (method == Method.MessageBox)
            {
                helper = new MessageBoxHelper(Engine);
            }
            else if (method == Method.FileDialog
                 || method == Method.SecFileDialog
                 || method == Method.ImageFileDialog
                 || method == Method.QCorrectFileDialog
                 || method == Method.UserInfoFileDialog
                 || method == Method.InsertDocFileDialog
                 || method == Method.PrintToImageDialog
                 )
            {
                //제일 상위의 dialog 핸들을 건네줌.
                IntPtr hwndparent = args.ItemExist(ID.ParentWnd) ? (IntPtr)args.GetInt(ID.ParentWnd) : (IntPtr)0;
                // With no ParentWnd, or a zero one, the parent falls back to the active dialog's
                // handle. If that is also zero, it falls back to the proxy's current frame handle.
                // It is written into args only when nonzero.
                if (hwndparent == IntPtr.Zero)
                {
                    int dialog_handle = 0;
                    if (Dialog.GetActiveDialog() != null)
                    {
                        dialog_handle = (Dialog.GetActiveDialog() as Talretec.Controls.Views.Dialog).GetHandle().ToInt32();
                    }

                    if (dialog_handle == 0)
                    {
                        dialog_handle = m_AppProxy.GetCurrentFrameHandle().ToInt32();
                    }

                    if (dialog_handle != 0)
                        args.SetInt(ID.ParentWnd, ParameterType.Int, dialog_handle);
                }

                helper = new FileDialogHelper(Engine);
            }
            else if (method == Method.FolderDialog)
            {
                // Handled inline rather than through a helper, and always reports success.
                // Result_1 gets the DialogResult as an int, for example 1 for OK. Result_2 gets
                // the chosen path only on OK.
                System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();

                if (args.ItemExist(ID.Arg_1))
                    dlg.SelectedPath = args.GetString(ID.Arg_1);

                System.Windows.Forms.DialogResult ok = dlg.ShowDialog();
                result.SetInt(ID.Result_1, ParameterType.Int4, (int)ok);

                if (ok == System.Windows.Forms.DialogResult.OK)
                    result.SetString(ID.Result_2, dlg.SelectedPath);

                return true;
            }

            // Methods that match no branch return false.
            if (helper != null)
                return helper.Invoke(method, ref args, ref result);
            else
                return false;
        }

        public IDialogUI CreateDialogUI(string id, XControlDialogImpl impl)
        {
            // A new factory is built for each call. Creation is marshalled to the dispatcher
            // thread, because WPF dialogs must be created there.
            DlgFactory dlgFactory = new Hwp.Dlg.HwpDlgFactory(Engine);

            ParameterSetDlg dlg = null;

            if (Application.Current.Dispatcher.CheckAccess())
            {
                dlg = dlgFactory.Create(id);
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    dlg = dlgFactory.Create(id);
                }, DispatcherPriority.SystemIdle);
            }

            if (dlg != null)
            {
                // IsSubclassOf is false for Dialog itself, so only derived dialog types are
                // returned. Anything else yields null, as does a null from the factory.
                if (dlg.GetType().IsSubclassOf(typeof(Dialog)))
                {
                    Dialog dlg_ = dlg as Dialog;
                    dlg_.SetDynamicAllocation(true); // 동적생성
                    dlg_.SetImpl(impl);
                    return dlg_;
                }
            }
            return null;
        }

        /// <summary>
        /// Links both ways, so the proxy can call back into this agent. appProxy must not be null.
        /// </summary>
        public void SetAppProxy(AppProxy appProxy)
        {
            m_AppProxy = appProxy;
            appProxy.SetAgent(this);
        }


        /// <summary>
        /// Returns IntPtr.Zero when no dialog is active.
        /// </summary>
        public IntPtr GetActiveDialogHandle()
        {
            if (Dialog.GetActiveDialog() != null)
                return (Dialog.GetActiveDialog() as Talretec.Controls.Views.Dialog).GetHandle();
            else
                return IntPtr.Zero;
        }

        /// <summary>
        /// 파라미터 핸들을 GetFrameList()에서 찾은 다음 아닌 경우에 windows 원시핸들인 것을 알고 파라미터 값으로 윈도우 표시
        /// </summary>
        public bool IsFrameHandle(IntPtr handle)
        {
            // Without a proxy, no handle counts as a frame handle.
            if (m_AppProxy == null)
                return false;
            return m_AppProxy.IsFrameHandle(handle);
        }
    }


    //-----------------------------------------------------------------------------
    // - CAppProxy
    //  WPF 에 대한 핸들링을 상속객체가 구현해아됨.
    //-----------------------------------------------------------------------------
    /// <summary>
    /// <para>XControl의 Q-UI를 호출해주는 객체</para>
    /// </summary>
    public abstract class AppProxy
    {
        /// <summary>
        /// Implementations receive the agent from Agent.SetAgent's caller, SetAppProxy.
        /// </summary>
        public abstract void SetAgent(Agent agent);
        public abstract void Dispose();

        public abstract bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result);
        /// <summary>
        /// 파라미터 핸들을 m_vapFrameList 에서 찾은 다음 아닌 경우에 windows 원시핸들인 것을 알고 파라미터 값으로 윈도우 표시
        /// </summary>
        public abstract bool IsFrameHandle(IntPtr handle);
        /// <summary>
        /// Used by Agent only as the last fallback parent window for file dialogs.
        /// </summary>
        public abstract System.IntPtr GetCurrentFrameHandle();
    }
}
