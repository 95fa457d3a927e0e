/*
 * Defines a button widget with a caption, an image, a tooltip and a nullable checked state, which
 * can also be turned into a menu item.
 */
using System.Windows;
namespace Talretec.Foundation.Interface
{
    public interface ITalretecButton : ITalretecWidget
        , ITalretecSelectEditable
    {
        string ToolTip { get; set; }

        void SetCaption(string caption);

        string GetCaption();

        void SetImage(ITalretecImage image);

        ITalretecImage GetImage();

        ITalretecMenuItem ToMenuItem();

        bool? IsChecked { get; set; }
    }
}
