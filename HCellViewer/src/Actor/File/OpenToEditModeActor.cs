/*
 * Hands the open document to an installed editing app and then exits the viewer. It first looks up
 * the executable associated with .cell and accepts it only if its name contains hcell, lacks
 * viewer and differs from this app. Otherwise it tries the listed HCell.Document ProgIDs in order
 * and accepts the first that yields a non-blank executable. Once one is found, the document path
 * is passed quoted on the command line.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Office.Util;
using System.IO;

namespace Hcl.Actor.File
{
    internal class OpenToEditModeActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            bool isPossible = false;
            string exePath = OfficeUtil.AssocQueryString(ASSOCF.INIT_NOREMAPCLSID, ASSOCSTR.EXECUTABLE, ".cell", "open");
            if (!string.IsNullOrWhiteSpace(exePath))
            {
                // The extension is dropped and both names are lowercased, so HCell.exe compares as
                // hcell.
                string exeFileName = Path.GetFileNameWithoutExtension(exePath).ToLower();
                string currentExeName = HclApp.PathManager.AppName.ToLower();

                // Example: an executable named hcell, for an app named hcellviewer, differs from
                // the app name, contains hcell and not viewer, so it is accepted.
                if (string.Compare(exeFileName, currentExeName) != 0 && exeFileName.Contains("hcell") && !exeFileName.Contains("viewer"))
                {
                    // HCell의 exe정보가 .cell 과 Key가 등록되어 있고, Viewer가 아닌 경우이다.
                    isPossible = true;
                }
            }

            if (!isPossible)
            {
                // The ProgID fallbacks accept any non-blank executable, without the name checks
                // used for .cell.
                exePath = OfficeUtil.AssocQueryString(ASSOCF.INIT_NOREMAPCLSID, ASSOCSTR.EXECUTABLE, "HCell.Document.130", "open");
                if (!string.IsNullOrWhiteSpace(exePath))
                {
                    isPossible = true;
                }
            }

            if (!isPossible)
            {
                exePath = OfficeUtil.AssocQueryString(ASSOCF.INIT_NOREMAPCLSID, ASSOCSTR.EXECUTABLE, "HCell.Document.120", "open");
                if (!string.IsNullOrWhiteSpace(exePath))
                {
                    isPossible = true;
                }
            }

            if (!isPossible)
            {
                exePath = OfficeUtil.AssocQueryString(ASSOCF.INIT_NOREMAPCLSID, ASSOCSTR.EXECUTABLE, "HCell.Document.110", "open");
                if (!string.IsNullOrWhiteSpace(exePath))
                {
                    isPossible = true;
                }
            }

            if (!isPossible)
            {
                exePath = OfficeUtil.AssocQueryString(ASSOCF.INIT_NOREMAPCLSID, ASSOCSTR.EXECUTABLE, "HCell.Document.100", "open");
                if (!string.IsNullOrWhiteSpace(exePath))
                {
                    isPossible = true;
                }
            }

            if (!isPossible)
            {
                exePath = OfficeUtil.AssocQueryString(ASSOCF.INIT_NOREMAPCLSID, ASSOCSTR.EXECUTABLE, "HCell.Document.96", "open");
                if (!string.IsNullOrWhiteSpace(exePath))
                {
                    isPossible = true;
                }
            }

            if (!isPossible)
            {
                exePath = OfficeUtil.AssocQueryString(ASSOCF.INIT_NOREMAPCLSID, ASSOCSTR.EXECUTABLE, "HCell.Document.9", "open");
                if (!string.IsNullOrWhiteSpace(exePath))
                {
                    isPossible = true;
                }
            }

            // If no association was found, nothing is started and false is returned.
            if (!isPossible)
            {
                return false;
            }

            // The quotes keep a path that contains spaces as a single argument.
            string cmdLine = "\"" + HclApp.Instance.Current.GetDocumentFullName() + "\"";

            // && short-circuits, so Exit runs only when the process start reports success.
            return OfficeUtil.OfficeProcessStart(exePath, "open", cmdLine, true) && HclApp.ControlEngine.ActorManager.Run("Exit", null);
        }
    }
}
