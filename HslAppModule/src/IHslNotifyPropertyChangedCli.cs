/*
 * Declares the change notices a native document sends to a view: general and per-page property
 * changes, add, insert and remove notices for slide pages, masters and layouts, swap notices for
 * pages and masters, and section notices. Of the section notices, only the property notice names a
 * section. Layout notices also carry their master's id.
 */
using System;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// The page, master, layout and section changes the native document reports to a view.
    /// </summary>
    public interface IHslNotifyPropertyChangedCli
    {
        void NotifyChangeProperty(int type);
        void NotifyChangePageProperty(string id, int type, [MarshalAs(UnmanagedType.U1)] bool isDirect);
        void AddSlidePage(string id);
        void InsertSlidePage(string id, int index);
        void SwapSlidePage(string id, int index);
        void RemoveSlidePage(string id);
        void AddSlideMaster(string id);
        void InsertSlideMaster(string id, int index);
        void SwapSlideMaster(string id, int index);
        void RemoveSlideMaster(string id);
        void AddSlideLayout(string id, string masterId);
        void InsertSlideLayout(string id, int index, string masterId);
        void RemoveSlideLayout(string id, string masterId);
        void SetSlideSections();
        void AddSlideSection();
        void InsertSlideSection();
        void RemoveSlideSection();
        void NotifySectionProperty(string id);
    }
}
