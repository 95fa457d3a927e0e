using System;
using System.Text;
using System.Windows.Data;
using Hsl.Controls.Util;
using Hsl.Controls.ViewModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;

namespace Hsl.Controls.Widget
{
    #region 부분 - 문단 리스트박스의 헤더 Value 컨버터
    /// <summary>
    /// 문단 리스트박스의 헤더 Value를 설정하는 컨버터입니다.
    /// </summary>
    public class HslSectionCaptionValueConverter : IMultiValueConverter
    {
        #region IMultiValueConverter 멤버 변수
        /// <summary>
        /// Convert 함수
        /// </summary>
        /// <param name="values">값 배열입니다. {문단GUID, 문단타이틀, 문단길이}</param>
        /// <param name="targetType">Bind Type</param>
        /// <param name="parameter"></param>
        /// <param name="culture">Culture 정보</param>
        /// <returns>결과값 object</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding must supply exactly five values or this throws; any unset value yields
            // an empty caption.
            if (values.Length != 5)
                throw new NotImplementedException();

            if (values[0] == DependencyProperty.UnsetValue)
                return string.Empty;

            if (values[1] == DependencyProperty.UnsetValue)
                return string.Empty;

            if (values[2] == DependencyProperty.UnsetValue)
                return string.Empty;

            if (values[3] == DependencyProperty.UnsetValue)
                return string.Empty;

            if (values[4] == DependencyProperty.UnsetValue)
                return string.Empty;

            // The fifth value is the target TextBlock, read only for its flow direction.
            TextBlock tb = values[4] as TextBlock;
            if (null == tb)
                return string.Empty;

            string text = (string)values[1];

            // When values[3] is false the count is appended in brackets, e.g. "Title (3)".
            if ((bool)values[3] == false)
            {
                if (tb.FlowDirection == FlowDirection.RightToLeft)
                {
                    // The right-to-left format puts the opening bracket first, so in RTL the
                    // layout shows the bracket in its mirrored place.
                    text = string.Format("({0} ({1}", text, values[2]);
                }
                else
                {
                    text = string.Format("{0} ({1})", text, values[2]);
                }
            }

            return text;
        }

        /// <summary>
        /// Convert 함수
        /// </summary>
        /// <param name="value">원래 데이터</param>
        /// <param name="targetTypes">Bind 타입 array</param>
        /// <param name="parameter"></param>
        /// <param name="culture">Culture 정보</param>
        /// <returns>결과값 object array</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
    #endregion

    #region 부분 - 문단 New말풍선 표시여부 Value 컨버터
    /// <summary>
    /// 문단 New말풍선 표시여부 Value를 설정하는 컨버터입니다.
    /// </summary>
    public class HslSectionIsNewItemExistConverter : IMultiValueConverter
    {
        #region IMultiValueConverter 멤버 변수
        /// <summary>
        /// Convert 함수
        /// </summary>
        /// <param name="values">값 배열입니다.( {현재 Section의 guid, HslSectionListBox(Section Caption)} )</param>
        /// <param name="targetType">Bind Type</param>
        /// <param name="parameter"></param>
        /// <param name="culture">Culture 정보</param>
        /// <returns>결과값 object</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects exactly two bindings: the section GUID and the section list.
            if (values.Length != 2)
                throw new NotImplementedException();

            if (values[0] == DependencyProperty.UnsetValue)
                return false;

            if (values[1] == DependencyProperty.UnsetValue)
                return false;

            // A non-null value of any other type throws an InvalidCastException here.
            ObservableCollection<HslSectionItem> dataSource = (ObservableCollection<HslSectionItem>)values[1];

            if (dataSource == null)
                return false;


            bool isExistItem = false;

            // The first section with a matching GUID decides the result; no match gives false.
            foreach (HslSectionItem item in dataSource)
            {
                if (item.Guid == values[0].ToString())
                {
                    isExistItem = item.IsExistNewItem;

                    break;
                }
            }

