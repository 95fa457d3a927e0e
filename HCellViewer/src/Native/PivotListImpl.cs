namespace Hcl.Native
{
    /// <summary>
    /// The kinds of the pivot workspace's area lists (Hcl.Widgets.PivotList).
    /// </summary>
    public static class PivotListImpl
    {
        /// <summary>
        /// The pivot area a list shows; the values are the area bits of
        /// PivotTableWS.FieldArea, which CHclPivotFieldListProxy.GetList takes.
        /// </summary>
        public enum PivotListType
        {
            PlRow = 1,
            PlColumn = 2,
            PlPage = 4,
            PlData = 8,
        }
    }
}
