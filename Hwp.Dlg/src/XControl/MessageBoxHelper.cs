/*
 * Shows a message box through the engine's framework, using parameters for the text (1), an
 * optional caption (2, empty when absent), the type (3), a do-not-show ID (4) and an optional
 * handle (5). The box's return value is written to item 1.
 */
using BriraTor;

using Talretec.Controls;

namespace Hwp.XControl
{
    public class MessageBoxHelper : InvokeHelper
    {
        private Engine Engine { get; set; }

        public MessageBoxHelper(Engine engine)
        {
            Engine = engine;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            string sText = args.GetString(1);
            string caption = (args.ItemExist(2) == true) ? args.GetString(2) : "";
            int iType = args.GetInt(3);
            string uDoNotShowMessageID = args.GetString(4);

            System.IntPtr? handle = null;
            if (args.ItemExist(5) == true)
            {
                handle = args.GetPointer(5);
            }
            int ret = 1;

            // Off the dispatcher thread, Dispatcher.Invoke runs the box synchronously and waits
            // for it, so ret holds the box's answer before it is written. It starts at 1 only so
            // that it has a value beforehand.
            if (System.Windows.Application.Current.Dispatcher.CheckAccess())
            {
                ret = Engine.Framework.ShowMessageBox(sText, caption, iType, handle, 0, uDoNotShowMessageID);
            }
            else
            {
                System.Windows.Application.Current.Dispatcher.Invoke(
                    new System.Action(() =>
                    {
                        ret = Engine.Framework.ShowMessageBox(sText, caption, iType, handle, 0, uDoNotShowMessageID);
                    }),
                System.Windows.Threading.DispatcherPriority.SystemIdle);
            }

            result.SetInt(1, 5, ret);
            return true;
        }
    }
}
