/*
 * Classifies file paths by extension and finds the installed editor executable. Each single check
 * returns false for a null path or an empty extension, lowercases what Path.GetExtension returns
 * and compares it with fixed strings, so "Deck.SHOW" counts as a slide file. Group checks combine
 * the single checks with OR to define the accepted document, presentation and font-embedding
 * formats. GetInstalledEditorPath tries the shell association for .show first and then falls back
 * to registry subkeys, and IsValidEditor must accept either result.
 */
using System;
using System.IO;

using Microsoft.Win32;
using Talretec.Office.Util;
using Talretec.Controls;
using Talretec.Controls.Native;

namespace Hsl.Util
{
    public sealed class HslPathUtil
    {
        /// <summary>
        /// 가능한 확장자: .show, .jdp
        /// </summary>
        public static Boolean IsSlideFile(string filePath)
        {
            if (filePath == null)
                return false;

            // GetExtension keeps the leading dot and takes only the text after the last dot, so
            // "a.b.show" yields ".show", while a name with no dot yields an empty string.
            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Both extensions are matched exactly, so ".shows" or ".sho" return false.
            if (ext == ".show" || ext == ".jdp")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자: .slide
        /// </summary>
        public static Boolean IsSlideFilePrev(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Only the last extension counts: "deck.show.slide" matches here but not in
            // IsSlideFile.
            if (ext == ".slide")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자: .htheme
        /// </summary>
        public static Boolean IsSlideThemeFile(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // "Theme.HTHEME" lowercases to ".htheme" and matches; ".thmx" is handled by a separate
            // check.
            if (ext == ".htheme")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자: .hsdt
        /// </summary>
        public static Boolean IsSlideDesignFile(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Exact match on ".hsdt"; a path ending in ".hsd" or ".hsdtx" is rejected.
            if (ext == ".hsdt")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자: .pptx
        /// </summary>
        public static Boolean IsPowerPointFile(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Only the .pptx form matches here; ".ppt" and ".ppsx" go through their own checks.
            if (ext == ".pptx")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자: .thmx
        /// </summary>
        public static Boolean IsPowerPointThemeFile(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Matches ".thmx" only; IsThemeFile pairs this check with the .htheme check.
            if (ext == ".thmx")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자: .potx
        /// </summary>
        public static Boolean IsPowerPointDesignFile(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Exact ".potx" comparison; the result feeds the document, presentation and
            // font-embedding groups.
            if (ext == ".potx")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자: .ppsx
        /// </summary>
        public static Boolean IsPowerPointShowFile(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Exact ".ppsx" comparison.
            if (ext == ".ppsx")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자: .ppt
        /// </summary>
        public static Boolean IsOldPowerPointFile(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // ".ppt" only; the four-letter forms have separate checks.
            if (ext == ".ppt")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자: .pps
        /// </summary>
        public static Boolean IsOldPowerPointShowFile(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // ".pps" only; ".ppsx" returns false here.
            if (ext == ".pps")
                return true;
            return false;
        }

        /// <summary>
        /// True for either .htheme or .thmx. The null check is repeated here even though each
        /// helper also returns false for null.
        /// </summary>
        public static Boolean IsThemeFile(string filePath)
        {
            if (filePath == null)
                return false;

            if (IsSlideThemeFile(filePath) || IsPowerPointThemeFile(filePath))
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자: .hpt
        /// </summary>
        public static Boolean IsHptFile(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Exact ".hpt" comparison. This format belongs to IsOldFileType and is not accepted by
            // IsEnableFontEmbeddingFile.
            if (ext == ".hpt")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자: .ppt
        /// </summary>
        public static Boolean IsPowerPoint2003File(string filePath)
        {
            // Compares against the same ".ppt" string as IsOldPowerPointFile, so the two methods
            // give the same result for every path.
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            if (ext == ".ppt")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자: .odp
        /// </summary>
        public static Boolean IsOdpFile(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Exact ".odp" comparison.
            if (ext == ".odp")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자:.hsa
        /// </summary>
        public static Boolean IsAutoSaveFile(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Autosave files are accepted by IsDocumentFileFormat but not by
            // IsSupportPresentationFileType.
            if (ext == ".hsa")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자: .ash
        /// </summary>
        public static Boolean IsAutoSaveFile7x(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Exact ".ash" comparison; ".hsa" is the other autosave check.
            if (ext == ".ash")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자:.hsbk
        /// </summary>
        public static Boolean IsBackupFile(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Exact ".hsbk" comparison; like the autosave checks, it counts only in
            // IsDocumentFileFormat.
            if (ext == ".hsbk")
                return true;
            return false;
        }

        /// <summary>
        /// 가능한 확장자: .bak
        /// </summary>
        public static Boolean IsBackupFile7x(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Any file ending in ".bak" matches, whatever produced it.
            if (ext == ".bak")
                return true;
            return false;
        }

		/// <summary>
		/// 가능한 확장자: .pdf
		/// </summary>
		public static Boolean IsPDFFile(string filePath)
		{
			if (filePath == null)
				return false;

			string ext = System.IO.Path.GetExtension(filePath);
			if (ext == string.Empty)
				return false;

			ext = ext.ToLower();
			// Exact ".pdf" comparison; none of the group checks in this class include it.
			if (ext == ".pdf")
				return true;
			return false;
		}

		/// <summary>
		/// 가능한 확장자: .hwp
		/// </summary>
		public static Boolean IsHwpFile(string filePath)
		{
			if (filePath == null)
				return false;

			string ext = System.IO.Path.GetExtension(filePath);
			if (ext == string.Empty)
				return false;

			ext = ext.ToLower();
			// Exact ".hwp" comparison; it is not part of any group check below.
			if (ext == ".hwp")
				return true;
			return false;
		}

		/// <summary>
		/// 가능한 확장자: .Cell
		/// </summary>
		public static Boolean IsHCellFile(string filePath)
		{
			if (filePath == null)
				return false;

			string ext = System.IO.Path.GetExtension(filePath);
			if (ext == string.Empty)
				return false;

			// 확장자는 대소문자 구분 하지 않는다.
			ext = ext.ToLower();
			// "Sheet.CELL" lowercases to ".cell" and matches.
			if (ext == ".cell")
				return true;
			return false;
		}

        /// <summary>
        /// True for .hpt, .ppt or .odp. A null path reaches each helper's null check and ends as
        /// false.
        /// </summary>
        public static Boolean IsOldFileType(string filePath)
        {
            if (!IsHptFile(filePath) && !IsPowerPoint2003File(filePath) && !IsOdpFile(filePath))
                return false;

            return true;
        }

        /// <summary>
        /// 지원하는 모든 확장자를 인식합니다.
        /// </summary>
        public static Boolean IsDocumentFileFormat(string filePath)
        {
            if (filePath == null)
                return false;

            // Accepts everything IsSupportPresentationFileType accepts, plus the autosave (.hsa,
            // .ash) and backup (.hsbk, .bak) extensions. .pdf, .hwp and .cell are in neither list.
            if (IsSlideFile(filePath) ||
                IsSlideFilePrev(filePath) ||
                IsThemeFile(filePath) || 
                IsSlideDesignFile(filePath) ||
                IsPowerPointFile(filePath) ||
                IsPowerPointDesignFile(filePath) ||
                IsPowerPointShowFile(filePath) ||
                IsHptFile(filePath) ||
                IsOldPowerPointFile(filePath) ||
                IsOldPowerPointShowFile(filePath) ||
                IsOdpFile(filePath) ||
                IsAutoSaveFile(filePath) ||
                IsAutoSaveFile7x(filePath) ||
                IsBackupFile(filePath) || 
                IsBackupFile7x(filePath)) 
                return true;
            return false;
        }

        /// <summary>
        /// Presentation이 지원하는 파일 타입을 체크합니다.
        /// </summary>
        public static Boolean IsSupportPresentationFileType(string filePath)
        {
            if (filePath == null)
                return false;

            // Theme files enter through IsThemeFile, so both .htheme and .thmx are accepted.
            if (IsSlideFile(filePath) ||
                IsSlideFilePrev(filePath) ||
                IsThemeFile(filePath) ||
                IsSlideDesignFile(filePath) ||
                IsPowerPointFile(filePath) ||
                IsPowerPointDesignFile(filePath) ||
                IsPowerPointShowFile(filePath) ||
                IsHptFile(filePath) ||
                IsOldPowerPointFile(filePath) ||
                IsOldPowerPointShowFile(filePath) ||
                IsOdpFile(filePath) 
                )
                return true;
            return false;
        }

        public static Boolean IsImageFileType(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // CompareTo returns zero only for an equal string, so this is an exact match against
            // the lowercased extension; both ".tif" and ".tiff" are listed.
            if (ext.CompareTo(".eps") == 0 ||
                ext.CompareTo(".pct") == 0 ||
                ext.CompareTo(".wpg") == 0 ||
                ext.CompareTo(".hif") == 0 ||
                ext.CompareTo(".bmp") == 0 ||
                ext.CompareTo(".png") == 0 ||
                ext.CompareTo(".pbm") == 0 ||
                ext.CompareTo(".pgm") == 0 ||
                ext.CompareTo(".ppm") == 0 ||
                ext.CompareTo(".xpm") == 0 ||
                ext.CompareTo(".xbm") == 0 ||
                ext.CompareTo(".tiff") == 0 ||
                ext.CompareTo(".tif") == 0 ||
                ext.CompareTo(".jpg") == 0 ||
                ext.CompareTo(".jpeg") == 0 ||
                ext.CompareTo(".pcx") == 0 ||
                ext.CompareTo(".tga") == 0 ||
                ext.CompareTo(".gif") == 0 ||
                ext.CompareTo(".mng") == 0 ||
                ext.CompareTo(".wmf") == 0 ||
				ext.CompareTo(".emf") == 0 ||
				ext.CompareTo(".svg") == 0)
                return true;
            return false;
        }

        /// <summary>
        /// 동영상 파일 타입인 지를 확인합니다.
        /// </summary>
        public static Boolean IsMovieFileType(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // ".asf" appears both here and in IsSoundFileType, so an .asf path reports true from
            // both checks.
            if (ext.CompareTo(".mp4") == 0 ||
                ext.CompareTo(".mpg") == 0 ||
                ext.CompareTo(".mpeg") == 0 ||
                ext.CompareTo(".avi") == 0 ||
                ext.CompareTo(".asf") == 0 ||
                ext.CompareTo(".wmv") == 0)
                return true;
            return false;
        }

        /// <summary>
        /// 소리 파일 타입인지를 확인합니다.
        /// </summary>
        public static Boolean IsSoundFileType(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Five audio extensions; an ".asf" path also passes IsMovieFileType.
            if (ext.CompareTo(".wav") == 0 ||
                ext.CompareTo(".mp3") == 0 ||
                ext.CompareTo(".wma") == 0 ||
                ext.CompareTo(".asf") == 0 ||
                ext.CompareTo(".mid") == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Flash 파일인지를 확인합니다.
        /// </summary>
        public static Boolean IsFlashFileType(string filePath)
        {
            if (filePath == null)
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (ext == string.Empty)
                return false;

            ext = ext.ToLower();
            // Single exact match on ".swf".
            if (ext.CompareTo(".swf") == 0)
                return true;
            return false;
        }

        public static Boolean IsEnableFontEmbeddingFile(string filePath)
        {
            if (filePath == null)
                return false;

            // Accepts the slide, theme, design, .pptx, .potx, .ppsx and .ppt formats, and leaves
            // out .hpt, .pps, .odp, autosave and backup files.
            if (IsSlideFile(filePath) || IsSlideFilePrev(filePath) ||
                IsThemeFile(filePath) || IsSlideDesignFile(filePath) ||
                IsPowerPointFile(filePath) || IsPowerPointDesignFile(filePath) ||
                IsPowerPointShowFile(filePath) || IsOldPowerPointFile(filePath)
                )
                return true;
            return false;
        }

        public static string GetInstalledEditorPath()
        {
            // Looks up the executable registered for the open verb of the .show extension; the
            // result is returned only if IsValidEditor accepts it.
            string value = OfficeUtil.AssocQueryString(ASSOCF.ASSOCF_INIT_NOREMAPCLSID, ASSOCSTR.ASSOCSTR_EXECUTABLE, ".show", "open");

            if (IsValidEditor(value) == true)
            {
                return value;
            }

            string editor = string.Empty;

            // Opened read-only. If the key is missing, the search ends with an empty string.
            Microsoft.Win32.RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TALRETEC\\Shared\\", false);

            if (key == null)
                return string.Empty;

            // Keeps only subkey names that contain "Common". String.Contains is case-sensitive
            // here, so a name with "common" is dropped.
            string[] subkeys = Array.FindAll<string>(key.GetSubKeyNames(),
                new Predicate<string>(delegate(string element)
                {
                    return element.Contains("Common");
                }));

            if (subkeys.Length == 0)
                return string.Empty;

            // The sort fixes the order in which subkeys are tried, and the loop returns the first
            // one in that order that gives a valid editor.
            Array.Sort(subkeys, new NaturalStringComparer(true));

            foreach (string subkey in subkeys)
            {
                // A subkey that cannot be opened returns null and is passed over.
                Microsoft.Win32.RegistryKey commonkey = key.OpenSubKey(subkey, false);
                if (commonkey != null)
                {
                    // A subkey without a "Common Path" value is skipped, because GetValue returns
                    // null. The value is expected to end with a separator, since the exe
                    // name is appended directly.
                    object pathValue = commonkey.GetValue("Common Path");
                    if (pathValue == null)
                        continue;
                    string path = pathValue.ToString();

                    // The candidate is the stored path with the editor file name appended, and it
                    // must pass the same existence and name check as the association result.
                    if (IsValidEditor(path + "MelvaNor.exe") == true)
                    {
                        editor = path + "MelvaNor.exe";
                        break;
                    }
                }
            }

            // Stays empty when no subkey produced a valid editor.
            return editor;
        }

        /// <summary>
        /// Accepts only an existing file whose name, ignoring case and extension, is "melvanor".
        /// </summary>
        private static Boolean IsValidEditor(string editorPath)
        {
            if (string.IsNullOrEmpty(editorPath) == true) //null이거나 string.Empty인지 검사
                return false;

            // File.Exists returns false rather than throwing when the path is invalid or cannot be
            // accessed.
            if (!File.Exists(editorPath))
                return false;

            // For "C:\\dir\\X.EXE" the name without extension is "X", which is lowercased and
            // compared; the folder and the extension are ignored.
            if (Path.GetFileNameWithoutExtension(editorPath).ToLower().Equals("melvanor") == false)
                return false;

            return true;
        }
    }
}
