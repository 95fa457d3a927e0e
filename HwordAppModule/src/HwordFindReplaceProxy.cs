using System.Collections.Generic;

namespace HwordAppModule
{
    /// <summary>
    /// The state of a marker's find: how many matches there are and which were visited.
    /// </summary>
    public class HwordFindReplaceProxy
    {
        public int ItemCount { get; set; }
        public int CurrentItem { get; set; } = -1;
        public int VisitedCount { get; set; }
        /// <summary>How many matches the last replace-all replaced.</summary>
        public int ReplaceCount { get; set; }
        /// <summary>The search ranges the document offers besides the whole document.</summary>
        public List<int> FindRanges { get; } = new List<int>();

        public bool IsInFirstFindItem()
        {
            return ItemCount > 0 && CurrentItem == 0;
        }

        public int GetReplaceCount()
        {
            return ReplaceCount;
        }

        public List<int> GetFindRange()
        {
            return new List<int>(FindRanges);
        }

        public bool IsFindItem()
        {
            return ItemCount > 0;
        }

        public bool IsInLastFindItem()
        {
            return ItemCount > 0 && CurrentItem == ItemCount - 1;
        }

        public bool IsAllFindItemVisited()
        {
            return ItemCount > 0 && VisitedCount >= ItemCount;
        }
    }
}
