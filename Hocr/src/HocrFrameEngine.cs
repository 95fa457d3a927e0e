/*
 * Builds the frame engine with Hocr's control engine, recent manager, actor factory and updater
 * factory, which HocrApp's static accessors then return.
 */
namespace Hocr
{
    class HocrFrameEngine : Talretec.Frame.FrameEngine
    {
        public HocrFrameEngine()
		{
            this.ControlEngine = new HocrControlEngine();
            this.ControlEngine.RecentManager = new HocrRecentManager();
            this.ControlEngine.ActorManager.ActorFactory = new Hocr.Actor.HocrActorFactory();
            this.ControlEngine.UpdaterManager.UpdaterFactory = new Hocr.Updater.HocrUpdaterFactory();
		}
    }
}
