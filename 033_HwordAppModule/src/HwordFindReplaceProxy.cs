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
