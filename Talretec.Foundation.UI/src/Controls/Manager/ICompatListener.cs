using Talretec.Controls.Widgets;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Answers, for a dialog, whether a widget's option survives the file format being saved.
    /// </summary>
    public interface ICompatListener
    {
        bool IsCompat(string compatOption, Widget widget);

        bool IsProcessCompatChecking(string dlgId, Widget widget);
    }
}
