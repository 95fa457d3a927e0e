/*
 * Save action identical to SaveActor, inheriting all of its behaviour unchanged.
 */
using static Hwp.Dlg.HwpDef;

using Talretec.Controls;

using Talretec.Office.Dlg;
using System.Windows;
using HwpDialogModule;
using HwpEngineWrapper;
namespace Hwp.Actor
{
    class SaveOldActor : SaveActor
    {
    }
}
