using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A widget with a checked state that a binding can tag; the framework-side form of
    /// ITalretecCheckable.
    /// </summary>
    public interface ICheckable : ITalretecCheckable
    {
        new object BindTag { get; set; }
    }
}
