using Talretec.Shell;

using Talretec.Controls.Events;
using Talretec.Controls;

using Hwp.Dlg.HwpDef;
using TalretecWnd;
using Talretec.Wdk;
using System.Windows;
using HwpDialogModule;

namespace Hwp.Actor
{
    /// <summary>
    /// Behaves exactly like SaveAsActor.
    /// </summary>
    class SaveAsOldActor : SaveAsActor
    {
    }
}
