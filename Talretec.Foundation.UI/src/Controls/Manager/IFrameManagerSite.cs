/*
 * Declares what the control engine can ask of the frame manager. Most members are read-write
 * settings for fonts, layout direction, tips, recent-file and recent-font lists, and font name
 * combos. Get-only members expose the current frame, the open frames by id, the shortcut maps by
 * mode and the add-in manager. The methods arrange, activate, enable or disable frames and native
 * views, and switch skin, culture or UX XML. Nothing here orders the calls, so any such rule comes
 * from the implementation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Talretec.Controls.Views;
using Talretec.Foundation.UI.Addin;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// What the control engine asks of the frame manager (through FrameSite).
    /// </summary>
    public interface IFrameManagerSite
    {
        FontFamily CurrentFontFamily { get; set; }

        FrameWindow CurrentFrame { get; }

        bool IsRtlLayout { get; set; }

        bool IsBallonTip { get; set; }

        bool IsShowToastTip { get; set; }

        bool IsShowRecentFileList { get; set; }

        bool UseOtherAppRecentFileList { get; set; }

        bool UseTempFileRecentFileList { get; set; }

        bool IsFontNamePreview { get; set; }

        bool IsCategoryFontNameCombo { get; set; }

        bool HasRecentFontName { get; set; }

        int MaxRecentFileCount { get; set; }

        int MaxRecentFontCount { get; set; }

        bool IsNotifyUnLicenseFont { get; set; }

        IDictionary<ShortCutMode, ShortCutMap> ShortCutMaps { get; }

        IDictionary<string, FrameWindow> Frames { get; }

        AddinManager AddinManager { get; }

        event EventHandler AllFrameClosed;

        void WindowAlignTile(int type);

        void WindowAlignCascade();

        void WindowMinimizeAll();

        void ChangeSkin(string skinName);

        void ChangeCulture(string cultureName);

        void ChangeUxXml(string uxXmlName, bool restoreWorkspace = false);

        void Update(int flag, FrameWindow.UpdatePriority updatePriority = FrameWindow.UpdatePriority.Loaded);

        void UpdateWorkspace(string id);

        /// <summary>
        /// Frames and GetFrames both give the frames keyed by string. The interface does not say
        /// whether GetFrames returns that same dictionary or a copy, so callers should not count on
        /// changes to it showing up in Frames.
        /// </summary>
        Dictionary<string, FrameWindow> GetFrames();

        string GetFirstShortCutString(string commandName);

        bool Activate(string frameId);

        List<FrameWindow> GetSortedFrames();

        bool ActivateEnabledWindow(FrameWindow frameWindow);

        IntPtr FindSystemDialogHandle();

        IntPtr GetSystemDialogHandle(FrameWindow frameWindow);

        void EnableNativeViews(bool enable);

        void AllowDrop(bool allowDrop);

        void DisableAllFrames();

        void EnableAllFrames();
    }
}