            return isExistItem;
        }

        /// <summary>
        /// Convert 함수
        /// </summary>
        /// <param name="value">원래 데이터</param>
        /// <param name="targetTypes">Bind 타입 array</param>
        /// <param name="parameter"></param>
        /// <param name="culture">Culture 정보</param>
        /// <returns>결과값 object array</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
    #endregion

    #region 부분 - 문단 윗바에 있는 바 토글 버튼에 쓰일 ToolTip 컨버터

    /// <summary>
    /// 문단 윗바에 있는 바 토글 버튼에 쓰일 ToolTip 텍스트 리소스를 가져오는 컨버터입니다.
    /// </summary>
    public class HslButtonToolTipConverter : IValueConverter
    {
        #region IValueConverter 멤버유무
        /// <summary>
        /// Convert 함수
        /// </summary>
        /// <param name="value">속성값이 토글 상태로 전달(true, false)</param>
        /// <param name="targetType">Bind Type</param>
        /// <param name="parameter"></param>
        /// <param name="culture">Culture 정보</param>
        /// <returns>속성값이 토글 상태이면 "CollprseSection"를 리턴하고 상태일 아닐 경우 "ExpandSection" 리턴</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value throws here.
            bool isExpanded = (bool)value;

            string resourceID = "IDS_ExpandSection";

            if (isExpanded)
                resourceID = "IDS_CollapseSection";

            // Resource text is looked up on every call, so the tooltip follows the UI language.
            return HslControlEngineSite.Instance.Engine.StringManager.GetString(resourceID, false);
        }

        /// <summary>
        /// Convert 함수
        /// </summary>
        /// <param name="value">원래 데이터</param>
        /// <param name="targetType">Bind 타입</param>
        /// <param name="parameter"></param>
        /// <param name="culture">Culture 정보</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
    #endregion

    #region 부분 - 문단 사용자 ToolTip 컨버터
    /// <summary>
    /// 문단 사용자 함수 툴팁 리턴하는 컨버터입니다.
    /// </summary>
    public class HslSectionHeaderTooltipConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert 함수
        /// </summary>
        /// <param name="values">값 배열입니다. { IsExpanded, sectionCaption, sectionLength, sectionHeader }</param>
        /// <param name="targetType">Bind Type</param>
        /// <param name="parameter"></param>
        /// <param name="culture">Culture 정보</param>
        /// <returns>결과값 object</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {


            if (values.Length != 4)
                throw new NotImplementedException();


            if (values[0] == DependencyProperty.UnsetValue)
                return string.Empty;

            if (values[1] == DependencyProperty.UnsetValue)
                return string.Empty;

            if (values[2] == DependencyProperty.UnsetValue)
                return string.Empty;

            if (values[3] == DependencyProperty.UnsetValue)
                return string.Empty;

            // The fourth value is the header Grid, read only to pick the RTL format.
            Grid g = values[3] as Grid;
            if (null == g)
                return string.Empty;

            string sectionTitle = (string)values[1];

            StringBuilder sb = new StringBuilder();

            string resourceName = "IDS_SectionHeaderTooltipFormat";

            if (g.FlowDirection == FlowDirection.RightToLeft)
            {
                resourceName = "IDS_SectionHeaderTooltipRTLFormat";
            }

            string text = HslControlEngineSite.Instance.Engine.StringManager.GetFormatString(resourceName, ContainerType.TOOLWND);

            // With no resource text found the tooltip is empty rather than the raw title.
            if (false == string.IsNullOrEmpty(text))
            {
                // The format string takes {0} as the title and {1} as the section length.
                sb.AppendFormat(text, sectionTitle, values[2]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Convert 함수
        /// </summary>
        /// <param name="value">원래 데이터</param>
        /// <param name="targetTypes">Bind 타입 array</param>
        /// <param name="parameter"></param>
        /// <param name="culture">Culture 정보</param>
        /// <returns>결과값 object array</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
