/*
 * Binds the inherited print-option check to the INVISIBLE_PICTURE bit, value 2.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.View
{
    class PreviewPictureObjectUpdater : PreviewPrintOptionUpdater
    {
        public PreviewPictureObjectUpdater()
            : base()
        {
            option = (int)Option.INVISIBLE_PICTURE;
        }
    }
}
