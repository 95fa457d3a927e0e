/*
 * Holds thumbnail layout measurements read from the skin resource dictionary, together with the
 * last view size and scrollbar visibility a caller stored. A caller can use IsSame to tell whether
 * the view still has the recorded width, height and scrollbar visibilities, and
 * GetItemTotalMarginWidth to get the horizontal space an item's nested parts take up. The master
 * subclass runs the base constructor first and then replaces the list item margins with values
 * from its own skin keys.
 */
using System.Windows;

namespace Lannelia.Controls.Widget
{
    class LanneliaThumbnailItemMargin
    {
        /// <summary>
        /// Fixed allowance added to the margin sum, for example 2 on each side of all three margins
        /// gives 12 + 4 = 16.
        /// </summary>
        static double BorderWidth = 4;

        public double NumberWidth { get; private set; }
        public Thickness ListItemMargin;
        public Thickness ListBoxItemMargin;
        protected Thickness InfoPaneMargin;
        protected Thickness NumberGridMargin;

        public double ThumbnailViewWidth { get; set; }
        public double ThumbnailViewHeight { get; set; }
        public Visibility HorizontalScrollBarVisibility { get; set; }
        public Visibility VerticalScrollBarVisibility { get; set; }
        
        public Thickness SectionContentPadding { get; private set; }

        public LanneliaThumbnailItemMargin()
        {
            NumberWidth = (double)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.NumberMinSize"];
            ListItemMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.ListItem.Margin"];
            ListBoxItemMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.ListBoxItem.Margin"];
            InfoPaneMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.InfoPane.Margin"];
            NumberGridMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.NumberGrid.Margin"];
            SectionContentPadding = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["SectionExpander.Content.Padding"];
        }

        public bool IsSame(double width, double height, Visibility horizontalVisibility, Visibility verticalVisibility)
        {
            // The doubles are compared exactly, so a width that differs by any fraction counts as
            // a change.
            if(ThumbnailViewWidth == width && ThumbnailViewHeight == height && HorizontalScrollBarVisibility == horizontalVisibility && VerticalScrollBarVisibility == verticalVisibility)
            {
                return true;
            }
            return false;
        }

        public double GetItemTotalMarginWidth()
        {
            // Only left and right edges count, and NumberGridMargin is not part of the sum.
            return ListItemMargin.Left + ListItemMargin.Right + 
                    ListBoxItemMargin.Left + ListBoxItemMargin.Right +
                    InfoPaneMargin.Left + InfoPaneMargin.Right + BorderWidth;
        }

        public void SetNumberWidth(double width)
        {
            NumberWidth = width;
        }
    }

    class LanneliaThumbnailMasterItemMargin : LanneliaThumbnailItemMargin
    {
        public LanneliaThumbnailMasterItemMargin() : base()
        {
            // The NumberWidth setter is private to the base class, so the subclass has to go
            // through SetNumberWidth; it reads the same key the base constructor already used.
            base.SetNumberWidth((double)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.NumberMinSize"]);
            // These master keys overwrite the margins the base constructor loaded.
            // SectionContentPadding keeps the base value.
            ListItemMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Master.Item.Margin"];
            ListBoxItemMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Master.ListBoxItem.Margin"];
            InfoPaneMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.InfoPane.Margin"];
            NumberGridMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.NumberGrid.Margin"];
        }
        
    }
}
