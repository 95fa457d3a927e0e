/*
 * Sets up the application's frame engine. HclMarkerSetter supplies the current frame's marker as
 * the default. The engine's constructor installs recent-file handling and that marker setter on
 * the control engine. Every shorter Init overload forwards to the seven-argument one with nulls
 * for the missing arguments. That overload runs the base Init first, then registers the widget
 * loaders, the workspace item factory, the control event handlers and the custom flags of some
 * commands.
 */
using System.Windows;
using Hcl.Controls;
using Hcl.Widgets;
using Talretec.Controls;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Office.UI.Manager;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using static Talretec.Office.UI.Manager.MarkerSetter;

namespace Hcl
{
  class HclMarkerSetter : HclDlgMarkerSetter
  {
    override protected HclAppModule.HclMarker GetDefaultMarker()
    {
      HclFrame frame = HclApp.Instance.Current;
      // Returns a null default marker when no frame is current.
      if (frame == null)
        return null;
      return frame.FrameProxy.GetMarker();
    }
  }
	
	partial class HclFrameEngine : HclDlgFrameEngine
  {
    public HclFrameEngine() : base()
    {
      // The base dialog engine is initialized before the recent-file manager and marker setter
      // replace the control engine's defaults.
      this.InitHclDlgFrameEngine();

      ControlEngine.RecentManager = new HclRecentManager();
      ControlEngine.ActorManager.MarkerSetter = new HclMarkerSetter();
    }
    public override FrameEngine Create()
    {
      // Returns a new engine with its constructor setup rather than a copy of this one.
      return new HclFrameEngine();
    }
    public override bool Init(string productName, string versionName, string appName)
    {
      return Init(productName, versionName, appName, null, null, null, null);
    }
    public override bool Init(string productName, string versionName, string appName, string uxXmlName)
    {
      return Init(productName, versionName, appName, uxXmlName, null, null, null);
    }
    public override bool Init(string productName, string versionName, string appName, string uxXmlName, string skinName)
    {
      return Init(productName, versionName, appName, uxXmlName, skinName, null, null);
    }
    public override bool Init(string productName, string versionName, string appName, string uxXmlName,
      string skinName, string cultureName)
    {
      return Init(productName, versionName, appName, uxXmlName, skinName, cultureName, null);
    }
    public override bool Init(string productName, string versionName, string appName, string uxXmlName,
      string skinName, string cultureName, string helpMainUrl)
    {
      // The base result is ignored, and this overload always returns true once registration is
      // done.
      base.Init(productName, versionName, appName, uxXmlName, skinName, cultureName, helpMainUrl);

      UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "DefinedNameList", new DefinedNameListLoader(this));
      UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "FunctionList", new FunctionListLoader(this));
      UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "TextToColumns", new TextToColumnsLoader(this));
      UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "PivotList", new PivotListLoader(this));
      UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "PivotTree", new PivotTreeLoader(this));
      UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HclRichEdit", new HclRichEditLoader(this));
      UxXmlLoader.RegisterWorkspaceItemFactory(new HclWorkspaceItemFactory());

      UxXmlLoader.Register(UxXmlLoader.NodeType.Widget, "HclTreeView", new HclTreeViewLoader(this));

      // Handlers are bound by control ID and event name.
      FrameManager.RegisterEventHandler("IDC_Clipboard", "Initialized", clipboard_Initialized);
      FrameManager.RegisterEventHandler("IDC_Clipboard", "Uninitialized", clipboard_Uninitialized);
      FrameManager.RegisterEventHandler("IDC_InsertShapeToolBoxGallery", "ExecuteContextMenu",
        InsertShapeToolBoxGallery_ExecuteContextMenu);
      FrameManager.RegisterEventHandler("IDC_FontNameCombo", "DropDownOpened", fontNameCombo_DropdownOpened);
      // The InsertHelperButton custom flag is turned off only under the TFOffice option, while
      // OfficeTalkWorkspace is turned off every time.
      if (ControlEngine.Framework.IsOption("TFOffice") == true)
      {
        CommandManager.SetIsCustom("InsertHelperButton", false);
      }

      CommandManager.SetIsCustom("OfficeTalkWorkspace", false);

      return true;
    }

    /// <summary>
    /// "도형삽입" Gallery, gallery_ExecuteContextMenu 이벤트 핸들러
    /// 콘텍스트 메뉴 팝업(IDC_InsertShapeMenu)</summary>
    /// <param name="sender">이벤트를 발생시킨 객체</param>
    /// <param name="eventArgs">이벤트에 따른 오브젝트</param>
    private static void InsertShapeToolBoxGallery_ExecuteContextMenu(object sender, System.EventArgs eventArgs)
    {
      Widget widget = sender as Widget;
      // Needs ViewEventArgs with at least one added item; the first item is passed to the menu as
      // a Widget, and any other args open nothing.
      ViewEventArgs args = eventArgs as ViewEventArgs;
      if (args != null)
      {
        HclApp.ContextMenuManager.Open("IDC_InsertShapeMenu", widget, args.AddedDatas[0] as Widget,
          false);
      }
    }
  }
}
