using System.Collections.Generic;
using System.Windows;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Panels
{
    /// <summary>
    /// Base of the widgets that lay out child widgets (Linear, Grid, TabPanel...).
    /// </summary>
    public abstract class Panel : Widget, ITalretecPanel
    {
        private Thickness? itemMargin;

        public Panel(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// The children in layout order.
        /// </summary>
        public abstract List<Widget> Children { get; }

        public virtual int Count
        {
            get { return this.Children.Count; }
        }

        /// <summary>
        /// The margin given to every child; setting it applies it to the children already added.
        /// </summary>
        public virtual Thickness? ItemMargin
        {
            get { return this.itemMargin; }
            set
            {
                this.itemMargin = value;
                if (value.HasValue)
                {
                    foreach (Widget child in this.Children)
                    {
                        child.Margin = value.Value;
                    }
                }
            }
        }

        public virtual ITalretecWidget GetAt(int index)
        {
            if (index < 0 || index >= this.Children.Count)
            {
                return null;
            }
            return this.Children[index];
        }

        public abstract void Add(ITalretecWidget widget);

        /// <summary>
        /// Looks for the id among the children, and with descendant also inside them.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            foreach (Widget child in this.Children)
            {
                if (child.Id == id)
                {
                    return child;
                }
            }

            if (descendant)
            {
                foreach (Widget child in this.Children)
                {
                    ITalretecView found = child.Find(id, true);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The child under the screen point wins over the panel itself.
        /// </summary>
        public override ITalretecWidget HitTest(Point screen)
        {
            if (this.Visibility != AttrType.Visibility.Show)
            {
                return null;
            }

            foreach (Widget child in this.Children)
            {
                ITalretecWidget hit = child.HitTest(screen);
                if (hit != null)
                {
                    return hit;
                }
            }
            return base.HitTest(screen);
        }
    }
}
