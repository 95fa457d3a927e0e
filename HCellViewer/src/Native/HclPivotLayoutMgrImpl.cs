namespace Hcl.Native
{
    /// <summary>
    /// Values of the engine's pivot layout manager (CHclPivotLayoutMgrProxy).
    /// </summary>
    public static class HclPivotLayoutMgrImpl
    {
        /// <summary>
        /// The kind of layout change CHclPivotLayoutMgrProxy.Start opens: a rearrangement of
        /// fields among the areas, undone as one manual step (EUndoStackType.eUndoStack_Manual).
        /// </summary>
        public enum PivotLayoutModify
        {
            PmRearrange = 0,
        }
    }
}
