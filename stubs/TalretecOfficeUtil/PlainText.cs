// Stand-in helpers of the native document engines that read a document as plain text (the HWP
// and Hword engine stand-ins): lines of the text and the places a searched text stands.
using System;
using System.Collections.Generic;

namespace TalretecOfficeUtil
{
    public static class PlainText
    {
        /// <summary>The line (from 0) the position pos is on.</summary>
        public static int LineOf(string text, int pos) { int n = 0; for (int i = 0; i < pos && i < text.Length; i++) if (text[i] == '\n') n++; return n; }

        /// <summary>Where the line (from 0) starts; the text's end past its last line.</summary>
        public static int LineStartOf(string text, int line)
        {
            int pos = 0;
            for (int n = 0; n < line; n++) { int i = text.IndexOf('\n', pos); if (i < 0) return text.Length; pos = i + 1; }
            return pos;
        }

        /// <summary>Where each match of find stands in the text, in order; case is ignored.</summary>
        public static List<int> Matches(string text, string find)
        {
            List<int> matches = new List<int>();
            for (int i = text.IndexOf(find, StringComparison.OrdinalIgnoreCase); i >= 0; i = text.IndexOf(find, i + 1, StringComparison.OrdinalIgnoreCase))
                matches.Add(i);
            return matches;
        }
    }
}
