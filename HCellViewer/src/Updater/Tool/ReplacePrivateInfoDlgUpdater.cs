/*
 * Declares an updater that adds no members, relying wholly on HclUpdater.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Office.UI;
using Talretec.Office.Util;
using BriraTor;
using HclAppModule;

namespace Hcl.Updater.Tool
{
    class ReplacePrivateInfoDlgUpdater : HclUpdater
    {
    }
}
