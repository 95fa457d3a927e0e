/*
 * Creates a lazy view's children on demand. It parses the view's stored XmlText and passes the
 * root to the engine's UxXmlLoader with the view as target. It does nothing for a null view, empty
 * text or a null parse result.
 */
using Talretec.Controls.Views;
using Talretec.Util;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// lazy实例化。
    /// </summary>
    public sealed class LazyViewLoader : ILazyViewCreater
    {
        #region Fields ...

        private FrameEngine FrameEngine
        {
            get;
            set;
        }
        #endregion

        #region Constructors/Deconstructor ...

        public LazyViewLoader(FrameEngine frameEngine)
        {
            FrameEngine = frameEngine;
        }

        #endregion

        #region Methods/Event handlers ...

        /// <summary>
        /// Submenu is the container type used when the caller gives none.
        /// </summary>
        public void CreateChildViews(ILazyView lazyView, Controls.ContainerType type = Controls.ContainerType.Submenu)
        {
            if (lazyView == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(lazyView.XmlText))
            {
                return;
            }
            var root = XmlUtil.CreateXmlNodeByText(lazyView.XmlText);
            if (root == null)
            {
                return;
            }
            FrameEngine.UxXmlLoader.LoadView(root, type, lazyView);
            // Clearing XmlText afterwards makes later calls return early, so the children are
            // built once per stored text.
            lazyView.XmlText = null;
        }

        #endregion
    }
}
