using System.IO;
using Talretec.Controls.Widgets;

using HD = Hsl.Define.HslDef;
using HslApp = Hsl.HslApp;

namespace Hsl.Updater.File
{
	/// <summary>Help에 대한 Updater</summary>
	internal class HelpUpdater : HslUpdater
    {
    }
}
