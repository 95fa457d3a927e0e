/*
 * Declares eight function-command updaters. None of them overrides a member, so enabling and
 * widget refresh for each come entirely from HclUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System;

namespace Hcl.Updater.Math
{
    internal class FunctionAutoSumUpdater : HclUpdater
    {
    }

    internal class FunctionSumUpdater : HclUpdater
    {
    }

    internal class FunctionAverUpdater : HclUpdater
    {
    }

    internal class FunctionCountUpdater : HclUpdater
    {
    }

    internal class FunctionMaxUpdater : HclUpdater
    {
    }

    internal class FunctionMinUpdater : HclUpdater
    {
    }

    internal class FunctionMaxValueUpdater : HclUpdater
    {
    }

    internal class OtherFunctionDlgUpdater : HclUpdater
    {
    }
}
