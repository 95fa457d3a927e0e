using System.Collections.Generic;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A widget that holds child widgets in order (panels); Radio groups its siblings through it.
    /// </summary>
    public interface IWidgetCollection
    {
        IList<Widget> Children { get; }
    }
}
