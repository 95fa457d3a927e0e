/*
 * Adds no members; all behavior is inherited from TextFillSolidBrushUpdater unchanged.
 */
using Hcl.Updater.Shape;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class TextFillColorListUpdater : TextFillSolidBrushUpdater
{
}
