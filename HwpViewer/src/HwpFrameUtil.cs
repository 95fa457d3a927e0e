/*
 * Helpers for the viewer frame that decode document and DRM flag words into yes/no tests, and
 * combine those tests with a license check to decide whether the active document is read-only.
 * They also fetch the file-dialog filter list and MIME types from the engine through a command
 * action, and map WPF scroll events to engine scroll codes. The remaining helpers split packed
 * Win32 message words, do point-in-rectangle tests, search a tree depth-first and extract a
 * page-style number run from status text. All members are static and only the scroll map keeps
 * state between calls.
 */
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using BriraTor;
using HwpAppModule;
using HwpEngineWrapper;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls.Primitives;

namespace Hwp
{
    public static class HwpFrameUtil
    {
        /// <summary>
        /// Bits 0x0e form one field: 0 means normal, 2 read-only and 4 protected.
        /// HWPDOC_IS_DISTRIBUTE tests bit 0x08 alone, so a field value of 0x08 or above counts as
        /// distribute and matches none of the other three.
        /// </summary>
        public static bool HWPDOC_IS_NORMAL(uint flags) { return ((flags & 0x0e) == 0x00); }
        public static bool HWPDOC_IS_READONLY(uint flags) { return ((flags & 0x0e) == 0x02); }
        public static bool HWPDOC_IS_DISTRIBUTE(uint flags) { return ((flags & 0x08) == 0x08); }
        public static bool HWPDOC_IS_DRM(uint flags) { return ((flags & 0x10) == 0x10); }     // DRM == 10 이지만 certDRM 값이 혼용되서 쓰이고 있음 (certDLL 02.04.09)
        public static bool HWPDOC_IS_CERT_DRM(uint flags) { return ((flags & 0x2000) == 0x2000); }

        public static bool HWPDOC_IS_PROTECTED(uint flags) { return ((flags & 0x0e) == 0x04); }
        /// <summary>
        /// Bits 0x0f00 form a field for the field-protect colour: 0x000, 0x100 and 0x200 are the
        /// three values tested here.
        /// </summary>
        public static bool HWPDOC_IS_FIELD_PROTECT_RED(uint flags) { return ((flags & 0xf00) == 0x000); } // 빨간색    
        public static bool HWPDOC_IS_FIELD_PROTECT_WHITE(uint flags) { return ((flags & 0xf00) == 0x100); } // 흰    
        public static bool HWPDOC_IS_FIELD_PROTECT_NONE(uint flags) { return ((flags & 0xf00) == 0x200); } // 넒음

        /// <summary>
        /// Bits 0xf000 form a field that must equal exactly 1 for a full save. Because 0x2000 and
        /// 0x4000 sit inside this mask, a set CERT_DRM or CCL bit makes this test false, and the
        /// reset below clears both of them as well.
        /// </summary>
        public static bool HWPDOC_IS_NEED_FULLSAVE(uint flags) { return ((flags & 0xf000) == 0x1000); }
        public static uint HWPDOC_RESET_FULLSAVEFLAG(uint flags) { return flags & ~0xf000u; }

        public static bool HWPDOC_MODE_VERSIONSAVE(uint flags) { return ((flags & 0x20) == 0x20); }
        public static bool HWPDOC_MODE_VERSIONDIFF(uint flags) { return ((flags & 0x40) == 0x40); }

        public static bool HWPDOC_IS_CCL(uint flags) { return ((flags & 0x4000) == 0x4000); } // CCL 저작물 (공유자원)

        /// <summary>
        /// Set on a document opened for the AI assistant: its private information stays masked.
        /// </summary>
        public const uint HDOC_FLAG_PrivateInfoSecure = 0x10000;

        /// <summary>
        /// These two test the DRM authority word from GetDRMAuthority, not the document flags: 0x01
        /// grants viewing and 0x02 grants editing.
        /// </summary>
        public static bool HWPDOC_IS_VIEW_AUTHORITY(uint flags) { return ((flags & 0x01) == 0x01); }
        public static bool HWPDOC_IS_EDIT_AUTHORITY(uint flags) { return ((flags & 0x02) == 0x02); }

