/*
 * Wraps creation of the touch keyboard input pane COM object, and GetInstance builds a new
 * manager, and with it a new pane, on every call.
 */
using System;

namespace Hcl
{
    /// <summary>
    /// 단일 객체 
    /// </summary>
    class TouchKeyboardManager
    {
        private TouchKeyboard.FrameworkInputPane inputPane;

        private TouchKeyboardManager()
        {
            try
            {
                inputPane = new TouchKeyboard.FrameworkInputPane();
            }
            catch (Exception)
            {
                // When the COM object cannot be created, callers must treat a null
                // FrameworkInputPane as no pane being available.
                inputPane = null;
            }
        }

        public static TouchKeyboardManager GetInstance()
        {
            return new TouchKeyboardManager();
        }

        public TouchKeyboard.FrameworkInputPane FrameworkInputPane
        {
            get
            {
                return inputPane;
            }
        }
    }
}
