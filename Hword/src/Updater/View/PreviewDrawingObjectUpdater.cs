/*
 * Binds the inherited print-option check to the INVISIBLE_SHAPE bit, value 1.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.View
{
    class PreviewDrawingObjectUpdater : PreviewPrintOptionUpdater
    {
        public PreviewDrawingObjectUpdater()
            : base()
        {
            option = (int)Option.INVISIBLE_SHAPE;
        }
    }
}
