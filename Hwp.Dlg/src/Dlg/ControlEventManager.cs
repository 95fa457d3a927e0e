/*
 * Connects dialog controls to caller-supplied callbacks. The Add methods find a control by id in
 * the dialog, hook that control's events once, and record an item in one of three lists: handlers,
 * update-UI callbacks or preview callbacks. When a hooked event fires, an On* handler maps the
 * sender back to a control id through m_ObjectIDs and calls OnEvent. OnEvent sets the page's focus
 * and text-editing flags, runs the matching handlers, and then reruns the matching update-UI and
 * preview callbacks. Handler items with a null id or event name act as wildcards. Dispose unhooks
 * every registered control before it drops its lists, so the manager cannot be used afterwards.
 */
#region Using directives

using System;
using System.Collections.Generic;

using Talretec.Util;

using Hwp.XControl;
#endregion

namespace Hwp.Dlg
{
	/// <summary>
	/// ControlEventManager
	/// </summary>
	public sealed class ControlEventManager : DialogObject
	{
		/// <summary>
		/// Page that supplies the AbstractControlGroup used for focus and editing flags, the
		/// default update and preview callbacks, and the group-button table.
		/// </summary>
		private DialogPage m_DialogPage;

		/// <summary>
		/// Maps every hooked object to the id of the control it reports for. The keys are the
		/// widget, its native implementation, and for a colour button also its picker and none
		/// button. GetObjectID uses this map to turn an event sender into an id. A view found here
		/// counts as already hooked.
		/// </summary>
		private Dictionary<object, string> m_ObjectIDs = new Dictionary<object, string>();
		/// <summary>
		/// Links a colour picker to the colour button that owns it. An entry is added when a
		/// ColorButton is hooked and removed when it is unhooked.
		/// </summary>
		private Dictionary<object, object> m_ObjectBuddys = new Dictionary<object, object>();

		/// <summary>
		/// Handler items that OnEvent runs in insertion order. An item with a null ID matches any
		/// control, and a null EventName matches any event that has a name.
		/// </summary>
		private List<ControlEventHandlerItem> m_EnvetHandlers = new List<ControlEventHandlerItem>();
		/// <summary>
		/// Callbacks that refresh control state or text. UpdateUI reruns them after every event
		/// that OnEvent dispatches.
		/// </summary>
		private List<ControlUpdateUIItem> m_UpdateUIs = new List<ControlUpdateUIItem>();
		/// <summary>
		/// Callbacks for the document preview. They use the same UpdateUI matching as m_UpdateUIs
		/// and run right after them.
		/// </summary>
		private List<ControlUpdateUIItem> m_Previews = new List<ControlUpdateUIItem>();
		
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="dialog"></param>
		/// <param name="page"></param>
		public ControlEventManager(Dialog dialog, DialogPage page)
			: base(dialog)
		{
			m_DialogPage = page;
		}

		#region override - IDispose
		protected override void Dispose(bool disposing)
		{
			// Unhooking must come first. It enumerates m_ObjectIDs, and once that field is set to
			// null the foreach would throw. The disposing flag is not checked, so the same
			// teardown runs whichever way Dispose is reached.
			UnRegisterAllEventHandler();
			m_ObjectIDs = null;
			m_ObjectBuddys = null;

			m_EnvetHandlers = null;
			m_UpdateUIs = null;
			m_Previews = null;
			m_DialogPage = null;

			base.Dispose(disposing);
		}
		#endregion override - IDispose
		
		#region New, Handler, UpdateUI, Preview

		/// <summary>
		/// New ControlEventManager reference by own UI
		/// </summary>
		/// <param name="page"></param>
		/// <returns type="ControlEventManager"></returns>
		public ControlEventManager CreateNew(DialogPage page)
		{
			// The new manager serves another page of the same Dialog. It starts with empty lists
			// and hooks nothing this one has hooked.
			return new ControlEventManager(Dialog, page);
		}

		/// <summary>
		/// Add EventHandler
		/// </summary>
		/// <param name="id"></param>
		/// <param name="eventName"></param>
		/// <param name="handler"></param>
		/// <returns>type="bool"</returns>
		public bool AddHandler(string id, string eventName, ControlEventHandler handler)
		{
			// The call returns false without recording anything if the id finds nothing in the
			// dialog, if the result is not a View, or if the handler is null.
			Talretec.Controls.Views.View view = Dialog.Find(id, true) as Talretec.Controls.Views.View;
			if (view == null || handler == null)
			{
				return false;
			}
			// Events are hooked only on the first registration for a view. Later calls for the
			// same id only add list items, so one event can run several handlers in the order they
			// were added.
			RegisterEventHandler(view);
			
			m_EnvetHandlers.Add(new ControlEventHandlerItem(id, eventName, handler));
			return true;
		}

		/// <summary>
		///  Add EventHandler for all control.
		/// </summary>
		/// <param name="eventName">event</param>
		/// <param name="handler">handler</param>
		/// <returns type="bool"></returns>
		public bool AddHandler(string eventName, ControlEventHandler handler)
		{
			// This overload does no lookup and no hooking. The null id makes the item a wildcard
			// for every control that some other call has hooked. A null handler is still stored,
			// but OnEvent ignores it because both handler fields are checked for null.
			m_EnvetHandlers.Add(new ControlEventHandlerItem(null, eventName, handler));
			return true;
		}

		/// <summary>
		/// Add EventHandler
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="eventName"></param>
		/// <param name="handler"></param>
		/// <returns type="bool"></returns>
		public bool AddHandler(AbstractControl ctrl, string eventName, ControlEventHandler handler)
		{
			// A null ctrl throws here before any lookup. Otherwise the control's Id goes through
			// the string-id path with all its failure rules.
			return AddHandler(ctrl.Id, eventName, handler);
		}
		/// <summary>
		/// Add EventHandler
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="handler"></param>
		/// <returns type="bool"></returns>
		public bool AddHandler(AbstractControl ctrl,
			ControlEventHandler handler)
		{
			// A null event name makes the handler run for every named event the control raises.
			return AddHandler(ctrl.Id, null, handler);
		}

