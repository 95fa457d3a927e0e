/*
 * Adds several selected indexes, write-only disabled indexes and an executed index to a selectable
 * item list that issues commands.
 */
namespace Talretec.Foundation.Interface
{
    using System.Collections.Generic;

    public interface ITalretecMultiSelectEditable : ITalretecSelectEditable, ITalretecSelectable
    {
        IList<int> SelectedIndexes { get; set; }
        IList<int> DisableIndexes { set; }
        int ExecuteIndex { get; set; }
    }
}
