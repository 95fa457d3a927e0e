using Talretec.Office.Util;
using Talretec.Controls;
using Talretec.Office.Dlg;

namespace Hocr
{
    /// <summary>
    /// 문서 최근 문서 관리
    /// </summary>
    internal class HocrRecentManager : OfficeRecentManager
    {
    }
}
