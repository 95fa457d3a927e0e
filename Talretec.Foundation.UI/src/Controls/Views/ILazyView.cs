using System.Collections.Generic;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// XML을 보관했다가 처음 필요할 때 하위 뷰를 만드는 뷰
    /// </summary>
    public interface ILazyView
    {
        /// <summary>
        /// 하위 뷰를 만드는 쪽
        /// </summary>
        ILazyViewCreater LazyViewCreater { get; set; }

        /// <summary>
        /// 하위 뷰를 만들 XML. 만든 뒤에는 null.
        /// </summary>
        string XmlText { get; set; }

        /// <summary>
        /// 만들어진 하위 뷰
        /// </summary>
        List<View> Children { get; }
    }
}
