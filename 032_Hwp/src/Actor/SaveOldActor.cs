using Hwp.Dlg.HwpDef;
using Talretec.Shell;

using Talretec.Controls.Events;
using Talretec.Controls;

using Talretec.Office.Dlg;
using Talretec.Wdk;
using System.Windows;
using HwpDialogModule;
using HwpEngineWrapper;
namespace Hwp.Actor
{
    /// <summary>
    /// Behaves exactly like SaveActor.
    /// </summary>
    class SaveOldActor : SaveActor
    {
    }
}
