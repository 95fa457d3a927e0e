/*
 * Declares a subclass that adds nothing to what InsertPictureClipboardUpdater already does.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using HclAppModule;

namespace Hcl.Updater.Shape
{
    class MarkerInsertPictureClipboardUpdater : InsertPictureClipboardUpdater
    {
    }
}
