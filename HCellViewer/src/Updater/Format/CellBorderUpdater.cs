/*
 * Picks a button's image from the engine's border property 112, using the IDD_CellBorder image
 * list for toolbox buttons and IDD_CellBorder16 for all others.
 */
using Hcl.Define;
using HclEngineWrapper;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;
using System;

namespace Hcl.Updater.Format;

internal class CellBorderUpdater : HclUpdater
{
  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    int border = 0;
    HclAppModule.HclEngineProxy.GetInstance().GetAppProperty().GetProperty(112, ref border);
    // The image index is the property value minus 53905, so 53907 gives index 2, and any value
    // below 53905 leaves the image unchanged.
    int imageIndex = border - 53905;
    if (imageIndex < 0 || !(widget is Talretec.Controls.Widgets.Button))
      return;
    DataSource dataSource = (widget as Talretec.Controls.Widgets.Button).ContainerType != Talretec.Controls.ContainerType.ToolBox ? HclApp.DataSourceManager.GetAt("IDD_CellBorder16") : HclApp.DataSourceManager.GetAt("IDD_CellBorder");
    // A missing or empty data source leaves the current image in place.
    if (dataSource == null || dataSource.Count <= 0)
      return;
    (widget as Talretec.Controls.Widgets.Button).Image = dataSource.GetImage(imageIndex);
  }
}