		/// <summary>
		/// Add EventHandlerWithParam
		/// </summary>
		/// <param name="id"></param>
		/// <param name="eventName"></param>
		/// <param name="handlerWithParam"></param>
		/// <returns type="bool"></returns>
		public bool AddHandlerWithParam(string id, string eventName, ControlEventHandlerWithParam handlerWithParam)
		{
			// Lookup and failure rules are the same as in AddHandler. The item differs only in
			// holding a handler that also receives OnEvent's int parameter.
			Talretec.Controls.Views.View view = Dialog.Find(id, true) as Talretec.Controls.Views.View;
			if (view == null || handlerWithParam == null)
			{
				return false;
			}
			RegisterEventHandler(view);

			m_EnvetHandlers.Add(new ControlEventHandlerItem(id, eventName, handlerWithParam));
			return true;
		}
		/// <summary>
		/// Add EventHandlerWithParam
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="eventName"></param>
		/// <param name="handlerWithParam"></param>
		/// <returns type="bool"></returns>
		public bool AddHandler(AbstractControl ctrl, string eventName, ControlEventHandlerWithParam handlerWithParam)
		{
			// Picks the parameterised handler by overload resolution on the delegate type and
			// forwards to AddHandlerWithParam.
			return AddHandlerWithParam(ctrl.Id, eventName, handlerWithParam);
		}
		/// <summary>
		/// Add EventHandlerWithParam
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="handlerWithParam"></param>
		/// <returns type="bool"></returns>
		public bool AddHandler(AbstractControl ctrl,
			ControlEventHandlerWithParam handlerWithParam)
		{
			// A null event name means this parameterised handler runs for every named event of the
			// control.
			return AddHandlerWithParam(ctrl.Id, null, handlerWithParam);
		}

		/// <summary>
		/// Add UpdateUI for update control's state or update control's text.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="eventName"></param>
		/// <param name="updateTag">optional parameter for update control's state or update control's text.</param>
		/// <param name="updateUI"></param>
		/// <returns type="bool"></returns>
		public bool AddUpdateUI(string id, string eventName, string updateTag, ControlUpdateUI updateUI = null)
		{
			// Only a missing or non-View control makes this return false. A null callback is not
			// rejected.
			Talretec.Controls.Views.View view = Dialog.Find(id, true) as Talretec.Controls.Views.View;
			if (view == null)
			{
				return false;
			}

			if (updateUI == null)
			{
				// A missing callback falls back to the page default, so every stored update item
				// has the page's or the caller's delegate.
				updateUI = m_DialogPage.DefaultUpdateUI;
			}
			RegisterEventHandler(view);
			// The tag is held until the callback runs. A null tag is passed as an empty string at
			// that point.
			m_UpdateUIs.Add(new ControlUpdateUIItem(id, eventName, updateTag, updateUI));
			return true;
		}
		/// <summary>
		/// Add UpdateUI for update control's state or update control's text.
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="eventName"></param>
		/// <param name="updateTag">optional parameter for update control's state or update control's text.</param>
		/// <param name="updateUI"></param>
		/// <returns type="bool"></returns>
		public bool AddUpdateUI(AbstractControl ctrl, string eventName, string updateTag = null, ControlUpdateUI updateUI = null)
		{
			// Forwards by the control's Id; a null ctrl throws before the lookup.
			return AddUpdateUI(ctrl.Id, eventName, updateTag, updateUI);
		}
		/// <summary>
		/// Add UpdateUI for update control's state or update control's text.
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="updateUI"></param>
		/// <returns type="bool"></returns>
		public bool AddUpdateUI(AbstractControl ctrl,
			ControlUpdateUI updateUI = null)
		{
			// With a null event name and tag, this callback reruns after every event from the
			// control.
			return AddUpdateUI(ctrl.Id, null, null, updateUI);
		}

		/// <summary>
		/// Add document preview update when control was changed.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="eventName"></param>
		/// <param name="updateTag">optional parameter for update control's state or update control's text.</param>
		/// <param name="updatePreview"></param>
		/// <returns type="bool"></returns>
		public bool AddPreview(string id, string eventName, string updateTag, ControlUpdateUI updatePreview)
		{
			// Same lookup and failure rule as AddUpdateUI, but the item goes to the preview list.
			Talretec.Controls.Views.View view = Dialog.Find(id, true) as Talretec.Controls.Views.View;
			if (view == null)
			{
				return false;
			}
			if (updatePreview == null)
			{
				// A null preview callback is replaced by the page's DefaultUpdatePreview, not by
				// DefaultUpdateUI.
				updatePreview = m_DialogPage.DefaultUpdatePreview;
			}

			RegisterEventHandler(view);
			m_Previews.Add(new ControlUpdateUIItem(id, eventName, updateTag, updatePreview));
			return true;
		}
		/// <summary>
		/// Add document preview update when control was changed.
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="eventName"></param>
		/// <param name="updateTag">optional parameter for update control's state or update control's text.</param>
		/// <param name="updatePreview"></param>
		/// <returns type="bool"></returns>
		public bool AddPreview(AbstractControl ctrl, string eventName, string updateTag = null, ControlUpdateUI updatePreview = null)
		{
			// Forwards by the control's Id; a null ctrl throws before the lookup.
			return AddPreview(ctrl.Id, eventName, updateTag, updatePreview);
		}
		/// <summary>
		/// Add document preview update when control was changed.
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="updatePreview"></param>
		/// <returns type="bool"></returns>
		public bool AddPreview(AbstractControl ctrl,
			ControlUpdateUI updatePreview = null)
		{
			// With a null event name and tag, the preview reruns after every event from this
			// control.
			return AddPreview(ctrl.Id, null, null, updatePreview);
		}

