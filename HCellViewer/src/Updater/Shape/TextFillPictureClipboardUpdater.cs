/*
 * Inherits InsertPictureClipboardUpdater with no changes of its own.
 */
namespace Hcl.Updater.Shape
{
    internal class TextFillPictureClipboardUpdater : InsertPictureClipboardUpdater
    {
    }
}
