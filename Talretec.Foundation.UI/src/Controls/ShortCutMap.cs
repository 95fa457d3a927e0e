using System.Collections.Generic;

namespace Talretec.Controls
{
    /// <summary>
    /// The shortcuts of one mode, in the order the UX XML lists them.
    /// </summary>
    public class ShortCutMap
    {
        private readonly List<ShortCut> shortCuts = new List<ShortCut>();

        public ShortCutMap(ShortCutMode mode)
        {
            this.Mode = mode;
        }

        public ShortCutMode Mode { get; private set; }

        public string Caption { get; set; }

        public IList<ShortCut> ShortCuts
        {
            get { return this.shortCuts; }
        }

        /// <summary>
        /// A null shortcut (an element the loader could not read) is not added.
        /// </summary>
        public void Add(ShortCut shortCut)
        {
            if (shortCut != null)
                this.shortCuts.Add(shortCut);
        }
    }
}
