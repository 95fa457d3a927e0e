/*
 * Opens, hides, moves and tracks smart tags looked up by id in a frame window's SmartTags, using
 * the engine's current frame when no frame is given. Every Open overload passes through
 * SmartTagOpen, which closes any tag already tracked under that id before opening the new one and
 * recording it in openSmartTags. Hide, collapse and the visibility calls work on that tracked set,
 * while IsOpen and the submenu checks read the frame's tags directly.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Manager
{
	public class SmartTagManager : IDisposable
	{
		private bool disposed;

		/// <summary>
		/// Tags opened through this manager, keyed by id with one tag per id; Dispose sets it to
		/// null.
		/// </summary>
		private IDictionary<string, SmartTag> openSmartTags = new Dictionary<string, SmartTag>();

		private Engine Engine { get; set; }

		public bool IsSmartTagOpen { get; set; }

		public bool IsAccessKey { get; set; }

		public SmartTagManager(Engine engine)
		{
			Engine = engine;
		}

		public void Dispose()
		{
			Dispose(true);
		}
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if( disposing )
			{
				UnregisterEvent();
				this.Engine = null;
			}
			disposed = true;
		}

		private void UnregisterEvent()
		{
			if( openSmartTags != null )
			{
				openSmartTags.Clear();
				openSmartTags = null;
			}
		}

		public void Init(FrameWindow frame = null)
		{
		}

		/// <summary>
		/// Uses the current frame when none is given, and returns null when there is no current
		/// frame or the id is not in the frame's SmartTags.
		/// </summary>
		public SmartTag Load(string id, FrameWindow frame = null)
		{
			SmartTag smartTag = null;
			if (frame == null)
			{
				frame = Engine.FrameSite.CurrentFrame;
				if (frame == null)
					return null;
			}
			frame.SmartTags.TryGetValue(id, out smartTag);
			return smartTag;
		}
		public bool Open(string id)
		{
			var smartTag = Load(id);
			if (smartTag != null)
			{
				SmartTagOpen(smartTag, id);
				return true;
			}
			return false;
		}
		public bool Open(SmartTag smartTag)
		{
			if (smartTag != null)
			{
				SmartTagOpen(smartTag, smartTag.Id);
				return true;
			}
			return false;
		}
		public bool Open(string id, UIElement placementTarget, FrameWindow frame = null)
		{
			var smartTag = Load(id, frame);
			if (smartTag != null)
			{
				smartTag.PlacementTarget = placementTarget;
				SmartTagOpen(smartTag, id);
				return true;
			}
			return false;
		}
		public bool Open(string id, Rect placementRectangle, UIElement placementTarget, FrameWindow frame = null)
		{
			var smartTag = Load(id, frame);
			if (smartTag != null)
			{
				smartTag.PlacementRectangle = placementRectangle;
				smartTag.PlacementTarget = placementTarget;
				SmartTagOpen(smartTag, id);
				return true;
			}
			return false;
		}
		public bool Open(string id, int x, int y, UIElement placementTarget, PlacementMode placement, FrameWindow frame = null)
		{
			var smartTag = Load(id, frame);
			if (smartTag != null)
			{
				// x and y arrive in pixels and are converted with CoordinateUtil.PixelToDip before
				// being used as offsets.
				smartTag.HorizontalOffset = CoordinateUtil.PixelToDip(x, true);
				smartTag.VerticalOffset = CoordinateUtil.PixelToDip(y, false);
				smartTag.PlacementTarget = placementTarget;
				smartTag.Placement = placement;
				SmartTagOpen(smartTag, id);
				// The native height is read after the tag has been opened; Move adds the same
				// height to its vertical offset.
				smartTag.VerticalOffset += smartTag.GetNativeImpl().ActualHeight;
				return true;
			}
			return false;
		}
		/// <summary>
		/// A call with only an id binds to Open(string) above, not to this overload.
		/// </summary>
		public bool Open(string id, int x = 0, int y = 0)
		{
			return Open(id, x, y, Engine.FrameSite.CurrentFrame.GetNativeImpl(), PlacementMode.Top);
		}

		public bool Hide(string id, FrameWindow frame = null)
		{
			var smartTag = Load(id, frame);
			if (smartTag != null)
			{
				smartTag.IsOpen = false;
				return SmartTagHide(id);
			}
			return false;
		}
		public bool Hide(SmartTag smartTag)
		{
			if (smartTag != null)
			{
				smartTag.IsOpen = false;
				return SmartTagHide(smartTag.Id, smartTag);
			}
			return false;
		}

		public void Move(string id, int x = 0, int y = 0)
		{
			var smartTag = Load(id);
			if (smartTag != null)
			{
				if (!smartTag.IsOpen)
					return;

				double horizontalOffset = CoordinateUtil.PixelToDip(x, true);
				double verticalOffset = CoordinateUtil.PixelToDip(y, false) + smartTag.GetNativeImpl().ActualHeight;

				// If the new offsets equal the current ones, the horizontal offset is nudged by
				// one first, so the assignments below are a real change of value rather than a
				// repeat.
				if (smartTag.HorizontalOffset == horizontalOffset && smartTag.VerticalOffset == verticalOffset)
					smartTag.HorizontalOffset -= 1.0;

				smartTag.HorizontalOffset = horizontalOffset;
				smartTag.VerticalOffset = verticalOffset;
			}
		}

		public bool IsOpen(string id, FrameWindow frame = null)
		{
			var smartTag = this.Load(id, frame);
			if (smartTag != null && smartTag.IsOpen)
				return true;
			return false;
		}

		public bool OpenSubMenu(FrameWindow frame)
		{
			// Both flags must be true, and only the first open tag found in the frame gets its
			// submenu opened.
			if (IsSmartTagOpen == true && IsAccessKey == true)
			{
				foreach (SmartTag smartTag in frame.SmartTags.Values)
				{
					if (smartTag.IsOpen)
						return smartTag.SubmenuOpen();
				}
			}
			return false;
		}

		bool IsSubmenuOpen(FrameWindow frame)
		{
			if (IsSmartTagOpen)
			{
				foreach (SmartTag smartTag in frame.SmartTags.Values)
				{
					if (smartTag.IsOpen && smartTag.IsSubmenuOpen())
						return true;
				}
			}
			return false;
		}

		public void SmartTagAllHide()
		{
			foreach (SmartTag smartTag in openSmartTags.Values)
			{
				smartTag.IsOpen = false;
			}
			openSmartTags.Clear();
		}

		/// <summary>
		/// Example: opening "A" with tag T2 while T1 is tracked under "A" closes T1 and removes it,
		/// then opens T2 and records it, so the Add never meets an existing key.
		/// </summary>
		private void SmartTagOpen(SmartTag smartTag, string id)
		{
			this.SmartTagHide(id);
			smartTag.IsOpen = true;
			AddSmartTag(id, smartTag);
		}

		public void SmartTagCollapse(string id)
		{
			if (openSmartTags.ContainsKey(id))
			{
				SmartTag smartTag = null;
				openSmartTags.TryGetValue(id, out smartTag);
				smartTag.IsOpen = false;
				smartTag.Visibility = AttrType.Visibility.Hide;
			}
		}

		/// <summary>
		/// Returns true when nothing is tracked under id, or when a different tag was tracked and
		/// has just been closed and removed; returns false and changes nothing when the tracked tag
		/// is smartTag itself. The null default makes any tracked tag count as different.
		/// </summary>
		private bool SmartTagHide(string id, SmartTag smartTag = null)
		{
			if (openSmartTags.ContainsKey(id))
			{
				SmartTag ownedSmartTag = null;
				openSmartTags.TryGetValue(id, out ownedSmartTag);
				if (ownedSmartTag != smartTag)
				{
					ownedSmartTag.IsOpen = false;
					RemoveSmartTag(id);
					return true;
				}
				return false;
			}
			return true;
		}

		public void AddSmartTag(string id, SmartTag smartTag)
		{
			if (SmartTagHide(id, smartTag))
			{
				this.openSmartTags.Add(id, smartTag);
			}
		}
		public void RemoveSmartTag(string id)
		{
			if (openSmartTags.ContainsKey(id))
			{
				openSmartTags.Remove(id);
			}
		}

		/// <summary>
		/// Ids not tracked here report None, even when the frame holds a tag with that id.
		/// </summary>
		public AttrType.Visibility GetVisibility(string id)
		{
			if (openSmartTags.ContainsKey(id))
			{
				SmartTag smartTag = null;
				openSmartTags.TryGetValue(id, out smartTag);
				return smartTag.Visibility;
			}

			return AttrType.Visibility.None;
		}

		public void SetVisibility(string id, AttrType.Visibility visibility)
		{
			if (openSmartTags.ContainsKey(id))
			{
				SmartTag smartTag = null;
				openSmartTags.TryGetValue(id, out smartTag);
				smartTag.Visibility = visibility;
			}
		}

		/// <summary>
		/// Clears IsAccessKey as a side effect, then returns false while any open tag in the
		/// current frame has an open submenu.
		/// </summary>
		public bool IsValidScroll()
		{
			this.IsAccessKey = false;
			return !IsSubmenuOpen(Engine.FrameSite.CurrentFrame);
		}
	}
}
