/*
 * Binds the inherited print-option check to INVISIBLE_MEMO, the comment and balloon-help bits
 * combined (4 | 8 = 12).
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.View
{
    class PreviewCommentUpdater : PreviewPrintOptionUpdater
    {
        public PreviewCommentUpdater()
            : base()
        {
            option = (int)Option.INVISIBLE_MEMO;
        }
    }
}
