/*
 * Adds two requests on top of ButtonHelper: SetDefaultButton, which turns a nonzero FIRST into
 * IsDefault, and SetWindowText, which sets the Caption. All other names are passed to
 * ButtonHelper.Invoke.
 */
using Talretec.Controls.Widgets;
using BriraTor;

namespace Hwp.XControl
{
   /// <summary>
   ///  DialogButton 위젯 조작
   /// </summary>
   public class DialogButtonHelper : ButtonHelper
   {
      private DialogButton m_Button;
      public DialogButtonHelper(DialogButton button) : base(button)
      {
         this.m_Button = button;
      }

      /// <summary>
      ///  컨트롤을 조작한다.
      /// </summary>
      public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
      {
         if (method == "SetDefaultButton")
         {
            // Any nonzero value counts as true, not just 1.
            m_Button.IsDefault = (args.GetInt(ParameterId.FIRST) != 0);
         }
         else if (method == "SetWindowText")
         {
            m_Button.Caption = args.GetString(ParameterId.FIRST);
         }
         else
         {
            return base.Invoke(method, ref args, ref result);
         }
         return true;
      }
   }
}
