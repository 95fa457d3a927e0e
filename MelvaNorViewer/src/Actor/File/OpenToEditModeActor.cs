/*
 * Reopens the current document in the installed editor. Both the editor executable and the
 * document must exist on disk, or it returns false with no side effects. Otherwise it dispatches
 * action 53765 on the current frame and starts the editor with the quoted path.
 */
using System;

using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Office.Util;

using BrineVo;

using Hsl.Util;

namespace Hsl.Actor.File
{
    /// <summary>
    /// 보기전용모드-편집모드로 Actor
    /// </summary>
    class OpenToEditModeActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            string editorPath = HslPathUtil.GetInstalledEditorPath();

            if (String.IsNullOrEmpty(editorPath) || !System.IO.File.Exists(editorPath))
                return false;

            string path = HslApp.Instance.Current.GetDocumentPath();
            if (String.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
                return false;

            // Quoting keeps a path containing spaces as a single argument.
            path = String.Format("\"{0}\"", path);

            HslFrame frame = HslApp.Instance.Current;
            HslAppModule.HslActionManager.GetInstance().DoAction(frame.GetMarker(), 53765);

            const string operation = "open";
            OfficeUtil.OfficeProcessStart(editorPath, operation, path, true);
            return true;
        }
    }
}
