/*
 * Declares the callbacks a workspace host receives: refreshing one or all items, toggling
 * visibility, reading and replacing a selection held as integer pairs, animation progress, and
 * comment editing events.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    // INTERFACE for HslViewSiteMl
    public interface IHslWorkspaceSite
    {
        // on HwpViewSite
        void Update(Int32 id, [MarshalAs(UnmanagedType.U1)] bool bViewUpdate);
        void UpdateAll([MarshalAs(UnmanagedType.U1)] bool bViewUpdate);

        void UpdateChangeShapeSelection();
		void NotifyTranslateProgressChanged();
        void Show(Int32 id, [MarshalAs(UnmanagedType.U1)] bool isShow);
        /// <summary>
        /// Bool parameters and results here use U1, so each crosses the interop boundary as a
        /// single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsVisible(Int32 id);
		/// <summary>
		/// Each selection entry pairs two integers, the same KeyValuePair shape that
		/// NotifyFocusCommentWS and NotifyActiveCommentWS take.
		/// </summary>
		List<KeyValuePair<Int32, Int32>> GetSelectIndex();
		[return : MarshalAs(UnmanagedType.U1)]
		bool SetSelectIndex(List<KeyValuePair<Int32, Int32>> items);
		void AddSelectItem(List<Int32> indexs);
		void AddDirectSelectItem(Int32 index);

		// on animation
		void OnAnimationProgress(Int32 nPlayedMsec);
		void OnStartAnimationProgress(Int32 index);
		[return: MarshalAs(UnmanagedType.U1)]
        bool OnEndAnimationProgress();
	    void EditCommentItem();
        void EditExitCommentItem();
        void ReloadCommentWS();
        void NotifyFocusCommentWS(KeyValuePair<Int32, Int32> index);
        void NotifyActiveCommentWS(KeyValuePair<Int32, Int32> index);
    }
}