		/// <summary>
		/// Subscribe registered event for id of control
		/// </summary>
		/// <param name="id">full name of control</param>
		public void SubscribeEvent(string id)
		{
			// Hooks a control without recording any item. Its events then reach wildcard handlers,
			// the focus and editing flags, and any update or preview items already recorded for
			// its id. An unknown id is ignored.
			Talretec.Controls.Views.View view = Dialog.Find(id, true) as Talretec.Controls.Views.View;
			if (view != null)
			{
				RegisterEventHandler(view);
			}
		}

		#endregion New, Handler, UpdateUI, Preview

		#region registration

		/// <summary>
		/// Branches on the exact runtime type, so a subclass of a listed widget matches no branch
		/// and only has its ids recorded. Each branch subscribes the widget's events, and for some
		/// types the native implementation's events, to an On* handler that turns the sender back
		/// into an id.
		/// </summary>
		private void RegisterEventHandler(Talretec.Controls.Views.View view)
		{
			// A non-empty id means the view was hooked before. Returning here stops a second
			// registration from subscribing the same delegates again, which would run every
			// handler twice per event.
			if (GetObjectID(view) != "")
			{
				return;
			}

			// The widget and its native implementation both get the id, because native events such
			// as GotFocus, SizeChanged or MouseRightButtonUp arrive with the native object as
			// sender.
			AddObjectID(view, view.Id);
			AddObjectID(view.GetNativeImpl(), view.Id);
			
			// Because the test is type equality, DialogButton needs its own test even if it
			// derives from Button.
			if (typeof(Talretec.Controls.Widgets.Button) == view.GetType()
				|| typeof(Talretec.Controls.Widgets.DialogButton) == view.GetType())
			{
				Talretec.Controls.Widgets.Button button = view as Talretec.Controls.Widgets.Button;
				button.Commanding += new EventHandler(OnButton);
				button.SubmenuOpened += new System.Windows.RoutedEventHandler(OnSubmenuOpened);
			}
			else if (typeof(Talretec.Controls.Widgets.ColorButton) == view.GetType())
			{
				Talretec.Controls.Widgets.Button button = view as Talretec.Controls.Widgets.Button;
				button.Commanding += new EventHandler(OnButton);

				// The picker and the none button are found by appending a suffix to the colour
				// button's id. Both are mapped to the colour button's id, so their events reach
				// handlers registered for the button.
				string pickerTag = view.Id + "_PICKER";
				Talretec.Controls.Widgets.ColorPicker picker = Dialog.Find(pickerTag, true) as Talretec.Controls.Widgets.ColorPicker;
				if (picker != null)
				{
					AddObjectID(picker, view.Id);
					AddObjectID(picker.GetNativeImpl(), view.Id);
					// Dictionary.Add throws if this picker is already a key.
					m_ObjectBuddys.Add(picker, view);
					picker.CurrentColorChanged += new EventHandler(OnColorChanged);
				}

				string noneTag = view.Id + "_NONE";
				Talretec.Controls.Widgets.Button none = Dialog.Find(noneTag, true) as Talretec.Controls.Widgets.Button;
				if (none != null)
				{
					AddObjectID(none, view.Id);
					// The none button gets only Commanding, which OnColorNone reports as the
					// ColorNone event. Its native object is not mapped.
					none.Commanding += new EventHandler(OnColorNone);
				}
			}
			else if (typeof(Talretec.Controls.Widgets.Radio) == view.GetType())
			{
				// HwpCommandRadio
				Talretec.Controls.Widgets.Radio radio = view as Talretec.Controls.Widgets.Radio;
				radio.Commanding += new EventHandler(OnRadio);
			}
			else if (typeof(Talretec.Controls.Widgets.Check) == view.GetType())
			{
				// HwpCommandCmbox
				Talretec.Controls.Widgets.Check check = view as Talretec.Controls.Widgets.Check;
				check.Commanding += new EventHandler(OnCheck);
			}
			else if (typeof(Talretec.Controls.Widgets.Spin) == view.GetType())
			{
				// HwpCommandPcSpin
				Talretec.Controls.Widgets.Spin spin = view as Talretec.Controls.Widgets.Spin;
				// impl is used without a null check, so a Spin's native implementation must be a
				// SpinImpl. The Edit, RichEdit, Password, TreeView and SpinCombo branches rely on
				// their native types in the same way.
				Talretec.Controls.Native.SpinImpl impl = spin.GetNativeImpl() as Talretec.Controls.Native.SpinImpl; 
				// All six subscriptions go to OnSpin, which uses the event name to decide whether
				// to refresh the value and whether to dispatch.
				spin.Commanding += new EventHandler(OnSpin);
				spin.TextChanged += new System.Windows.Controls.TextChangedEventHandler(OnSpin);
				spin.ButtonDownClicked += new System.Windows.RoutedEventHandler(OnSpin);
				spin.ButtonUpClicked += new System.Windows.RoutedEventHandler(OnSpin);
				impl.GotFocus += new System.Windows.RoutedEventHandler(OnSpin);
				impl.LostFocus += new System.Windows.RoutedEventHandler(OnSpin);
			}
			else if (typeof(Talretec.Controls.Widgets.SpinCombo) == view.GetType())
			{
				// HwpCommandPcSpin
				Talretec.Controls.Widgets.SpinCombo spin = view as Talretec.Controls.Widgets.SpinCombo;
				Talretec.Controls.Native.SpinComboImpl impl = spin.GetNativeImpl() as Talretec.Controls.Native.SpinComboImpl;
				spin.Commanding += new EventHandler(OnSpin);
				impl.GotFocus += new System.Windows.RoutedEventHandler(OnSpin);
				impl.LostFocus += new System.Windows.RoutedEventHandler(OnSpin);
			}
			else if (typeof(Talretec.Controls.Widgets.Combo) == view.GetType())
			{
				// HwpCommandCombo
				Talretec.Controls.Widgets.Combo combo = view as Talretec.Controls.Widgets.Combo;
				combo.Commanding += new EventHandler(OnCombo);
				combo.TextChanged += new System.Windows.Controls.TextChangedEventHandler(OnCombo);
				combo.DropDownOpened += new System.EventHandler(OnComboDropDownOpened);
			}
			else if (typeof(Talretec.Office.Controls.Widgets.IncSearchCombo) == view.GetType())
			{
				Talretec.Office.Controls.Widgets.IncSearchCombo combo = view as Talretec.Office.Controls.Widgets.IncSearchCombo;
				combo.Commanding += new EventHandler(OnCombo);
				combo.TextChanged += new System.Windows.Controls.TextChangedEventHandler(OnCombo);
				combo.DropDownOpened += new System.EventHandler(OnComboDropDownOpened);
			}
			else if (typeof(Talretec.Controls.Widgets.Edit) == view.GetType())
			{
				// HwpCommandRpEdit
				Talretec.Controls.Widgets.Edit edit = view as Talretec.Controls.Widgets.Edit;
				Talretec.Controls.Native.EditImpl impl = edit.GetNativeImpl() as Talretec.Controls.Native.EditImpl; 
				edit.Commanding += new EventHandler(OnEdit);
				edit.TextChanged += new System.Windows.Controls.TextChangedEventHandler(OnEdit);
				impl.GotFocus += new System.Windows.RoutedEventHandler(OnEdit);
				impl.LostFocus += new System.Windows.RoutedEventHandler(OnEdit);
			}
			else if (typeof(Talretec.Controls.Widgets.RichEdit) == view.GetType())
			{
				// HwpCommandHtml
				Talretec.Controls.Widgets.RichEdit edit = view as Talretec.Controls.Widgets.RichEdit;
				Talretec.Controls.Native.RichEditImpl impl = edit.GetNativeImpl() as Talretec.Controls.Native.RichEditImpl;
				edit.Commanding += new EventHandler(OnEdit);
				edit.TextChanged += new System.Windows.Controls.TextChangedEventHandler(OnEdit);
				impl.GotFocus += new System.Windows.RoutedEventHandler(OnEdit);
				impl.LostFocus += new System.Windows.RoutedEventHandler(OnEdit);
			}
			else if (typeof(Talretec.Controls.Widgets.Password) == view.GetType())
			{
				Talretec.Controls.Widgets.Password control = view as Talretec.Controls.Widgets.Password;
				System.Windows.Controls.PasswordBox passwordBox = control.GetNativeImpl() as System.Windows.Controls.PasswordBox;
				control.Commanding += new EventHandler(OnEdit);
				passwordBox.PasswordChanged += new System.Windows.RoutedEventHandler(OnEdit);
				passwordBox.GotFocus += new System.Windows.RoutedEventHandler(OnEdit);
				passwordBox.LostFocus += new System.Windows.RoutedEventHandler(OnEdit);
			}
			else if (typeof(Talretec.Controls.Widgets.List) == view.GetType())
			{
				// HwpCommandList
				Talretec.Controls.Widgets.List list = view as Talretec.Controls.Widgets.List;
				list.Commanding += new EventHandler(OnList);
				// The right-button release comes from the native list, so its sender is the native
				// object mapped earlier in this method.
				list.GetNativeImpl().MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnList);
				// A check-state change carries the item index, which OnListCheckStateChanged
				// passes on as OnEvent's param.
				list.CheckStateChanged += new Talretec.Controls.Native.ItemEventHandler<int>(OnListCheckStateChanged);
				list.ItemDoubleClick += new System.Windows.Input.MouseButtonEventHandler(OnListItemDbClicked);
			}
			else if (typeof(Talretec.Controls.Widgets.ListView) == view.GetType())
			{
				Talretec.Controls.Widgets.ListView listview = view as Talretec.Controls.Widgets.ListView;
				listview.HeaderDbClicked += new System.Windows.RoutedEventHandler(OnListView);
				listview.ItemClicked += new System.Windows.RoutedEventHandler(OnListView);
				listview.ItemDbClicked += new System.Windows.RoutedEventHandler(OnListView);
				listview.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(OnListView);
				listview.KeyDown += new System.Windows.Input.KeyEventHandler(OnListView);
				listview.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnListView);
			}
			else if (typeof(Talretec.Controls.Widgets.Tab) == view.GetType())
			{
				Talretec.Controls.Widgets.Tab tab = view as Talretec.Controls.Widgets.Tab;
				tab.GetNativeImpl();
				tab.Commanding += new EventHandler(OnTab);
			}
			else if (typeof(Talretec.Controls.Widgets.MenuItemBase) == view.GetType())
			{
				Talretec.Controls.Widgets.MenuItemBase menuitem = view as Talretec.Controls.Widgets.MenuItemBase;
				menuitem.Commanding += new EventHandler(OnMenu);
			}
			else if (typeof(Talretec.Controls.Widgets.Slider) == view.GetType())
			{
				// HwpCommandRpSlidebar
				Talretec.Controls.Widgets.Slider slider = view as Talretec.Controls.Widgets.Slider;
				slider.Commanding += new EventHandler(OnSlider);
			}
			else if (typeof(Hwp.XControl.XCanvas) == view.GetType())
			{
				var xcanvas = view as Hwp.XControl.XCanvas;
				// An XCanvas dispatches on the widget's Loaded event and on its native element's
				// SizeChanged event.
				xcanvas.Loaded += new System.Windows.RoutedEventHandler(OnOwnerDraw);
				xcanvas.GetNativeImpl().SizeChanged += new System.Windows.SizeChangedEventHandler(OnCanvasSizeChanged);
			}
			else if (typeof(Talretec.Controls.Widgets.TreeView) == view.GetType())
			{
				// Tree events are subscribed only on the native TreeViewImpl. The sender is
				// therefore the native object, found through the second AddObjectID entry.
				Talretec.Controls.Native.TreeViewImpl tree = ((Talretec.Controls.Widgets.TreeView)view).GetNativeImpl() as Talretec.Controls.Native.TreeViewImpl;
				tree.SelectedItemChanged += new System.Windows.RoutedPropertyChangedEventHandler<object>(OnTree);
				tree.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnTree);
			}
			else if (typeof(Talretec.Controls.Widgets.DatePicker) == view.GetType())
			{
				Talretec.Controls.Widgets.DatePicker date = view as Talretec.Controls.Widgets.DatePicker;
				date.Commanding += new EventHandler(OnDate);
			}
		}

		/// <summary>
		/// Unsubscribes by runtime type the same delegates that RegisterEventHandler subscribes.
		/// The two methods must be changed together, or Dispose leaves a widget holding a delegate
		/// to this manager. m_ObjectIDs is not changed here.
		/// </summary>
		private void UnRegisterEventHandler(Talretec.Controls.Views.View view)
		{
			if (typeof(Talretec.Controls.Widgets.Button) == view.GetType()
				|| typeof(Talretec.Controls.Widgets.DialogButton) == view.GetType())
			{
				(view as Talretec.Controls.Widgets.Button).Commanding -= new EventHandler(OnButton);
				(view as Talretec.Controls.Widgets.Button).SubmenuOpened -= new System.Windows.RoutedEventHandler(OnSubmenuOpened);
			}
			else if (typeof(Talretec.Controls.Widgets.ColorButton) == view.GetType())
			{
				(view as Talretec.Controls.Widgets.Button).Commanding -= new EventHandler(OnButton);

				// The picker and the none button are found again by id suffix, because
				// m_ObjectBuddys maps only from picker to button.
				string pickerTag = view.Id + "_PICKER";
				Talretec.Controls.Widgets.ColorPicker picker = Dialog.Find(pickerTag, true) as Talretec.Controls.Widgets.ColorPicker;
				if (picker != null)
				{
					// Only the buddy link is dropped. The picker's entry in m_ObjectIDs stays.
					m_ObjectBuddys.Remove(picker);
					picker.CurrentColorChanged -= new EventHandler(OnColorChanged);
				}

				string noneTag = view.Id + "_NONE";
				Talretec.Controls.Widgets.Button none = Dialog.Find(noneTag, true) as Talretec.Controls.Widgets.Button;
				if (none != null)
				{
					none.Commanding -= new EventHandler(OnColorNone);
				}
			}
			else if (typeof(Talretec.Controls.Widgets.Radio) == view.GetType())
			{
				// HwpCommandRadio
				(view as Talretec.Controls.Widgets.Radio).Commanding -= new EventHandler(OnRadio);
			}
			else if (typeof(Talretec.Controls.Widgets.Check) == view.GetType())
			{
				// HwpCommandCmbox
				(view as Talretec.Controls.Widgets.Check).Commanding -= new EventHandler(OnCheck);
			}
			else if (typeof(Talretec.Controls.Widgets.Spin) == view.GetType())
			{
				// HwpCommandPcSpin
				Talretec.Controls.Widgets.Spin spin = view as Talretec.Controls.Widgets.Spin;
				Talretec.Controls.Native.SpinImpl impl = spin.GetNativeImpl() as Talretec.Controls.Native.SpinImpl; 
				spin.Commanding -= new EventHandler(OnSpin);
				spin.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(OnSpin);
				spin.ButtonDownClicked -= new System.Windows.RoutedEventHandler(OnSpin);
				spin.ButtonUpClicked -= new System.Windows.RoutedEventHandler(OnSpin);
				impl.GotFocus -= new System.Windows.RoutedEventHandler(OnSpin);
				impl.LostFocus -= new System.Windows.RoutedEventHandler(OnSpin);
			}
			else if (typeof(Talretec.Controls.Widgets.SpinCombo) == view.GetType())
			{
				// HwpCommandPcSpin
				Talretec.Controls.Widgets.SpinCombo spin = view as Talretec.Controls.Widgets.SpinCombo;
				Talretec.Controls.Native.SpinComboImpl impl = spin.GetNativeImpl() as Talretec.Controls.Native.SpinComboImpl;
				spin.Commanding -= new EventHandler(OnSpin);
				impl.GotFocus -= new System.Windows.RoutedEventHandler(OnSpin);
				impl.LostFocus -= new System.Windows.RoutedEventHandler(OnSpin);
			}
			else if (typeof(Talretec.Controls.Widgets.Combo) == view.GetType())
			{
				// HwpCommandCombo
				(view as Talretec.Controls.Widgets.Combo).Commanding -= new EventHandler(OnCombo);
				(view as Talretec.Controls.Widgets.Combo).TextChanged -= new System.Windows.Controls.TextChangedEventHandler(OnCombo);
				(view as Talretec.Controls.Widgets.Combo).DropDownOpened -= new System.EventHandler(OnComboDropDownOpened);
			}
			else if (typeof(Talretec.Office.Controls.Widgets.IncSearchCombo) == view.GetType())
			{
				(view as Talretec.Office.Controls.Widgets.IncSearchCombo).Commanding -= new EventHandler(OnCombo);
				(view as Talretec.Office.Controls.Widgets.IncSearchCombo).TextChanged -= new System.Windows.Controls.TextChangedEventHandler(OnCombo);
				(view as Talretec.Office.Controls.Widgets.IncSearchCombo).DropDownOpened -= new System.EventHandler(OnComboDropDownOpened);
			}
			else if (typeof(Talretec.Controls.Widgets.Edit) == view.GetType())
			{
				// HwpCommandRpEdit
				Talretec.Controls.Widgets.Edit edit = view as Talretec.Controls.Widgets.Edit;
				Talretec.Controls.Native.EditImpl impl = edit.GetNativeImpl() as Talretec.Controls.Native.EditImpl;
				edit.Commanding -= new EventHandler(OnEdit);
				edit.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(OnEdit);
				impl.GotFocus -= new System.Windows.RoutedEventHandler(OnEdit);
				impl.LostFocus -= new System.Windows.RoutedEventHandler(OnEdit);
			}
			else if (typeof(Talretec.Controls.Widgets.RichEdit) == view.GetType())
			{
				// HwpCommandHtml
				Talretec.Controls.Widgets.RichEdit edit = view as Talretec.Controls.Widgets.RichEdit;
				Talretec.Controls.Native.RichEditImpl impl = edit.GetNativeImpl() as Talretec.Controls.Native.RichEditImpl;
				edit.Commanding -= new EventHandler(OnEdit);
				edit.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(OnEdit);
				impl.GotFocus -= new System.Windows.RoutedEventHandler(OnEdit);
				impl.LostFocus -= new System.Windows.RoutedEventHandler(OnEdit);
			}
			else if (typeof(Talretec.Controls.Widgets.Password) == view.GetType())
			{
				Talretec.Controls.Widgets.Password control = view as Talretec.Controls.Widgets.Password;
				System.Windows.Controls.PasswordBox passwordBox = control.GetNativeImpl() as System.Windows.Controls.PasswordBox;
				control.Commanding -= new EventHandler(OnEdit);
				passwordBox.PasswordChanged -= new System.Windows.RoutedEventHandler(OnEdit);
				passwordBox.GotFocus -= new System.Windows.RoutedEventHandler(OnEdit);
				passwordBox.LostFocus -= new System.Windows.RoutedEventHandler(OnEdit);
			}
			else if (typeof(Talretec.Controls.Widgets.List) == view.GetType())
			{
				// HwpCommandList
				Talretec.Controls.Widgets.List list = view as Talretec.Controls.Widgets.List;
				list.Commanding -= new EventHandler(OnList);
				list.GetNativeImpl().MouseRightButtonUp -= new System.Windows.Input.MouseButtonEventHandler(OnList);
				list.CheckStateChanged -= new Talretec.Controls.Native.ItemEventHandler<int>(OnListCheckStateChanged);
				list.ItemDoubleClick -= new System.Windows.Input.MouseButtonEventHandler(OnListItemDbClicked);
			}
			else if (typeof(Talretec.Controls.Widgets.ListView) == view.GetType())
			{
				Talretec.Controls.Widgets.ListView listview = view as Talretec.Controls.Widgets.ListView;
				listview.HeaderDbClicked -= new System.Windows.RoutedEventHandler(OnListView);
				listview.ItemClicked -= new System.Windows.RoutedEventHandler(OnListView);
				listview.ItemDbClicked -= new System.Windows.RoutedEventHandler(OnListView);
				listview.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(OnListView);
				listview.KeyDown -= new System.Windows.Input.KeyEventHandler(OnListView);
				listview.MouseRightButtonUp -= new System.Windows.Input.MouseButtonEventHandler(OnListView);
			}
			else if (typeof(Talretec.Controls.Widgets.Tab) == view.GetType())
			{
				// HwpCommandTab
				Talretec.Controls.Widgets.Tab tab = view as Talretec.Controls.Widgets.Tab;
				tab.GetNativeImpl();
				tab.Commanding -= new EventHandler(OnTab);
			}
			else if (typeof(Talretec.Controls.Widgets.MenuItemBase) == view.GetType())
			{
				Talretec.Controls.Widgets.MenuItemBase menuitem = view as Talretec.Controls.Widgets.MenuItemBase;
				menuitem.Commanding -= new EventHandler(OnMenu);
			}
			else if (typeof(Talretec.Controls.Widgets.Slider) == view.GetType())
			{
				// HwpCommandRpSlidebar
				Talretec.Controls.Widgets.Slider slider = view as Talretec.Controls.Widgets.Slider;
				slider.Commanding -= new EventHandler(OnSlider);
			}
			else if (typeof(XCanvas) == view.GetType())
			{
				var xcanvas = view as Hwp.XControl.XCanvas;
				xcanvas.Loaded -= new System.Windows.RoutedEventHandler(OnOwnerDraw);
				xcanvas.GetNativeImpl().SizeChanged -= new System.Windows.SizeChangedEventHandler(OnCanvasSizeChanged);
			}
			else if (typeof(Talretec.Controls.Widgets.TreeView) == view.GetType())
			{
				Talretec.Controls.Native.TreeViewImpl tree = ((Talretec.Controls.Widgets.TreeView)view).GetNativeImpl() as Talretec.Controls.Native.TreeViewImpl;
				tree.SelectedItemChanged -= new System.Windows.RoutedPropertyChangedEventHandler<object>(OnTree);
				tree.MouseRightButtonUp -= new System.Windows.Input.MouseButtonEventHandler(OnTree);
			}
			else if (typeof(Talretec.Controls.Widgets.DatePicker) == view.GetType())
			{
				Talretec.Controls.Widgets.DatePicker date = view as Talretec.Controls.Widgets.DatePicker;
				date.Commanding -= new EventHandler(OnDate);
			}

		}

		/// <summary>
		/// 등록된 object의 이벤트를 unregister 합니다.
		/// </summary>
		/// <returns type="void" ></returns>
		private void UnRegisterAllEventHandler()
		{
			// 네이티브 구현 객체는 ID 등록용으로만 사용되므로 건너뛴다.
			foreach (KeyValuePair<object, string> item in m_ObjectIDs)
			{
				if (item.Key is System.Windows.FrameworkElement)
				{
					continue;
				}

				// Keys that are not Views are skipped. Colour-picker and none-button keys are also
				// visited, and each goes through UnRegisterEventHandler by its own runtime type.
				Talretec.Controls.Views.View view = item.Key as Talretec.Controls.Views.View;
				if (view != null)
				{
					UnRegisterEventHandler(view);
				}
			}
		}

		#endregion registration;

		#region OnUpdateUI

		/// <summary>
		/// On OnEvent.
		/// </summary>
		/// <param name="id">full name of control</param>
		/// <param name="eventName"> event name : Commanding, etc... </param>
		private void OnEvent(string id, string eventName, int param = -1)
		{
			// focus is special event but always setting this value for control.
			if (eventName == "GotFocus" || eventName == "LostFocus")
			{
				// The focus flag is set before any handler runs, so handlers and update callbacks
				// already see the new state. Get(id) must find the control.
				m_DialogPage.AbstractControlGroup.Get(id).IsFocused = (eventName == "GotFocus");
			}
			else if (eventName == "TextChanged")
			{
				// The editing flag stays true through the handlers and both update passes and is
				// cleared at the end. This lets callbacks tell typing apart from other value
				// changes.
				m_DialogPage.AbstractControlGroup.Get(id).IsEditingText = true;
			}


			foreach (ControlEventHandlerItem item in m_EnvetHandlers)
			{
				// An item is skipped if it names a different control, or if it names an event when
				// this event's name is null or different. An item (null, "Commanding") runs for
				// Commanding from any control. An item ("X", null) runs for every event from X. An
				// event with a null name reaches only items whose EventName is null.
				if ((item.ID != null && item.ID != id) ||
					(item.EventName != null && (eventName == null || item.EventName != eventName)))
				{
					continue;
				}

				// If both handler fields are set, the plain handler wins. The int parameter goes
				// only to HandlerWithParam and is -1 unless the event was a list check-state
				// change.
				if (item.Handler != null)
				{
					item.Handler.Invoke(id, eventName);
				}
				else if (item.HandlerWithParam != null)
				{
					item.HandlerWithParam.Invoke(id, eventName, param);
				}
			}

			// Update-UI callbacks run after all handlers, then preview callbacks, with the same id
			// and event name.
			OnUpdateUI(id, eventName);
			OnUpdatePreview(id, eventName);

			if (eventName == "TextChanged")
			{
				m_DialogPage.AbstractControlGroup.Get(id).IsEditingText = false;
			}
		}

		/// <summary>
		/// When UpdateUI
		/// </summary>
		/// <param name="id">full name of control</param>
		/// <param name="eventName">event</param>
		/// <param name="items">List of ControlUpdateUIItem</param>
		/// <returns type="void" ></returns>
		private void UpdateUI(string id, string eventName,
			List<ControlUpdateUIItem> items)
		{
			// This branch runs only when both are null, which happens through a public call to
			// OnUpdateUI or OnUpdatePreview. A null id with a non-null event name matches neither
			// branch and refreshes nothing.
			if (id == null && eventName == null)
			{
				// update all. if same event,update only one time. but tag is different, update one time each
				// this behavior mean by tag is having or not. UpdateTag and EventName both valid need to update one time. EventName or UpdateTag invalid without AND condition need to update more than one time.
				List<ControlUpdateUIItem> lastCheckItems = new List<ControlUpdateUIItem>();
				// Items are checked against those already run by EventName, callback delegate and
				// UpdateTag. The ID is not compared. For example, items (A, "Commanding", f, "t"),
				// (B, "Commanding", f, "t") and (C, "Commanding", f, "u") give two calls: f("t")
				// and f("u").
				foreach (ControlUpdateUIItem item in items)
				{
					// loop alread checked item
					bool isContinue = false;
					for (int iChecked = 0; !isContinue && iChecked < lastCheckItems.Count; ++iChecked)
					{
						ControlUpdateUIItem testItem = lastCheckItems[iChecked];
						isContinue = ((testItem.EventName == item.EventName) &&
							(testItem.UpdateUI == item.UpdateUI) &&  // UpdateUI == UpdateUI means Handler pointer same
							(testItem.UpdateTag == item.UpdateTag));
					}
					if (isContinue == false)
					{
						// A null tag reaches the callback as an empty string.
						item.UpdateUI(item.UpdateTag == null ? "" : item.UpdateTag);
						lastCheckItems.Add(item);
					}
				}
			}
			else if (id != null)
			{
				// id에 해당하는 ui만 갱신
				foreach (ControlUpdateUIItem item in items)
				{
					// Unlike handler items, an update item must name this exact id, and only its
					// EventName can be a wildcard. With eventName null, only items whose EventName
					// is null run. Here nothing is deduplicated, so every matching item calls its
					// callback.
					if (item.ID != id || (item.EventName != null && (eventName == null || item.EventName != eventName)))
					{
						continue;
					}
					item.UpdateUI(item.UpdateTag == null ? "" : item.UpdateTag);
				}
			}
		}

		/// <summary>
		/// update control's state or text by id and event.
		/// </summary>
		/// <param name="id">full name of control
		/// </param>
		/// <param name="eventName">
		/// event name : Commanding, etc...
		/// </param>
		/// <returns type="void" >
		/// </returns>
		public void OnUpdateUI(string id, string eventName)
		{
			// Public so callers can force a refresh. Passing null for both arguments runs each
			// distinct callback in m_UpdateUIs once.
			UpdateUI(id, eventName, m_UpdateUIs);
		}

		/// <summary>
		/// Document preview useing UpdateUI Effect.
		/// </summary>
		/// <param name="id">full name of control
		/// </param>
		/// <param name="eventName">event
		/// </param>
		/// <returns type="void" >
		/// </returns>
		public void OnUpdatePreview(string id, string eventName)
		{
			// Same matching rules as OnUpdateUI, applied to the preview list.
			UpdateUI(id, eventName, m_Previews);
		}

		#endregion OnUpdateUI

		#region Event Handler

		private void OnButton(object sender, EventArgs e)
		{
			Talretec.Controls.Views.View view = sender as Talretec.Controls.Views.View;
			// The button group is made exclusive before OnEvent runs, so handlers see the sender
			// checked and the other group members unchecked. view comes from a cast of sender and
			// is used without a null check.
			if (IsGroupButton(view.Id))
			{
				CheckGroupButtons(view.Id);
			}
			// EventUtil turns the event args into the name matched against registered items. The
			// colour, dropdown and list-specific handlers pass fixed names instead.
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}

		private void OnColorChanged(object sender, EventArgs e)
		{
			// sender is the picker, which is mapped to its colour button's id, so handlers for the
			// button receive ColorChanged.
			OnEvent(GetObjectID(sender), "ColorChanged", -1);
		}

		private void OnColorNone(object sender, EventArgs e)
		{
			// sender is the none button, which is also mapped to the colour button's id.
			OnEvent(GetObjectID(sender), "ColorNone", -1);
		}

		private void OnSubmenuOpened(object sender, System.Windows.RoutedEventArgs e)
		{
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}

		private void OnRadio(object sender, System.EventArgs e)
		{
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}

		private void OnCheck(object sender, System.EventArgs e)
		{
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}

		private void OnSpin(object sender, System.EventArgs e)
		{
			string strEventName = EventUtil.GetEventName(e);
			// For Click and TextChanged, the control's current-value hook runs first.
			// IsEditingText is true only for TextChanged and is reset to false right after.
			if (strEventName == "Click" || strEventName == "TextChanged")
			{
				string id = GetObjectID(sender);
				AbstractControl control = m_DialogPage.AbstractControlGroup.Get(id);
				control.IsEditingText = (strEventName == "TextChanged");
				control.OnCurrentValueChanged_for_HWP10_3129();
				control.IsEditingText = false;
			}

			// Only a null name, the focus events and TextChanged are dispatched. Any other name,
			// including Click, stops after the value refresh and never reaches OnEvent from this
			// method.
			if (strEventName == null || strEventName == "GotFocus" || strEventName == "LostFocus" || strEventName == "TextChanged")
			{
				string id = GetObjectID(sender);
				// param takes its default of -1 here.
				OnEvent(id, strEventName);
			}
		}

		private void OnCombo(object sender, EventArgs e)
		{
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}

		private void OnComboDropDownOpened(object sender, EventArgs e)
		{
			// The fixed name lets handlers tell a dropdown opening apart from the Commanding and
			// TextChanged events of the same combo.
			OnEvent(GetObjectID(sender), "ComboDropDownOpened", -1);
		}

		private void OnEdit(object sender, EventArgs e)
		{
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}

		private void OnList(object sender, System.EventArgs e)
		{
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}

		/// <summary>
		/// The index of the item whose check state changed is passed on to handlers taking a parameter.
		/// </summary>
		private void OnListCheckStateChanged(object sender, Talretec.Controls.Native.ItemEventArgs<int> itemIndex)
		{
			// EventData holds the index of the changed item and arrives as param in parameterised
			// handlers.
			OnEvent(GetObjectID(sender), "ListCheckStateChanged", itemIndex.EventData);
		}

		private void OnListItemDbClicked(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// A fixed name is used because the mouse args would otherwise be named like other
			// mouse events from the same list.
			OnEvent(GetObjectID(sender), "ListItemDbClicked", -1);
		}

		private void OnListView(object sender, System.Windows.RoutedEventArgs e)
		{
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}

		private void OnSlider(object sender, EventArgs e)
		{
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}

		private void OnTab(object sender, EventArgs e)
		{
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}

		private void OnMenu(object sender, EventArgs e)
		{
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}

		private void OnOwnerDraw(object sender, System.Windows.RoutedEventArgs e)
		{
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}
		private void OnCanvasSizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
		{
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}

		private void OnTree(object sender, System.Windows.RoutedEventArgs e)
		{
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}

		private void OnDate(object sender, EventArgs e)
		{
			OnEvent(GetObjectID(sender), EventUtil.GetEventName(e), -1);
		}

		#endregion Event Handler
		#region control values
		/// <summary>
		/// Removing before adding makes a repeated mapping overwrite the old id instead of throwing
		/// on a duplicate key. Removing a key that is absent does nothing.
		/// </summary>
		private void AddObjectID(object obj, string id)
		{
			m_ObjectIDs.Remove(obj);
			m_ObjectIDs.Add(obj, id);
		}

		/// <summary>
		/// Scans with Equals rather than using a keyed lookup and returns the first match. An
		/// unknown object gives the empty string, which RegisterEventHandler reads as not yet
		/// hooked.
		/// </summary>
		private string GetObjectID(object obj)
		{
			foreach (KeyValuePair<object, string> item in m_ObjectIDs)
			{
				if (item.Key.Equals(obj))
				{
					return item.Value;
				}

			}
			return "";
		}

		bool IsGroupButton(string id)
		{
			return m_DialogPage.IsGroupButton(id);
		}

		void CheckGroupButtons(string checkedID)
		{
			// -1 means checkedID belongs to no group. If the id appears more than once, the last
			// group number found wins.
			int groupNumber = -1;

			foreach (KeyValuePair<string, int> item in m_DialogPage.GroupButtons)
			{
				if (item.Key.Equals(checkedID))
				{
					groupNumber = item.Value;
				}
			}

			if (groupNumber == -1)
			{
				return;
			}

			// Every member of the found group is set so that only checkedID stays checked. For
			// example, with entries b1:2, b2:2 and b3:5, clicking b2 unchecks b1, checks b2 and
			// leaves b3 alone.
			foreach (KeyValuePair<string, int> item in m_DialogPage.GroupButtons)
			{
				if (groupNumber == item.Value)
				{
					// A group member that is not found, or is neither a Button nor a Radio, is
					// skipped.
					object tempInterface = Dialog.Find(item.Key, true) as Talretec.Controls.Views.View;
					Talretec.Controls.Widgets.Button groupButton = tempInterface as Talretec.Controls.Widgets.Button;
					if (groupButton != null)
					{
						groupButton.IsChecked = (groupButton.Id == checkedID);
					}
					else
					{
						Talretec.Controls.Widgets.Radio radioButton = tempInterface as Talretec.Controls.Widgets.Radio;
						if (radioButton != null)
						{
							radioButton.IsChecked = (radioButton.Id == checkedID);
						}
					}
				}
			}
		}
		#endregion control values
	}
}
