/*
 * Compares two strings in one pass with a cursor in each. A run of digits is compared by its
 * numeric value, and every other character is compared singly. The only state is the case flag.
 */
using System;
using System.Collections.Generic;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Orders strings so that runs of digits compare by their number: "Common9" comes before
    /// "Common10". Other characters compare one by one, ignoring case when asked.
    /// </summary>
    public class NaturalStringComparer : IComparer<string>
    {
        private readonly bool ignoreCase;

        public NaturalStringComparer(bool ignoreCase)
        {
            this.ignoreCase = ignoreCase;
        }

        public int Compare(string x, string y)
        {
            if (x == null || y == null)
            {
                // Null sorts before any string, and two nulls are equal.
                return x == null ? (y == null ? 0 : -1) : 1;
            }

            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int startX = i, startY = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    // Leading zeros are dropped, so "007" and "7" compare equal and the walk goes
                    // on.
                    string numberX = x.Substring(startX, i - startX).TrimStart('0');
                    string numberY = y.Substring(startY, j - startY).TrimStart('0');
                    // Once leading zeros are gone, a longer run is a larger number, so no run is
                    // ever parsed into an int. For "Common9" against "Common10", 1 digit against 2
                    // gives -1.
                    int result = numberX.Length != numberY.Length
                        ? numberX.Length.CompareTo(numberY.Length)
                        : string.CompareOrdinal(numberX, numberY);
                    if (result != 0)
                    {
                        return result;
                    }
                }
                else
                {
                    char a = ignoreCase ? char.ToUpperInvariant(x[i]) : x[i];
                    char b = ignoreCase ? char.ToUpperInvariant(y[j]) : y[j];
                    if (a != b)
                    {
                        return a.CompareTo(b);
                    }
                    i++;
                    j++;
                }
            }
            // One string ran out while both were still equal, so the one with fewer characters
            // left sorts first: "a" comes before "a1".
            return (x.Length - i).CompareTo(y.Length - j);
        }
    }
}
