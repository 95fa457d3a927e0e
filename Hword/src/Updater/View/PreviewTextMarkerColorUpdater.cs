/*
 * Binds the inherited print-option check to the INVISIBLE_HIGHILIGHT bit, value 16.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.View
{
    class PreviewTextMarkerColorUpdater : PreviewPrintOptionUpdater
    {
        public PreviewTextMarkerColorUpdater()
            : base()
        {
            option = (int)Option.INVISIBLE_HIGHILIGHT;
        }
    }
}
