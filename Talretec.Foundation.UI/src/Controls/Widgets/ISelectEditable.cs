using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A selectable widget whose items come from a data source and that a binding can tag; the
    /// framework-side form of ITalretecSelectEditable.
    /// </summary>
    public interface ISelectEditable : ISelectable, ITalretecSelectEditable
    {
        new object BindTag { get; set; }

        new Data GetItemAt(int index);
    }
}
