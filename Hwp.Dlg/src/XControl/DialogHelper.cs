/*
 * Routes string-named requests onto a Dialog view: modal and modeless showing, position, caption,
 * closing, native OK and Cancel, and finding the focused child control. Modal requests attach args
 * as the dialog's Set before ShowDialog. They reply 1 only when ShowDialog returns true. GetFocus
 * walks the dialog's id tables and sends "IsFocused" to each child through m_Dialog.Invoke. Names
 * it does not handle go to ViewHelper.Invoke.
 */
using System;
using System.Data.Common;
using System.Windows;
using System.Windows.Interop;
using Hwp.Dlg;
using Hwp.Dlg.Dialogs;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using BriraTor;

namespace Hwp.XControl
{
   /// <summary>
   ///  Dialog 위젯 조작
   /// </summary>
   public class DialogHelper : ViewHelper
   {
      private Dialog m_Dialog;
      public DialogHelper(Dialog dialog) : base(dialog)
      {
         this.m_Dialog = dialog;
      }

      private void ValidateWindowHandle()
      {
      }
      /// <summary>
      ///  컨트롤을 조작한다.
      /// </summary>
      public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
      {
         if (method == "GetControlType")
         {
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, ControlType.Dialog);
         }
         else if (method == "InitDialog")
         {
            m_Dialog.InitDialog(args.GetInt(ParameterId.FIRST) != 0);
         }
         else if (method == "DoModal")
         {
            // DoModal keeps the previous Set when args is null. DoModalEx below assigns args
            // unconditionally, null included.
            if(null != args)
            {
               m_Dialog.Set=args;
            }
            // ShowDialog returns bool?, so both false and null map to 0.
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, 
               (m_Dialog.ShowDialog() == true) ? 1 : 0);
         }
         else if (method == "DoModalEx")
         {
            m_Dialog.Set = args;
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT,
               (m_Dialog.ShowDialog() == true) ? 1 : 0);
         }
         else if (method == "ShowWindow")
         {
            if (args.GetInt(ParameterId.FIRST) != 0)
            {
               m_Dialog.Show();
               // Each nonzero ShowWindow registers the dialog as modeless after showing it; hiding
               // does not unregister it.
               m_Dialog.Engine.DlgManager.RegisterModeless(m_Dialog);
            }
            else
            {
               m_Dialog.Hide();
            }
         }
         else if (method == "SetWindowPos")
         {
            // Left and top arrive in pixels and are converted before being applied to the Left and
            // Top properties.
            int left = args.GetInt(ParameterId.FIRST);
            int top = args.GetInt(ParameterId.SECOND);
            // 픽셀 좌표를 DIP 좌표로 변환하여 대화상자의 위치를 지정한다
            Point point_dip = CoordinateUtil.PixelPointToDipPoint(new Point(left, top));
            m_Dialog.Left = point_dip.X;
            m_Dialog.Top = point_dip.Y;
         }
         else if (method == "OnOk")
         {
            m_Dialog.OnOkByNative();
         }
         else if (method == "OnCancel")
         {
            m_Dialog.OnCancelByNative();
         }
         else if (method == "Dispose")
         {
            m_Dialog.Dispose();
         }
         else if (method == "SetWindowText")
         {
            m_Dialog.Caption = args.GetString(ParameterId.FIRST);
         }
         else if (method == "SetHelpUrl")
         {
            m_Dialog.Help = args.GetString(ParameterId.FIRST);
         }
         else if (method == "GetWindowText")
         {
            // GetWindowText always replies with an empty string, whatever the caption is.
            result.SetString(ParameterId.FIRST, "");
         }
         else if (method == "GetHWnd")
         {
            if (m_Dialog.GetHandle() == IntPtr.Zero)
            {
               ValidateWindowHandle();
            }
            // The window handle is returned as a 32-bit int through IntPtr.ToInt32.
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT,
               ((IntPtr)m_Dialog.GetHandle()).ToInt32());
         }
         else if (method == "Close")
         {
            m_Dialog.Close();
         }
         else if (method == "GetFocus")
         {
            // 다이얼로그 포커스 시리즈으로 찾는다
            global::XControl.DialogIDTable dialog_id = (m_Dialog.Engine as HwpControlEngine).XDialogManager.
               GetXControlManager().GetDialogIdTable(m_Dialog.GetID());
            // 0 is preset to mean that no child has focus.
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, 0);
            if (null != dialog_id)
            {
               int index = 0;
               // Child tables are visited by increasing index until GetChildTableByIndex returns
               // null. Each non-dummy id is asked "IsFocused" with the shared result set. The
               // first nonzero answer is replaced by that child's numeric id, and the method
               // returns at once.
               while (true)
               {
                  global::XControl.DialogIDTable table = dialog_id.GetChildTableByIndex(index);
                  if (null == table)
                     break;
                  for (int n = 0; n < table.GetCount(); n++)
                  {
                     if (!table.GetID(n).IsDummy())
                     {
                        m_Dialog.Invoke(table.GetID(n).GetStringID(), "IsFocused", ref args, ref result);
                        if (result.GetInt(ParameterId.FIRST) != 0)
                        {
                           result.SetInt(ParameterId.FIRST, ((int)ParameterType.PARAMETER_INT), (int)table.GetID(n).GetNumericID());
                           return true;
                        }
                     }
                  }
                  index++;
               }
            }
         }
         else if (method == "PopupMenu")
         {
            int view_id=args.GetInt(ParameterId.FIRST);
            string context_menu_id=args.GetString(ParameterId.SECOND);
            bool ret=m_Dialog.PopupContextMenu(view_id,context_menu_id);
            // The popup result becomes 1 for true and 0 for false.
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT,ret?1:0);
         }
         else if (method == "PostMessage")
         {
            // PostMessage is forwarded with the dialog's id, and result is left untouched.
            XControlImpl.Invoke(m_Dialog.GetID(), method, args);
         }
         else
         {
            return base.Invoke(method, ref args, ref result);
         }
         return true;
      }

      public override void PushEventLock(bool eventLock)
      {
      }

      public override void PopEventLock()
      { 
      }
   }
}
