/*
 * Passes a fixed width from a scroll viewer to the column headers presenter in its template, and
 * from there to that presenter's break-lines element. Each level keeps FixedWidth in a field until
 * OnApplyTemplate finds its template part, then pushes that stored value down; after that the
 * setter writes straight to the part. A scroll change invalidates the break-lines visual so that
 * it redraws.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Hcl.Native
{
  internal sealed class ScrollViewerEx : ScrollViewer
  {
    DataGridColumnHeadersPresenterEx partColumnHeadersPresenter;

    int fixedWidth;

    public int FixedWidth
    {
      set
      {
        // Before the template is applied, or when the part is missing, the width is kept so that
        // OnApplyTemplate can hand it down.
        if (partColumnHeadersPresenter == null)
        {
          this.fixedWidth = value;
        }
        else
        {
          partColumnHeadersPresenter.FixedWidth = value;
        }
      }
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // The "as" cast leaves the field null when the part is missing or of another type, and the
      // setter then keeps buffering.
      this.partColumnHeadersPresenter = this.Template.FindName("PART_ColumnHeadersPresenter", this) as DataGridColumnHeadersPresenterEx;
      if (partColumnHeadersPresenter != null)
      {
        partColumnHeadersPresenter.FixedWidth = fixedWidth;
      }
    }

    protected override void OnScrollChanged(ScrollChangedEventArgs e)
    {
      base.OnScrollChanged(e);
      InvalidateBreakLines();
    }

    private void InvalidateBreakLines()
    {
      if (partColumnHeadersPresenter != null)
      {
        partColumnHeadersPresenter.InvalidateBreakLines();
      }
    }
  }

  internal sealed class DataGridColumnHeadersPresenterEx : DataGridColumnHeadersPresenter
  {
    BreakLinesImpl partBreakLinesImpl;

    int fixedWidth;

    public int FixedWidth
    {
      set
      {
        if (partBreakLinesImpl == null)
        {
          this.fixedWidth = value;
        }
        else
        {
          partBreakLinesImpl.FixedWidth = value;
        }
      }
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // As with the scroll viewer, a null part here means widths stay stored in fixedWidth and
      // invalidation does nothing.
      this.partBreakLinesImpl = this.Template.FindName("PART_BreakLines", this) as BreakLinesImpl;
      if (partBreakLinesImpl != null)
      {
        partBreakLinesImpl.FixedWidth = fixedWidth;
      }
    }

    public void InvalidateBreakLines()
    {
      if (partBreakLinesImpl != null)
      {
        partBreakLinesImpl.InvalidateVisual();
      }
    }
  }
}
