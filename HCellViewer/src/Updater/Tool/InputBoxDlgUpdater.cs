/*
 * Declares a dialog updater that takes everything from HclUpdater.
 */
using Talretec.Controls;

namespace Hcl.Updater.Tool
{
    internal class InputBoxDlgUpdater : HclUpdater
    {
    }
}
