/*
 * Parses the command line with one extra switch and opens files dropped on a frame.
 * HclCommandParser sets IsXlMode when any argument is exactly "-Xl" and then hands every argument
 * to the base parser, so base parsing still sees the switch. HclDropFile opens each dropped path
 * through the file manager, stops with a warning at the first folder, and reports false if any
 * open fails.
 */
namespace Hcl
{
    using Talretec.Controls;
    using Talretec.Foundation;
    using System;
    using System.Windows.Automation.Peers;
    using System.IO;
    using Talretec.Static;

   public sealed class HclCommandParser : Talretec.Static.CommandParser
    {
        public HclCommandParser()
        {
            this.IsXlMode = false;
            this.IsOpenFromOtherInstance = false;
        }

        public bool IsXlMode { get; private set; }
        public bool IsOpenFromOtherInstance { get; set; }

        public override void ExecuteParsing(string[] args)
        {
            // The switch is detected before base parsing, so IsXlMode is already set while the
            // base parser runs.
            if (hasExcelModeCommand(args))
                this.IsXlMode = true;

            base.ExecuteParsing(args);
        }

        private bool hasExcelModeCommand(string[] args)
        {
            foreach (var arg in args)
            {
                if (arg.Length <= 0)
                    continue;

                // CompareTo tells case apart, so "-xl" does not set the mode; empty arguments are
                // skipped.
                if (arg.CompareTo("-Xl") == 0)
                    return true;
            }

            return false;
        }
    }

    public static class HclDropFile
    {
        /// <summary>
        /// 드랍된 파일들을 오픈합니다.
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="files"></param>
        /// <returns>
        /// true : 모든 파일의 오픈 과정에 성공,
        /// false : 폴더가 드랍되었거나 하나 이상의 파일을 오픈하지 못함.
        /// </returns>
        public static bool DropFiles(HclFrame frame, string[] files)
        {
            bool bRet = true;

            foreach (var file in files)
            {
                try
                {
                    // Only an attribute value equal to Directory alone counts as a folder; a
                    // folder that also has other attributes, such as hidden, fails this test and
                    // is passed on to be opened.
                    if (File.GetAttributes(file) == FileAttributes.Directory)
                    {
                        string message = HclDlgApp.ControlEngine.StringManager.GetFormatString("IDS_DISABLE_OPEN_FOLDER", default(ContainerType));
                        HclDlgApp.ControlEngine.Framework.WarningMessage(message);

                        // The first folder ends the whole drop: files listed before it were
                        // already opened, and files after it are not tried.
                        return false;
                    }
                }
                catch
                {
                }

                // Paths whose attributes could not be read still reach the opener; a failed open
                // marks the result false, but later files are still tried.
                if (!ExecuteActionDocumentFile(frame, file))
                    bRet = false;
            }

            return bRet;
        }

        private static bool ExecuteActionDocumentFile(HclFrame frame, string filePath)
        {
            // The file manager does the actual opening for the given frame and reports success.
            return HclFileManager.Instance.OpenDocumentByDrop(frame, filePath);
        }
    };
}
