using System.Collections.Generic;
using System.Globalization;
using Talretec.Controls;

namespace Hwp.XControl
{
    /// <summary>
    /// Orders font items by face name in the current culture, as the font lists show them.
    /// </summary>
    public class FontDataComparer : IComparer<Data>
    {
        public int Compare(Data x, Data y)
        {
            return string.Compare(x?.Caption, y?.Caption, CultureInfo.CurrentCulture, CompareOptions.IgnoreCase);
        }
    }
}
