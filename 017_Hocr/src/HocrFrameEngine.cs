namespace Hocr
{
    class HocrFrameEngine : Talretec.Frame.FrameEngine
    {
        /// <summary>
        /// The control engine is created before its recent manager is set, since the manager hangs
        /// off it.
        /// </summary>
        public HocrFrameEngine()
		{
            this.ControlEngine = new HocrControlEngine();
            this.ControlEngine.RecentManager = new HocrRecentManager();
		}
    }
}
