/*
 * Hands out the mouse cursors for the thumbnail view, loading each one from a cursor file the
 * first time it is asked for and keeping it in a static field after that. The file path comes from
 * HslApp.Framework.GetCursorPathName, looked up by a cursor name. Every caller in the process
 * shares the same cached Cursor objects. If a cursor file is missing, GetCursor returns null and
 * tries to load it again on the next call.
 */
using System;
using Talretec.Controls.Native;
using System.Windows.Interop;
using System.Windows;
using System.IO;
using HslAppModule;
using System.Windows.Input;

namespace Hsl.View
{
	/// <summary>
	/// 썸네일 뷰 화면 커서 관리 클래스
	/// </summary>
	internal sealed class HslThumbnailViewCursor
	{
		/// <summary>
		/// Each value except None has its own static cache field and its own case in GetCursor.
		/// </summary>
		public enum CursorType
		{
			None,
			Add,			///복사가 되었음을 나타내는 모양
			Move,			///슬라이드를 끌어서 이동할때
			Prohibit,			///슬라이드 끌기가 불가능할때
			SplitVert,			///슬라이드 구역을 나눌때
			GuideMoveX,			///슬라이드 안내선을 가로선으로 움직일때
			GuideMoveYW,			///슬라이드 안내선을 세로선으로 움직일때
			HandFinger,			///손가락모양으로
		}

		/// <summary>
		/// Each field stays null until its cursor file has been found and loaded, so a null value
		/// means "not loaded yet" or "file missing".
		/// </summary>
		private static Cursor AddCursor;
		private static Cursor MoveCursor;
		private static Cursor ProhibitCursor;
		private static Cursor SplitVertCursor;
		private static Cursor GuideMoveXCursor;
		private static Cursor GuideMoveYWCursor;
		private static Cursor HandFingerCursor;

		/// <summary>
		/// Returns the cached cursor for the type, loading it first if needed; returns null for
		/// None or when the cursor file does not exist.
		/// </summary>
		public static Cursor GetCursor(HslThumbnailViewCursor.CursorType type)
		{
			String cursorFileName;
			switch (type)
			{
				case HslThumbnailViewCursor.CursorType.Add:
					// Because the field is only set on success, a missing file is looked up again
					// on every later call rather than being remembered.
					if (null == HslThumbnailViewCursor.AddCursor)
					{
						// The file name for Add is "ObjectDragCopy", not the enum name, so
						// renaming enum members does not change which file is loaded.
						cursorFileName = HslApp.Framework.GetCursorPathName("ObjectDragCopy");
						// The existence check means the Cursor constructor is only called with a
						// path that exists; otherwise the field stays null.
						if (System.IO.File.Exists(cursorFileName))
						{
							HslThumbnailViewCursor.AddCursor = new Cursor(cursorFileName);
						}
					}
					return HslThumbnailViewCursor.AddCursor;
				case HslThumbnailViewCursor.CursorType.Move:
					if (null == HslThumbnailViewCursor.MoveCursor)
					{
						// Move is loaded from "ObjectDragMove", not from a file named after the
						// enum member.
						cursorFileName = HslApp.Framework.GetCursorPathName("ObjectDragMove");
						if (System.IO.File.Exists(cursorFileName))
						{
							HslThumbnailViewCursor.MoveCursor = new Cursor(cursorFileName);
						}
					}
					return HslThumbnailViewCursor.MoveCursor;
				case HslThumbnailViewCursor.CursorType.Prohibit:
					if (null == HslThumbnailViewCursor.ProhibitCursor)
					{
						cursorFileName = HslApp.Framework.GetCursorPathName("Prohibit");
						if (System.IO.File.Exists(cursorFileName))
						{
							HslThumbnailViewCursor.ProhibitCursor = new Cursor(cursorFileName);
						}
					}
					return HslThumbnailViewCursor.ProhibitCursor;
				case HslThumbnailViewCursor.CursorType.SplitVert:
					if (null == HslThumbnailViewCursor.SplitVertCursor)
					{
						cursorFileName = HslApp.Framework.GetCursorPathName("SplitVert");
						if (System.IO.File.Exists(cursorFileName))
						{
							HslThumbnailViewCursor.SplitVertCursor = new Cursor(cursorFileName);
						}
					}
					return HslThumbnailViewCursor.SplitVertCursor;
				case HslThumbnailViewCursor.CursorType.GuideMoveX:
					if (null == HslThumbnailViewCursor.GuideMoveXCursor)
					{
						cursorFileName = HslApp.Framework.GetCursorPathName("GuideMoveX");
						if (System.IO.File.Exists(cursorFileName))
						{
							HslThumbnailViewCursor.GuideMoveXCursor = new Cursor(cursorFileName);
						}
					}
					return HslThumbnailViewCursor.GuideMoveXCursor;
				case HslThumbnailViewCursor.CursorType.GuideMoveYW:
					if (null == HslThumbnailViewCursor.GuideMoveYWCursor)
					{
						cursorFileName = HslApp.Framework.GetCursorPathName("GuideMoveYW");
						if (System.IO.File.Exists(cursorFileName))
						{
							HslThumbnailViewCursor.GuideMoveYWCursor = new Cursor(cursorFileName);
						}
					}
					return HslThumbnailViewCursor.GuideMoveYWCursor;
				case HslThumbnailViewCursor.CursorType.HandFinger:
					if (null == HslThumbnailViewCursor.HandFingerCursor)
					{
						cursorFileName = HslApp.Framework.GetCursorPathName("HandFinger");
						if (System.IO.File.Exists(cursorFileName))
						{
							HslThumbnailViewCursor.HandFingerCursor = new Cursor(cursorFileName);
						}
					}
					return HslThumbnailViewCursor.HandFingerCursor;
				// Reached for None and for any integer cast to CursorType that is outside the
				// defined members.
				default:
					return null;
			}
		}
	}
}
