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
