using System;
using System.Collections.Generic;

using System.Runtime.ExceptionServices;

namespace HwpEngineWrapper
{
	/// <summary>
	/// Hwp 엔진 유틸리티 Class.
	/// </summary>
    public class HwpEngineUtil : IDisposable
    {
		public HwpEngineUtil()
		{
		}
		/// <summary>
		/// One point equals 100 engine units, so 12 pt gives 1200. Inputs above about 21.4 million
		/// overflow int.
		/// </summary>
		public static int ConvertPointToHwpUnit(int n)
		{
			return (n * 100);
		}

		/// <summary>
		/// Divides by 100 through TalretecIntMulDiv, so 1250 units becomes about 12 pt.
		/// </summary>
		public static int ConvertHwpUnitToPoint(int n)
		{
			return HwpEngine.TalretecIntMulDiv( n, 1, 100);
		}

		/// <summary>
		/// Uses 283.465 engine units per millimetre, so 10 mm gives about 2834 units.
		/// </summary>
		public static int ConvertMiliToHwpUnit(int n)
		{
			return HwpEngine.TalretecIntMulDiv( n, 283465, 1000);
		}

		/// <summary>
		/// Inverse of ConvertMiliToHwpUnit, so 2834 units gives about 10 mm.
		/// </summary>
		public static int ConvertHwpUnitToMili(int n)
		{
			return HwpEngine.TalretecIntMulDiv( n, 1000, 283465);
		}

		public static List<HyperlinkObjectParent> GetHyperlinkDocumentTree(HwpMarker marker, string path)
		{
			HwpHyperlinkUtil util = new HwpHyperlinkUtil();
			return util.BuildHwpObjectTree(marker, path);
		}
		
		/// <summary>
		/// Creates a new helper on every call and returns its int result unchanged.
		/// </summary>
		public static int IsValidHyperlinkPath(HwpMarker marker, string szLinkTarget)
		{
			HwpHyperlinkUtil util = new HwpHyperlinkUtil();
			return util.IsValidHyperlinkPath(marker, szLinkTarget);
		}

        /// <summary>
        /// Turns target into a path relative to the folder of basePath when it is absolute, or
        /// into an absolute path from that folder when it is relative.
        /// </summary>
        public static void ConvertRelativeAbsolutePath(string basePath, string target, ref string result)
        {
            if (string.IsNullOrEmpty(target) || string.IsNullOrEmpty(basePath))
            {
                result = target;
                return;
            }
            string folder = System.IO.Path.GetDirectoryName(basePath) + System.IO.Path.DirectorySeparatorChar;
            if (System.IO.Path.IsPathRooted(target))
            {
                Uri relative = new Uri(folder).MakeRelativeUri(new Uri(target));
                result = Uri.UnescapeDataString(relative.ToString()).Replace('/', System.IO.Path.DirectorySeparatorChar);
            }
            else
            {
                result = System.IO.Path.GetFullPath(System.IO.Path.Combine(folder, target));
            }
        }

        /// <summary>
        /// The folder documents are saved to by default: the user's documents folder.
        /// </summary>
        public static void GetTalretecWorkFolder(ref string folder)
        {
            folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        /// <summary>
        /// True on the thread the engine was started on.
        /// </summary>
        public static bool IsMainThreadProc()
        {
            return System.Threading.Thread.CurrentThread.ManagedThreadId == HwpEngine.MainThreadId;
        }

        /// <summary>
        /// A preview of the composed characters of set (item 1, the text), width by height, as a
        /// GDI bitmap the caller deletes.
        /// </summary>
        public static IntPtr GetCharComposePreviewBitmap(HwpMarker marker, BriraTor.TalretecParameterSet set, IntPtr hwnd, double width, double height)
        {
            int w = Math.Max(1, (int)width), h = Math.Max(1, (int)height);
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(w, h))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    g.Clear(System.Drawing.Color.White);
                    string text = set == null ? null : set.GetString(1);
                    if (!string.IsNullOrEmpty(text))
                    {
                        using (System.Drawing.Font font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, Math.Max(1f, h / 2f), System.Drawing.GraphicsUnit.Pixel))
                            g.DrawString(text, font, System.Drawing.Brushes.Black, 0, 0);
                    }
                }
                return bitmap.GetHbitmap();
            }
        }

        ~HwpEngineUtil()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
