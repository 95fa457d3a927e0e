/*
 * Enables the action only when the installed editor path is non-empty and a file exists at that
 * path, and this is checked again on every OnIsEnabled call.
 */
using System.IO;

using HD = Hsl.Define.HslDef;

using Hsl.Util;

using HslAppModule;

namespace Hsl.Updater.File
{
    /// <summary>
    /// 한쇼 편집기 실행이 가능한지 판단 재정의
    /// </summary>
    internal class OpenToEditModeUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            string exeFilePath = HslPathUtil.GetInstalledEditorPath();
            if(string.IsNullOrEmpty(exeFilePath) || System.IO.File.Exists(exeFilePath) == false)
            {
                return false;
            }

            return true;
        }
    }
}
