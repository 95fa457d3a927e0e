/*
 * Enables the command only when the inherited check passes and another program is registered to
 * open the document. The executable linked to the .cell extension is tried first, then six
 * versioned ProgIDs from the highest number down.
 */
namespace Hcl.Updater.File
{
    using System.IO;
    using Talretec.Controls.Native;
    using Talretec.Office.Util;

    class OpenToEditModeUpdater : HclFileUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            // With ASSOCSTR_EXECUTABLE this returns the path of the program for the open verb; an
            // empty or whitespace result means nothing is associated.
            string openProgPath = OfficeUtil.AssocQueryString(ASSOCF.ASSOCF_OPEN_BYEXENAME, ASSOCSTR.ASSOCSTR_EXECUTABLE, ".cell", "open");
            if (!string.IsNullOrWhiteSpace(openProgPath))
            {
                // 뷰어를 연결 프로그램으로 설정한 경우는 예외처리.
                string progName = Path.GetFileNameWithoutExtension(openProgPath).ToLower();
                string engineName = HclApp.PathManager.AppName.ToLower();
                // Both names are lowercased first. The handler counts only if it differs from this
                // app's name, contains the checked fragment and lacks "viewer"; a handler named
                // with "viewer" falls through to the ProgID checks.
                if (string.Compare(progName, engineName) != 0 && progName.Contains("hcell") && !progName.Contains("viewer"))
                    return true;
            }

            // Any ProgID that resolves to an executable enables the command, with none of the name
            // tests applied to the extension handler.
            openProgPath = OfficeUtil.AssocQueryString(ASSOCF.ASSOCF_OPEN_BYEXENAME, ASSOCSTR.ASSOCSTR_EXECUTABLE, "HCell.Document.130", "open");
            if (!string.IsNullOrWhiteSpace(openProgPath))
                return true;

            openProgPath = OfficeUtil.AssocQueryString(ASSOCF.ASSOCF_OPEN_BYEXENAME, ASSOCSTR.ASSOCSTR_EXECUTABLE, "HCell.Document.120", "open");
            if (!string.IsNullOrWhiteSpace(openProgPath))
                return true;

            openProgPath = OfficeUtil.AssocQueryString(ASSOCF.ASSOCF_OPEN_BYEXENAME, ASSOCSTR.ASSOCSTR_EXECUTABLE, "HCell.Document.110", "open");
            if (!string.IsNullOrWhiteSpace(openProgPath))
                return true;

            openProgPath = OfficeUtil.AssocQueryString(ASSOCF.ASSOCF_OPEN_BYEXENAME, ASSOCSTR.ASSOCSTR_EXECUTABLE, "HCell.Document.100", "open");
            if (!string.IsNullOrWhiteSpace(openProgPath))
                return true;

            openProgPath = OfficeUtil.AssocQueryString(ASSOCF.ASSOCF_OPEN_BYEXENAME, ASSOCSTR.ASSOCSTR_EXECUTABLE, "HCell.Document.96", "open");
            if (!string.IsNullOrWhiteSpace(openProgPath))
                return true;

            openProgPath = OfficeUtil.AssocQueryString(ASSOCF.ASSOCF_OPEN_BYEXENAME, ASSOCSTR.ASSOCSTR_EXECUTABLE, "HCell.Document.9", "open");
            if (!string.IsNullOrWhiteSpace(openProgPath))
                return true;

            // Reached when the extension handler is absent or fails its name test and none of the
            // six ProgIDs resolves to an executable.
            return false;
        }
    }
}
