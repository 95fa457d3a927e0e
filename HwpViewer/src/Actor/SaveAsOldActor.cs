
/*
 * Save-as action identical to SaveAsActor, inheriting all of its behaviour.
 */
using Talretec.Controls;

using static Hwp.Dlg.HwpDef;
using System.Windows;
using HwpDialogModule;

namespace Hwp.Actor
{
    class SaveAsOldActor : SaveAsActor
    {
    }
}
