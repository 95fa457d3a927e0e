/*
 * Routes string-named requests onto the WPF DatePicker behind a DatePicker widget: the displayable
 * date range and the selected date. Dates cross the boundary as parameter sets keyed by
 * DATEPICKER_SETID fields. ToSet turns a DateTime into such a set, and CreateDateTime does the
 * reverse. Names it does not handle go to WidgetHelper.Invoke.
 */
using System;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using BriraTor;

namespace Hwp.XControl
{
   /// <summary>
   ///  DatePicker 위젯 조작
   /// </summary>
   public class DatePickerHelper : WidgetHelper
   {
      /// <summary>
      /// The wrapped widget; GetImpl exposes the System.Windows.Controls.DatePicker whose
      /// properties are actually read and written.
      /// </summary>
      private DatePicker m_DatePicker;
      public DatePickerHelper(DatePicker date_picker) : base(date_picker)
      {
         this.m_DatePicker = date_picker;
      }

      /// <summary>
      ///  컨트롤을 조작한다.
      /// </summary>
      public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
      {
         if (method == "GetControlType")
         {
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, ControlType.DateTime);
         }
         else if (method == "SetRange")
         {
            System.Windows.Controls.DatePicker impl = m_DatePicker.GetImpl();
            int mode = args.GetInt(ParameterId.FIRST);
            // The mode is a bit mask. GDTR_MIN alone or GDTR_MAX alone reads its date from SECOND.
            // Both together read the minimum from SECOND and the maximum from THIRD. Any other
            // mode changes nothing.
            if (mode == Native.GDTR_MIN)
            {
               impl.DisplayDateStart = CreateDateTime(args.GetItemSet(ParameterId.SECOND));
            }
            else if (mode == Native.GDTR_MAX)
            {
               impl.DisplayDateEnd = CreateDateTime(args.GetItemSet(ParameterId.SECOND));
            }
            else if (mode == (Native.GDTR_MIN | Native.GDTR_MAX))
            {
               impl.DisplayDateStart = CreateDateTime(args.GetItemSet(ParameterId.SECOND));
               impl.DisplayDateEnd = CreateDateTime(args.GetItemSet(ParameterId.THIRD));
            }
         }
         else if (method == "GetRange")
         {
            System.Windows.Controls.DatePicker impl = m_DatePicker.GetImpl();
            // The mask starts at 0 and gains GDTR_MIN or GDTR_MAX for each bound that is set, so a
            // picker with no bounds replies 0 with no item sets.
            int mode = 0;
            if (impl.DisplayDateStart.HasValue)
            {
               mode |= Native.GDTR_MIN;
               TalretecParameterSet item_set = new TalretecParameterSet(2);
               result.SetItemSet(ParameterId.SECOND, item_set);
               ToSet(impl.DisplayDateStart.Value, item_set);
            }
            if (impl.DisplayDateEnd.HasValue)
            {
               mode |= Native.GDTR_MAX;
               TalretecParameterSet item_set = new TalretecParameterSet(2);
               // The layout mirrors SetRange: the maximum goes to THIRD only when a minimum
               // occupies SECOND; an end-only range puts it in SECOND.
               result.SetItemSet(impl.DisplayDateStart.HasValue ? ParameterId.THIRD : ParameterId.SECOND, item_set);
               ToSet(impl.DisplayDateEnd.Value, item_set);
            }
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_UINT16_T, mode);
         }
         else if (method == "GetSystemTime")
         {
            DateTime? time = ((System.Windows.Controls.DatePicker)m_DatePicker.GetImpl()).SelectedDate;
            // With no selected date, result is left untouched.
            if (time.HasValue)
            {
               ToSet(time.Value, result);
            }
         }
         else if (method == "SetSystemTime")
         {
            ((System.Windows.Controls.DatePicker)m_DatePicker.GetImpl()).SelectedDate = CreateDateTime(args.GetItemSet(ParameterId.SECOND));
         }
         else
         {
            return base.Invoke(method, ref args, ref result);
         }
         return true;
      }

      /// <summary>
      /// Writes all eight time fields as UINT16 values. DayOfWeek follows the .NET enum, so Sunday
      /// is 0 and Saturday is 6.
      /// </summary>
      private void ToSet(DateTime time, TalretecParameterSet set)
      {
         set.SetInt(DATEPICKER_SETID.TIME_YEAR, (int)ParameterType.PARAMETER_UINT16_T, time.Year);
         set.SetInt(DATEPICKER_SETID.TIME_MONTH, (int)ParameterType.PARAMETER_UINT16_T, time.Month);
         set.SetInt(DATEPICKER_SETID.TIME_DAY, (int)ParameterType.PARAMETER_UINT16_T, time.Day);
         set.SetInt(DATEPICKER_SETID.TIME_DAY_OF_WEEK, (int)ParameterType.PARAMETER_UINT16_T, (int)time.DayOfWeek);
         set.SetInt(DATEPICKER_SETID.TIME_HOUR, (int)ParameterType.PARAMETER_UINT16_T, time.Hour);
         set.SetInt(DATEPICKER_SETID.TIME_MINUTE, (int)ParameterType.PARAMETER_UINT16_T, time.Minute);
         set.SetInt(DATEPICKER_SETID.TIME_SECOND, (int)ParameterType.PARAMETER_UINT16_T, time.Second);
         set.SetInt(DATEPICKER_SETID.TIME_MILLISECONDS, (int)ParameterType.PARAMETER_UINT16_T, time.Millisecond);
      }

      /// <summary>
      /// Year, month and day are raised to at least 1, so an all-zero set yields 0001-01-01
      /// 00:00:00.000. Time parts pass through unchanged. The DateTime constructor throws
      /// ArgumentOutOfRangeException for values outside its ranges, such as hour 24 or day 31 in
      /// April. The day-of-week field is not read.
      /// </summary>
      private DateTime CreateDateTime(TalretecParameterSet set)
      {
         int year = Math.Max(set.GetInt(DATEPICKER_SETID.TIME_YEAR), 1);
         int month = Math.Max(set.GetInt(DATEPICKER_SETID.TIME_MONTH), 1);
         int day = Math.Max(set.GetInt(DATEPICKER_SETID.TIME_DAY), 1);
         int hour = set.GetInt(DATEPICKER_SETID.TIME_HOUR);
         int minute = set.GetInt(DATEPICKER_SETID.TIME_MINUTE);
         int second = set.GetInt(DATEPICKER_SETID.TIME_SECOND);
         int milliseconds= set.GetInt(DATEPICKER_SETID.TIME_MILLISECONDS);
         return new DateTime(year, month, day, hour, minute, second, milliseconds);
      }
   }
}
