using Hcl;
using HclAppModule;
using Xunit;

namespace HCellViewer.Tests
{
    /// <summary>
    /// Values the edit and format commands leave behind reach the readers the updaters use.
    /// </summary>
    public class EditFormatLinkTests
    {
        [Fact]
        public void ActionsRunOnAFrameAreItsUndoItemsNotItsRedoItems()
        {
            HclFrameProxy frame = new HclFrameProxy(null, null);
            Assert.True(HclActionManager.GetInstance().ExecuteAction(frame.GetMarker(), 50356));
            Assert.True(HclActionManager.GetInstance().ExecuteAction(frame.GetMarker(), 50363));

            // UndoListUpdater asks with true, RedoListUpdater with false.
            Assert.Equal(new[] { "Action 50363", "Action 50356" }, frame.GetUIHelper().GetUndoRedoItems(true));
            Assert.Empty(frame.GetUIHelper().GetUndoRedoItems(false));
        }

        [Fact]
        public void ABorderStyleSetInTheAppStoreIsReadFromTheEngineStore()
        {
            // CellBorderStyleListActor writes it; CellBorderStyleListUpdater reads the engine's store.
            new HclAppProperty().SetProperty(127u, 4);

            int style = 0;
            Assert.True(HclEngineProxy.GetInstance().GetAppProperty().GetProperty(127u, ref style));
            Assert.Equal(4, style);
        }
    }
}
