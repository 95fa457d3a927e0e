namespace HslAppModule
{
    public partial class HslRulerProxy
    {
        /// <summary>The ruler of the given style (horizontal or vertical) of the view.</summary>
        private static unsafe IHslRuler* InitRuler(HslViewProxy viewProxy, int style)
        {
            if (viewProxy == null || viewProxy.GetNativeView() == null)
                return null;

            return Module1.CreateRuler(viewProxy.GetNativeView(), style);
        }
    }
}
