/*
 * Declares a dialog updater that overrides nothing and takes all its behaviour from HclUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System;

namespace Hcl.Updater.Math
{
    internal class FunctionDlgUpdater : HclUpdater
    {
    }
}