        /// <summary>
        /// Returns true when any one of these holds: the document is distributed and its view-card
        /// flag (GetDMFlag) is off, it is flagged read-only, it lacks edit authority, or the
        /// license has expired. A null document always gives false, and in that case the license is
        /// not checked.
        /// </summary>
        public static bool IsReadOnly(HwpAppDocProxy activeDocument)
        {
            if (activeDocument is not null)
            {
                uint docFlags = activeDocument.GetDocFlags();
                uint authority = activeDocument.GetDRMAuthority();
                bool viewCardState = activeDocument.GetDMFlag();
                bool isDist = HWPDOC_IS_DISTRIBUTE(docFlags);
                bool isReadOnly = HWPDOC_IS_READONLY(docFlags);
                bool isEditAuthority = HWPDOC_IS_EDIT_AUTHORITY(authority);
                if ((!viewCardState && isDist) || isReadOnly || !isEditAuthority || IsLicenseExpired())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Asks the engine site for the expired-license frame property; the value stays false if
        /// the engine does not overwrite it.
        /// </summary>
        public static bool IsLicenseExpired()
        {
            var val = false;
            HwpEngineSiteCli.GetInstance().GetProperty((int)_HWPFRAMEPROPERTY.HWPFRM_PROP_EXPIREDLICENSE, ref val);
            return val;
        }

        /// <summary>
        /// Appends the engine's filter-extension text to filter, which is passed by ref so any
        /// prefix from the caller is kept. Returns true only when the action executes. For export
        /// (import false), it also fills formatList with the engine's MIME types, but only when the
        /// list is empty.
        /// </summary>
        public static bool GetFilters(ref string filter, bool import, string hideFilter, ArrayList formatList)
        {
            var result = false;
            var actionManager = HwpActionManager.GetInstance();
            var action = new HwpAction(actionManager);
            var actionContext = new HwpActionContext((int)_HWPCOMMANDPROPERTY.HWP_GETFILTEREXTLIST);
            actionManager.CreateAction(action, actionContext);
            if (action is null)
            {
                if (actionContext is not null)
                    actionContext.Dispose();
                return false;
            }
            var hpset = new TalretecParameterSet((int)_PIT.PIT_FILTEREXTLIST);
            // The import flag goes to the engine as 1 or 0 under the client additional-filter
            // slot, so the engine returns either import or export extensions.
            hpset.SetUInt((int)_PI.PI_doNeed, (int)AdditionalFilter.AF_CLIENT, import ? 1 : 0);
            if (hideFilter is not null)
                hpset.SetString((int)_PI.PI_HIDEFILTER, hideFilter);
            if (action.Execute(actionContext, hpset))
            {
                filter += hpset.GetString((int)_PI.PI_filterExt);
                // When the combined text ends in "||", every "||" in it is collapsed to "|". For
                // example, "A|*.a||" becomes "A|*.a|".
                if (filter.LastIndexOf("||") == filter.Length - 2)
                {
                    filter = filter.Replace("||", "|");
                }
                result = true;
            }
            uint anyImageRemoved = 0;
            var instance = HwpEngineSiteCli.GetInstance();
            // When the engine reports that an image format was removed, the cached formatList is
            // cleared and the flag is reset to 0. The next export call then rebuilds the list from
            // the engine.
            instance.GetProperty((int)_HWPAPPLICATIONPROPERTY.HWPAPP_PROP_ANYIMAGEREMOVED, ref anyImageRemoved);
            if (anyImageRemoved == 1)
            {
                formatList.Clear();
                instance.SetProperty((int)_HWPAPPLICATIONPROPERTY.HWPAPP_PROP_ANYIMAGEREMOVED, 0);
            }
            // This runs even when Execute failed; the set is still queried and only fills the list
            // if the MIME item exists.
            if (!import && formatList.Count == 0 && hpset.ItemExist((int)_PI.PI_filterMimeTypeList))
            {
                TalretecParameterArray hparray = hpset.GetItemArray((int)_PI.PI_filterMimeTypeList);
                int size = hparray.GetCount();
                for (int i = 0; i < size; ++i)
                {
                    formatList.Insert(i, hparray.GetString(i));
                }
            }
            if (actionContext is not null)
                actionContext.Dispose();
            action.Dispose();
            if (hpset is not null)
                hpset.Dispose();
            return result;
        }

        static Dictionary<ScrollEventType, int> commandMap;
        /// <summary>
        /// Builds the map on the first call only. TryGetValue writes 0 to result on a miss, so the
        /// explicit SBUTTON_NONE return keeps unmapped event types from yielding 0.
        /// </summary>
        public static int ConvertScrollCommandType(ScrollEventType eventType)
        {
            int result = (int)_SBUTTON.SBUTTON_NONE;

            if (commandMap == null)
            {
                commandMap = new Dictionary<ScrollEventType, int>();
                commandMap.Add(ScrollEventType.EndScroll, (int)_SBUTTON.SBUTTON_ENDSCROLL);
                commandMap.Add(ScrollEventType.First, (int)_SBUTTON.SBUTTON_FIRST);
                commandMap.Add(ScrollEventType.Last, (int)_SBUTTON.SBUTTON_LAST);
                commandMap.Add(ScrollEventType.LargeDecrement, (int)_SBUTTON.SBUTTON_LPREV);
                commandMap.Add(ScrollEventType.LargeIncrement, (int)_SBUTTON.SBUTTON_LNEXT);
                commandMap.Add(ScrollEventType.SmallDecrement, (int)_SBUTTON.SBUTTON_PREV);
                commandMap.Add(ScrollEventType.SmallIncrement, (int)_SBUTTON.SBUTTON_NEXT);
                commandMap.Add(ScrollEventType.ThumbPosition, (int)_SBUTTON.SBUTTON_THUMBPOSITION);
                commandMap.Add(ScrollEventType.ThumbTrack, (int)_SBUTTON.SBUTTON_THUMBTRACK);
            }

            if (!commandMap.TryGetValue(eventType, out result))
            {
                return (int)_SBUTTON.SBUTTON_NONE;
            }
            return result;
        }

        /// <summary>
        /// Casting to short makes the 16-bit half signed, so GET_X_LPARAM and GET_Y_LPARAM give
        /// negative coordinates. For example, a low word of 0xFFFF becomes -1.
        /// </summary>
        public static short LOWORD(IntPtr number)
        {
            return (short)(number.ToInt64() & 0x0000ffff);
        }

        public static short HIWORD(IntPtr number)
        {
            return (short)(number.ToInt64() >> 16 & 0x0000ffff);
        }

        public static int GET_X_LPARAM(IntPtr lParam)
        {
            return LOWORD(lParam);
        }

        public static int GET_Y_LPARAM(IntPtr lParam)
        {
            return HIWORD(lParam);
        }

        /// <summary>
        /// Left and top edges are inside, right and bottom are outside. With rect (0,0,10,10),
        /// point (0,0) is inside and (10,5) is not.
        /// </summary>
        public static bool PtInRect(RECT rect, POINT pt)
        {
            if (rect.left <= pt.x && rect.top <= pt.y && rect.right > pt.x && rect.bottom > pt.y)
                return true;
            return false;
        }

        /// <summary>
        /// Tests the point against the rectangle returned for the frame's window handle, so pt must
        /// be in the same coordinate space as that rectangle.
        /// </summary>
        public static bool PtInFrame(HwpFrame frame, POINT pt)
        {
            var framHwnd = frame.GetWindowHandle();
            RECT frameRect = new RECT();
            NativeMethods.GetWindowRect(framHwnd, out frameRect);
            return PtInRect(frameRect, pt);
        }

        /// <summary>
        /// Depth-first pre-order search: a node's own Tag is tested before its children, and the
        /// first match wins. A null item or a node without children ends that branch with null.
        /// </summary>
        public static Talretec.Controls.Widgets.TreeViewItem? FindTreeItem(Talretec.Controls.Widgets.TreeViewItem item, Func<object, bool> Equal)
        {
            if (item == null)
                return null;
            if (Equal(item.Tag))
                return item;
            var children = item.Children;
            if (children == null)
                return null;
            Talretec.Controls.Widgets.TreeViewItem? found = null;
            for (int i = 0; i < children.Count; i++)
            {
                if ((found = FindTreeItem(children[i], Equal)) != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Skips leading characters until the first digit or '/', then collects digits and slashes
        /// until the next other character, and wraps the result in brackets. For example, "Page
        /// 3/12 sec" gives "[3/12]", and text with no digits gives "[]".
        /// </summary>
        public static string ParseStatusBarInfo(string info)
        {
            string convertStr = string.Empty;
            int fakeInt;

            foreach (char c in info)
            {
                if (int.TryParse(c.ToString(), out fakeInt))
                {
                    convertStr += c.ToString();
                }
                else if (c.Equals('/'))
                {
                    convertStr += c.ToString();
                }
                else
                {
                    if (convertStr.Length > 0)
                        break;
                    else
                        continue;
                }
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("[{0}]", convertStr);
            return sb.ToString();
        }
    }
}
