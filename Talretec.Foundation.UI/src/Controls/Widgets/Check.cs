/*
 * Wraps a lazily created native check element as a widget, exposes its caption, state and layout
 * settings, and owns an optional sub panel. When the native element is checked or unchecked, the
 * widget updates the compatibility tooltip. It then runs its bound action through the engine's
 * actor manager, reverting the state if the run reports failure, and afterwards raises
 * BindCommanding and Commanding. Changes made through IsChecked hold IsEventLock, which skips the
 * tooltip, the action and Commanding but still raises BindCommanding. For message-box checks, the
 * caption is shown with the mnemonic in parentheses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Automation.Peers;

using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
	/// <summary>
	/// Check is a control that shows a checked or unchecked state.
	/// </summary>
	public sealed class Check : Widget, ICheckable, IInputCheckKeyEvent
	{
        #region Fields

		/// <summary>
		/// Created on the first GetImpl call, which also attaches the Checked, Unchecked and
		/// LostFocus handlers; Dispose detaches them and releases it.
		/// </summary>
		private Native.CheckImpl impl;
        private EventHandler commanding;
		private EventHandler bindCommanding;
        private Panels.Panel subPanel;

		private bool disposed;

        #endregion

        #region Properties

		/// <summary>
		/// Gets or sets the caption text.
		/// </summary>
		public string Caption
		{
			get { return GetImpl().Caption; }
			set { GetImpl().Caption = value; UpdateRenderCaption(); }
		}

		/// <summary>
		/// Gets or sets a value indicating if group style is draw or not.
		/// </summary>
 		public bool IsGroupStyle
		{
            get { return GetImpl().IsGroupStyle; }
            set { GetImpl().IsGroupStyle = value; }
		}

		public ContainerType ContainerType
		{
			get { return GetImpl().ContainerType; }
			set { GetImpl().ContainerType = value; }
		}

		/// <summary>
		/// Gets or sets a value which has represent state of Check.
		/// </summary>
		public bool? IsChecked
		{
            get { return GetImpl().IsChecked; }
			// The lock makes the Checked or Unchecked handler skip the tooltip update, the actor
			// run and Commanding for this change.
			set { IsEventLock = true; GetImpl().IsChecked = value; IsEventLock = false;}
		}

		/// <summary>
		/// 하위 패널을 체크 상태에 영향을 받도록 함.
		/// </summary>
		public bool AutoSubPanelEnabled
		{
			get { return GetImpl().AutoSubPanelEnabled; }
			set { GetImpl().AutoSubPanelEnabled = value; }
		}

		public Talretec.Controls.Panels.Panel SubPanel
		{
			get { return this.subPanel; }
			// Assigning a new panel disposes the previous one, so a replaced panel must not be
			// used again. SubCount is taken from the panel's count at assignment time, and
			// directional keyboard navigation is kept inside the sub panel.
			set
			{
				if (this.subPanel != null)
				{
					this.subPanel.Dispose();
					this.subPanel = null;
				}
				this.subPanel = value;
				if (this.subPanel != null)
				{
					this.subPanel.Parent = this;
					GetImpl().SubPanel = this.subPanel.GetNativeImpl();
					GetImpl().SubCount = this.subPanel.Count;
					KeyboardNavigation.SetDirectionalNavigation(GetImpl().SubPanel, KeyboardNavigationMode.Contained);
				}
				else
				{
					GetImpl().SubPanel = null;
					GetImpl().SubCount = 0;
				}
			}
		}

        #endregion

        #region Events
        /// <summary>
		/// Occurs when the check state changes.
		/// </summary>
		public event EventHandler Commanding
		{
			add { commanding = (EventHandler)Delegate.Combine(commanding, value); }
			remove { commanding = (EventHandler)Delegate.Remove(commanding, value); }
		}

		/// <summary>
		/// Occurs when the check state changes.
		/// </summary>
		public event EventHandler BindCommanding
		{
			add { bindCommanding = (EventHandler)Delegate.Combine(bindCommanding, value); }
			remove { bindCommanding = (EventHandler)Delegate.Remove(bindCommanding, value); }
		}
        #endregion

        #region Constructors

		public Check(Engine engine) : base(engine)
		{
			// Goes through the IsChecked setter, so the native element is created here under the
			// event lock and no action runs.
			IsChecked = false;
			VertAlign = AttrType.VertAlign.Middle;
		}

		public static Check Create(Engine engine)
		{
			return new Check(engine);
		}

		#endregion

		#region Public Methods

		protected override void Dispose(bool disposing)
		{
			if (disposed) return;

			if (disposing)
			{
				// UnregisterEvent only detaches the native handlers while impl is still set, so it
				// must run before impl is disposed and cleared below.
				UnregisterEvent();

				((ICheckable)this).BindTag = null;

				if (this.subPanel != null)
				{
					this.subPanel.Dispose();
					this.subPanel = null;
				}
				if (impl != null)
				{
					impl.Dispose();
					impl = null;
				}
			}

			base.Dispose(disposing);

			disposed = true;
		}

		private void UnregisterEvent()
		{
			if (impl != null)
			{
				// A newly created delegate removes the attached one because delegates compare
				// equal when their target and method match.
				impl.Checked -= new RoutedEventHandler(impl_Checked);
				impl.Unchecked -= new RoutedEventHandler(impl_Unchecked);
				impl.LostFocus -= new RoutedEventHandler(impl_LostFocus);
				impl.Loaded -= new RoutedEventHandler(impl_Loaded);
			}

			// event
			Native.ExtensionMethods.Dispose(this.commanding);
			Native.ExtensionMethods.Dispose(this.bindCommanding);
		}

		public override void Focus()
		{
			if (GetImpl().InnerCheckButton != null)
			{
				GetImpl().InnerCheckButton.Focus();
			}
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Only the sub panel is searched: the panel itself is returned if its id matches,
		/// otherwise its contents are searched. Without a sub panel the result is null.
		/// </summary>
		public override ITalretecView Find(string id, bool descendant)
		{
			if (this.subPanel != null)
			{
				if (this.subPanel.Id == id) return this.subPanel;
				return this.subPanel.Find(id, descendant);
			}

			return null;
		}

		public override void Update(int flag)
		{
			base.Update(flag);
			if (this.subPanel != null)
			{
				this.subPanel.Update(flag);
			}
		}

		#endregion

		#region Actor

        public override IMnemonicContainer DoMnemonic()
        {
            this.Engine.ActorManager.SetRunningSourceType(ActorManager.RunningSourceType.Mnemonic);

			// The lifted ! operator leaves a null state null and swaps true and false; the change
			// raises the native check events.
			GetImpl().IsChecked = !GetImpl().IsChecked;

            return base.DoMnemonic();
        }

        #endregion

		#region Public Property

		public override int TabIndex
		{
			set
			{
				// Set on both elements so that the inner button, which is what Focus focuses,
				// follows the same tab order.
				GetImpl().TabIndex = value;
				if (GetImpl().InnerCheckButton != null)
				{
					GetImpl().InnerCheckButton.TabIndex = value;
				}
			}
		}

		#endregion

		#region HitTest
		public override ITalretecWidget HitTest(Point screen)
		{
			if (Visibility != AttrType.Visibility.Show)
            {
                return null;
            }

			// The sub panel is tested first, so a point over one of its widgets returns that
			// widget rather than the check.
			if (this.subPanel != null)
			{
				ITalretecWidget widget = this.subPanel.HitTest(screen);
				if (widget != null) return widget;
			}

			return base.HitTest(screen);
		}
		#endregion

		#region ICheckable Members

		object ICheckable.BindTag
		{
			get;
			set;
		}

		object ITalretecCommanding.BindTag
		{
			get { return ((ICheckable)this).BindTag; }
			set { ((ICheckable)this).BindTag = value; }
		}

		/// <summary>
		/// Ignored while the check is disabled or not shown. It writes to the native element
		/// without the event lock, so unlike the IsChecked setter the change runs the full
		/// commanding path.
		/// </summary>
		public void SetCheckState(bool isChecked)
		{
			if (IsEnabled == false || Visibility != AttrType.Visibility.Show)
			{
				return;
			}

			GetImpl().IsChecked = isChecked;
		}

		#endregion

		#region Private Methods

		void impl_Checked(object sender, RoutedEventArgs e)
		{
			if (!IsEventLock && CompatItems != null)
			{
				Engine.CompatManager.SetCompatibility(this, CompatItems);
				if (VisibleCompatToolTip)
				{
					Engine.CompatManager.OpenToolTip(this, CompatItems, true);
				}
				else
				{
					Engine.CompatManager.CloseToolTip(this, CompatItems, true, false);
				}				
			}

			// Handles only events raised by the native element itself; an event bubbling up from a
			// descendant, such as a control in the sub panel, does not run this check's
			// commanding.
			if (e.OriginalSource.Equals(sender))
			{
				OnCommanding(e);
			}
		}

		void impl_Unchecked(object sender, RoutedEventArgs e)
		{
			if (!IsEventLock && CompatItems != null)
			{
				Engine.CompatManager.SetCompatibility(this, CompatItems);
				if (VisibleCompatToolTip)
				{
					Engine.CompatManager.OpenToolTip(this, CompatItems, true);
				}
				else
				{
					Engine.CompatManager.CloseToolTip(this, CompatItems, true, false);
				}
			}

			if (e.OriginalSource.Equals(sender))
			{
				OnCommanding(e);
			}
		}

		void impl_LostFocus(object sender, RoutedEventArgs e)
		{
			if (!IsEventLock && CompatItems != null)
			{
				Engine.CompatManager.CloseToolTip(this, CompatItems, false, false);
			}
		}

		private void impl_Loaded(object sender, RoutedEventArgs e)
		{
			UpdateRenderCaption();
		}

		void OnCommanding(EventArgs e)
		{
			if (!IsEventLock && CommandRef != null)
			{
				Engine.ActorManager.SetRunningSourceType(ContainerType);
				// A false result reverts the state through the IsChecked setter, under the lock.
				// Example: the user checks the box (false to true) and Run returns false, so
				// IsChecked becomes false. The nested Unchecked event skips the run and Commanding
				// but raises BindCommanding; this call then raises both events.
				if (Engine.ActorManager.Run(this) == false)
				{
					if (IsChecked != null)
					{
						IsChecked = !IsChecked.Value;
					}
				}
			}

			// Raised even under the event lock, so bound listeners also see programmatic changes.
			if (this.bindCommanding != null)
			{
				this.bindCommanding(this, e);
			}

			if (!IsEventLock && this.commanding != null)
			{
				this.commanding(this, e);
			}
		}

		#endregion

		#region GetNativeImpl

		public override FrameworkElement GetNativeImpl()
		{
			return GetImpl();
		}

        Native.CheckImpl GetImpl()
		{
			if (impl == null)
			{
				impl = new Native.CheckImpl();
				impl.Checked += new RoutedEventHandler(impl_Checked);
				impl.Unchecked += new RoutedEventHandler(impl_Unchecked);
				impl.LostFocus += new RoutedEventHandler(impl_LostFocus);
			}

			return impl;
		}

		/// <summary>
		/// Only message-box checks get a composed caption. If the inner caption part exists, the
		/// text becomes runs with the mnemonic underlined in parentheses: Caption "Save" with
		/// Mnemonic "S" shows "Save(S)" with S underlined. Otherwise the plain text "Save(S)" is
		/// stored as RenderCaption, and a Loaded handler calls this method again once the element
		/// has loaded.
		/// </summary>
		private void UpdateRenderCaption()
		{
			if (impl == null) return;

			if (impl.ContainerType != ContainerType.MessageBox) return;

			if (impl.InnerCheckButton != null && impl.InnerCheckButton.PartCaption != null)
			{
				List<Inline> listInline = new List<Inline>();

				listInline.Clear();
				listInline.Add(new Run(Caption));

				if (this.Mnemonic != null)
				{
					listInline.Add(new Run("("));
					listInline.Add(new Underline(new Run(this.Mnemonic)));
					listInline.Add(new Run(")"));
				}

				TextBlock renderCaption = impl.InnerCheckButton.PartCaption as TextBlock;
				if (renderCaption != null)
				{
                    renderCaption.Inlines.Clear();
					renderCaption.Inlines.AddRange(listInline);
				}				
			}
			else
			{
				StringBuilder text = new StringBuilder(Caption);
				
				if (Mnemonic != null)
				{
					text.AppendFormat("({0})", Mnemonic);
				}

				impl.RenderCaption = text.ToString();
				impl.Loaded += new RoutedEventHandler(impl_Loaded);
			}	
		}
		#endregion
	}

}
