/*
 * Forwards native calls to managed framework-site objects: every method adds a fixed byte offset
 * to the OfficeFrameworkSiteProxy pointer, casts that address to NativeCellF*, passes it to
 * GetFrameworkSite and calls one method on the returned object. Native strings pass through
 * ToNetString, handle and marker pointers widen to IntPtr, and managed Size and Rect results are
 * truncated into caller-supplied native structs. The offset selects the group: 36 messages, toasts
 * and progress; 32 layout direction; 28 OLE in-place and frame mode; 20 assets; 44 state, menus,
 * AI edit button, smart tags, options, cursors, profiling and recent files; 8 actions; 4 modeless
 * windows and editors.
 */
using System;
using System.Runtime.InteropServices;

using System.Windows;

using Talretec;
using AlbeNia;
using BriraTor;
using static AlbeNia.MarshalUtil;

namespace BrineVo
{
    internal unsafe partial class Module1
    {
        /// <summary>
        /// Resolves the site through offset 36 and forwards the message and title keys, type,
        /// owner, auto-close seconds and the don't-show-again key to WarningMessageUsingKey,
        /// returning its int result unchanged.
        /// </summary>
        internal unsafe static int ShowWarningMessageByKey(OfficeFrameworkSiteProxy* e, CTalretecStringW* msgKey, CTalretecStringW* titleKey, int type, HWND__* owner, int autoCloseSecond, CTalretecStringW* dontAgainKey)
        {
            int ret;
            // The cast always produces a value, so a null owner reaches the managed side as
            // IntPtr.Zero inside a nullable that has a value, not as a null nullable.
            IntPtr? ownerHandle = (IntPtr)owner;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 36)).WarningMessageUsingKey(ToNetString(msgKey), ToNetString(titleKey), type, ownerHandle, autoCloseSecond, ToNetString(dontAgainKey)));
            return ret;
        }
        /// <summary>
        /// Same shape as ShowWarningMessageByKey, but msg and title are passed as literal text to
        /// InfoMessage rather than as keys.
        /// </summary>
        internal unsafe static int ShowInfoMessage(OfficeFrameworkSiteProxy* e, CTalretecStringW* msg, CTalretecStringW* title, int type, HWND__* owner, int autoCloseSecond, CTalretecStringW* dontAgainKey)
        {
            int ret;
            IntPtr? ownerHandle = (IntPtr)owner;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 36)).InfoMessage(ToNetString(msg), ToNetString(title), type, ownerHandle, autoCloseSecond, ToNetString(dontAgainKey)));
            return ret;
        }
        /// <summary>
        /// Key-based counterpart of ShowInfoMessage; the int returned by InfoMessageUsingKey is
        /// passed through untouched.
        /// </summary>
        internal unsafe static int ShowInfoMessageByKey(OfficeFrameworkSiteProxy* e, CTalretecStringW* msgKey, CTalretecStringW* titleKey, int type, HWND__* owner, int autoCloseSecond, CTalretecStringW* dontAgainKey)
        {
            int ret;
            IntPtr? ownerHandle = (IntPtr)owner;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 36)).InfoMessageUsingKey(ToNetString(msgKey), ToNetString(titleKey), type, ownerHandle, autoCloseSecond, ToNetString(dontAgainKey)));
            return ret;
        }
        /// <summary>
        /// The U1 attribute declares hasClose as a one-byte boolean wherever this signature is
        /// marshalled; msg is converted with ToNetString before Toast is called.
        /// </summary>
        internal unsafe static void ShowToast(OfficeFrameworkSiteProxy* e, CTalretecStringW* msg, [MarshalAs(UnmanagedType.U1)] bool hasClose)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 36)).Toast(ToNetString(msg), hasClose);
        }
        /// <summary>
        /// Uses a key instead of literal text; otherwise it takes the same path as ShowToast.
        /// </summary>
        internal unsafe static void ShowToastByKey(OfficeFrameworkSiteProxy* e, CTalretecStringW* msgKey, [MarshalAs(UnmanagedType.U1)] bool hasClose)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 36)).ToastUsingKey(ToNetString(msgKey), hasClose);
        }
        /// <summary>
        /// ToSystemRect turns the native RECT into a WPF Rect before ToastUsingRect is called, so
        /// workingRect must point to a valid struct.
        /// </summary>
        internal unsafe static void ShowToastInRect(OfficeFrameworkSiteProxy* e, tagRECT* workingRect, CTalretecStringW* msg, [MarshalAs(UnmanagedType.U1)] bool hasClose)
        {
            Rect workingArea = ToSystemRect(workingRect);
            
            GetFrameworkSite((NativeCellF*)((byte*)e + 36)).ToastUsingRect(workingArea, ToNetString(msg), hasClose);
        }
        /// <summary>
        /// Takes nothing but the proxy; HideToolTip runs on the offset-36 site.
        /// </summary>
        internal unsafe static void HideToolTip2(OfficeFrameworkSiteProxy* e)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 36)).HideToolTip();
        }
        /// <summary>
        /// frameId and msg are converted separately; val is forwarded as it is, with no range check
        /// here.
        /// </summary>
        internal unsafe static void ShowProgressStatus(OfficeFrameworkSiteProxy* e, CTalretecStringW* frameId, CTalretecStringW* msg, int val)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 36)).ProgressStatus(ToNetString(frameId), ToNetString(msg), val);
        }
        /// <summary>
        /// A null progressEngineSite is mapped to IntPtr.Zero; any other pointer is passed as its
        /// address. The bool result is marshalled back as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ShowProgressDialog(OfficeFrameworkSiteProxy* e, int progressId, CTalretecStringW* msg, CTalretecStringW* title, int val, IProgressEngineSite* progressEngineSite)
        {
            bool ret;
            IntPtr progressSite;
            if (progressEngineSite == null)
            {
                progressSite = IntPtr.Zero;
            }
            else
            {
                progressSite = (IntPtr)progressEngineSite;
            }
            
            
            // ProgressDlg receives the id, both converted strings, the value and the site pointer;
            // its bool is the method's result.
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 36)).ProgressDlg(progressId, ToNetString(msg), ToNetString(title), val, progressSite));
            return ret;
        }
        /// <summary>
        /// Same null-to-zero mapping of progressEngineSite as ShowProgressDialog, but the call goes
        /// to ProgressOkDlg.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ShowProgressOkDialog(OfficeFrameworkSiteProxy* e, int progressId, CTalretecStringW* msg, CTalretecStringW* title, int val, IProgressEngineSite* progressEngineSite)
        {
            bool ret;
            IntPtr progressSite;
            if (progressEngineSite == null)
            {
                progressSite = IntPtr.Zero;
            }
            else
            {
                progressSite = (IntPtr)progressEngineSite;
            }
            
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 36)).ProgressOkDlg(progressId, ToNetString(msg), ToNetString(title), val, progressSite));
            return ret;
        }
        /// <summary>
        /// Key-based variant: msgKey and titleKey are handed to ProgressDlgUsingKey as keys, not
        /// display text; the site pointer is mapped the same way.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ShowProgressDialogByKey(OfficeFrameworkSiteProxy* e, int progressId, CTalretecStringW* msgKey, CTalretecStringW* titleKey, int val, IProgressEngineSite* progressEngineSite)
        {
            bool ret;
            IntPtr progressSite;
            if (progressEngineSite == null)
            {
                progressSite = IntPtr.Zero;
            }
            else
            {
                progressSite = (IntPtr)progressEngineSite;
            }
            
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 36)).ProgressDlgUsingKey(progressId, ToNetString(msgKey), ToNetString(titleKey), val, progressSite));
            return ret;
        }
        /// <summary>
        /// The only method here that resolves its site through offset 32.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool IsRtlLayout2(OfficeFrameworkSiteProxy* e)
        {
            bool ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 32)).IsRtlLayout());
            return ret;
        }
        /// <summary>
        /// A zero handle from GetInPlaceViewHandle becomes a null HWND__*; any other value is
        /// reinterpreted as the native window pointer.
        /// </summary>
        internal unsafe static HWND__* GetInPlaceViewHandle2(OfficeFrameworkSiteProxy* e)
        {
            HWND__* ret;
            IntPtr p = GetFrameworkSite((NativeCellF*)((byte*)e + 28)).GetInPlaceViewHandle();
            
            ret = (p == IntPtr.Zero ? default : (HWND__*)p.ToPointer());
            return ret;
        }
        /// <summary>
        /// Writes the minimum size into the caller's struct i and returns the same pointer, so i
        /// must be non-null and writable.
        /// </summary>
        internal unsafe static tagSIZE* GetInPlaceViewMinSize2(OfficeFrameworkSiteProxy* e, tagSIZE* i)
        {
            Size minSize = GetFrameworkSite((NativeCellF*)((byte*)e + 28)).GetInPlaceViewMinSize();
            
            // The int casts truncate toward zero: a Width of 120.7 becomes cx 120, and a Height of
            // 0.9 becomes cy 0.
            i->cx = (int)(minSize.Width);
            i->cy = (int)(minSize.Height);
            return i;
        }
        /// <summary>
        /// activeOK is forwarded unchanged; nothing is stored on this side.
        /// </summary>
        internal unsafe static void SetActiveOleInPlaceOk(OfficeFrameworkSiteProxy* e, [MarshalAs(UnmanagedType.U1)] bool activeOK)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 28)).ActiveOleInPlaceOK(activeOK);
        }
        /// <summary>
        /// Returns whatever InitializingOleInPlace reports for the given flag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool InitializeOleInPlace(OfficeFrameworkSiteProxy* e, [MarshalAs(UnmanagedType.U1)] bool initializing)
        {
            bool ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 28)).InitializingOleInPlace(initializing));
            return ret;
        }
        /// <summary>
        /// Read-only query on the offset-28 site.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool IsInitOleInPlaceEnabled(OfficeFrameworkSiteProxy* e)
        {
            bool ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 28)).IsEnableInitOleInPlace());
            return ret;
        }
        internal unsafe static void SetFrameOleOutPlace2(OfficeFrameworkSiteProxy* e)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 28)).SetFrameOleOutPlace();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool IsOleInPlaceServerMode2(OfficeFrameworkSiteProxy* e)
        {
            bool ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 28)).IsOleInPlaceServerMode());
            return ret;
        }
        internal unsafe static int GetOleInPlaceToolbarHeight2(OfficeFrameworkSiteProxy* e)
        {
            int ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 28)).GetOleInPlaceToolbarHeight());
            return ret;
        }
        internal unsafe static void EnableOleInPlaceDialog2(OfficeFrameworkSiteProxy* e, [MarshalAs(UnmanagedType.U1)] bool enable)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 28)).EnableOleInPlaceDialog(enable);
        }
        /// <summary>
        /// inPlace is passed straight to StartOleFrameMode; IsOleFrameMode2 and EndOleFrameMode2
        /// reach the same offset-28 field of the proxy.
        /// </summary>
        internal unsafe static void StartOleFrameMode2(OfficeFrameworkSiteProxy* e, [MarshalAs(UnmanagedType.U1)] bool inPlace)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 28)).StartOleFrameMode(inPlace);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool IsOleFrameMode2(OfficeFrameworkSiteProxy* e)
        {
            bool ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 28)).IsOleFrameMode());
            return ret;
        }
        internal unsafe static void EndOleFrameMode2(OfficeFrameworkSiteProxy* e)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 28)).EndOleFrameMode();
        }
        /// <summary>
        /// Fills the caller's RECT from the managed Rect by truncating each edge separately: Left
        /// 10.6 and Right 110.4 give left 10 and right 110, so the native width 100 can differ from
        /// the managed width 99.8 truncated to 99.
        /// </summary>
        internal unsafe static tagRECT* GetOleFrameRect2(OfficeFrameworkSiteProxy* e, tagRECT* i)
        {
            Rect frameRect = GetFrameworkSite((NativeCellF*)((byte*)e + 28)).GetOleFrameRect();
            
            i->left = (int)(frameRect.Left);
            i->top = (int)(frameRect.Top);
            i->right = (int)(frameRect.Right);
            i->bottom = (int)(frameRect.Bottom);
            return i;
        }
        /// <summary>
        /// height is forwarded to SetOleZoneHeight with no validation here.
        /// </summary>
        internal unsafe static void SetOleZoneHeight2(OfficeFrameworkSiteProxy* e, int height)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 28)).SetOleZoneHeight(height);
        }
        /// <summary>
        /// Builds the asset folder for categoryType, makes it absolute, and asks the offset-20 site
        /// to load asset info from it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool LoadAssetInfoForCategory(OfficeFrameworkSiteProxy* e, int categoryType)
        {
            bool ret;
            
            // Base folder; the category's subfolder name is appended under it with a backslash.
            string assetPath = "${UserSharedData}\\DownloadContents";
            // Categories 0 to 8 each append one subfolder; for example 4 gives
            // "${UserSharedData}\DownloadContents\Clipart". Any other value, such as 9 or -1,
            // falls to default and keeps the base folder.
            switch (categoryType)
            {
                case 0:
                    assetPath = string.Format("{0}\\{1}", assetPath, "HwpTemplate");
                    break;
                case 1:
                    assetPath = string.Format("{0}\\{1}", assetPath, "HcellTemplate");
                    break;
                case 2:
                    assetPath = string.Format("{0}\\{1}", assetPath, "HwordTemplate");
                    break;
                case 3:
                    assetPath = string.Format("{0}\\{1}", assetPath, "MelvanorTemplate");
                    break;
                case 4:
                    assetPath = string.Format("{0}\\{1}", assetPath, "Clipart");
                    break;
                case 5:
                    assetPath = string.Format("{0}\\{1}", assetPath, "DrawArt");
                    break;
                case 6:
                    assetPath = string.Format("{0}\\{1}", assetPath, "Font");
                    break;
                case 7:
                    assetPath = string.Format("{0}\\{1}", assetPath, "HwpFont");
                    break;
                case 8:
                    assetPath = string.Format("{0}\\{1}", assetPath, "Utility");
                    break;
                default:
                    break;
            }
            
            
            // assetPath : 에셋을 검색할 경로를 절대경로로 전달해야 함
            assetPath = PathUtil.PathToAbsolute(assetPath);
            
            // The bool from LoadAssetInfo is the method's result.
            ret = GetFrameworkSite((NativeCellF*)((byte*)e + 20)).LoadAssetInfo(assetPath);
            return ret;
        }
        /// <summary>
        /// Reads the item count from the same offset-20 field that LoadAssetInfoForCategory and
        /// ClearAssetInfo2 use.
        /// </summary>
        internal unsafe static int GetAssetItemCount2(OfficeFrameworkSiteProxy* e)
        {
            int ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 20)).GetAssetItemCount());
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ClearAssetInfo2(OfficeFrameworkSiteProxy* e)
        {
            bool ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 20)).ClearAssetInfo());
            return ret;
        }
        /// <summary>
        /// flag and isSend go straight to Update on the offset-44 site.
        /// </summary>
        internal unsafe static void RefreshState(OfficeFrameworkSiteProxy* e, int flag, [MarshalAs(UnmanagedType.U1)] bool isSend)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).Update(flag, isSend);
        }
        /// <summary>
        /// style is a 64-bit ulong forwarded unchanged; hMenu becomes a nullable that has a value
        /// even when the pointer is null.
        /// </summary>
        internal unsafe static void ShowPopupMenu(OfficeFrameworkSiteProxy* e, int id, int x, int y, ulong style, HMENU__* hMenu)
        {
            IntPtr? menuHandle = (IntPtr)hMenu;
            
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).PopupMenu(id, x, y, style, menuHandle);
        }
        /// <summary>
        /// rect arrives by value and is converted with BrineVo.Util.ConvertCShapRect; tag and hMenu
        /// are both wrapped as nullable handles that hold zero, rather than null, for null
        /// pointers.
        /// </summary>
        internal unsafe static void ShowPopupMenuAtRect(OfficeFrameworkSiteProxy* e, int id, tagRECT rect, ulong style, HMENU__* hMenu, IContextMenuData* tag)
        {
            IntPtr? tagHandle = (IntPtr)tag;
            
            IntPtr? menuHandle = (IntPtr)hMenu;
            
            Rect popupRect = BrineVo.Util.ConvertCShapRect(rect);
            
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).PopupMenu(id, popupRect, style, menuHandle, tagHandle);
        }
        /// <summary>
        /// placementMode is forwarded as a raw int alongside x, y, style and the menu handle.
        /// </summary>
        internal unsafe static void ShowPopupPlacementMenu(OfficeFrameworkSiteProxy* e, int id, int placementMode, int x, int y, ulong style, HMENU__* hMenu)
        {
            IntPtr? menuHandle = (IntPtr)hMenu;
            
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).PopupPlacementMenu(id, placementMode, x, y, style, menuHandle);
        }
        /// <summary>
        /// The AI edit view button methods from here on each map to a single offset-44 site call,
        /// with bool arguments and results marshalled as one byte.
        /// </summary>
        internal unsafe static void AddAiEditButton(OfficeFrameworkSiteProxy* e)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).CreateAIEditViewButton();
        }
        internal unsafe static void RemoveAiEditButton(OfficeFrameworkSiteProxy* e)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).RemoveAIEditViewButton();
        }
        internal unsafe static void MoveAiEditButton(OfficeFrameworkSiteProxy* e, int posX, int posY)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).MoveAIEditViewButtonPosition(posX, posY);
        }
        /// <summary>
        /// A single int comes back from GetAIEditViewButtonPosition, selected by isPosX on the
        /// managed side.
        /// </summary>
        internal unsafe static int GetAiEditButtonPosition(OfficeFrameworkSiteProxy* e, [MarshalAs(UnmanagedType.U1)] bool isPosX)
        {
            int ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 44)).GetAIEditViewButtonPosition(isPosX));
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool IsAiEditButtonOpen(OfficeFrameworkSiteProxy* e)
        {
            bool ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 44)).GetAIEditViewButtonIsOpen());
            return ret;
        }
        internal unsafe static void SetAiEditButtonOpen(OfficeFrameworkSiteProxy* e, [MarshalAs(UnmanagedType.U1)] bool isOpen)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).SetAIEditViewButtonIsOpen(isOpen);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool IsAiEditButtonHidden(OfficeFrameworkSiteProxy* e)
        {
            bool ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 44)).GetAIEditViewButtonIsHide());
            return ret;
        }
        internal unsafe static void SetAiEditButtonHidden(OfficeFrameworkSiteProxy* e, [MarshalAs(UnmanagedType.U1)] bool isHide)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).SetAIEditViewButtonIsHide(isHide);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool IsAiEditButtonAutoPosition(OfficeFrameworkSiteProxy* e)
        {
            bool ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 44)).GetAIEditViewButtonIsAutoPosition());
            return ret;
        }
        internal unsafe static void SetAiEditButtonAutoPosition(OfficeFrameworkSiteProxy* e, [MarshalAs(UnmanagedType.U1)] bool isAutoPosition)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).SetAIEditViewButtonIsAutoPosition(isAutoPosition);
        }
        /// <summary>
        /// Visibility comes back as a plain int from GetAIEditViewPopupVisibility.
        /// </summary>
        internal unsafe static int GetAiEditPopupVisibility(OfficeFrameworkSiteProxy* e)
        {
            int ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 44)).GetAIEditViewPopupVisibility());
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool IsAiEditButtonEnabled(OfficeFrameworkSiteProxy* e)
        {
            bool ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 44)).GetAIEditViewButtonIsEnabled());
            return ret;
        }
        internal unsafe static void SetAiEditButtonEnabled(OfficeFrameworkSiteProxy* e, [MarshalAs(UnmanagedType.U1)] bool isEnabled)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).SetAIEditViewButtonIsEnabled(isEnabled);
        }
        /// <summary>
        /// Smart tags are addressed by a string id converted with ToNetString; x and y are passed
        /// as they are.
        /// </summary>
        internal unsafe static void OpenSmartTag2(OfficeFrameworkSiteProxy* e, CTalretecStringW* id, int x, int y)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).OpenSmartTag(ToNetString(id), x, y);
        }
        internal unsafe static void HideSmartTag2(OfficeFrameworkSiteProxy* e, CTalretecStringW* id)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).HideSmartTag(ToNetString(id));
        }
        internal unsafe static void HideAllSmartTags(OfficeFrameworkSiteProxy* e)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).HideAllSmartTag();
        }
        internal unsafe static void CollapseSmartTag2(OfficeFrameworkSiteProxy* e, CTalretecStringW* id)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).CollapseSmartTag(ToNetString(id));
        }
        internal unsafe static void MoveSmartTag2(OfficeFrameworkSiteProxy* e, CTalretecStringW* id, int x, int y)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).MoveSmartTag(ToNetString(id), x, y);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool IsSmartTagOpen(OfficeFrameworkSiteProxy* e, CTalretecStringW* id)
        {
            bool ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 44)).IsOpenSmartTag(ToNetString(id)));
            return ret;
        }
        /// <summary>
        /// The int visibility from the site is returned unchanged; SetSmartTagVisibility2 takes the
        /// same int form.
        /// </summary>
        internal unsafe static int GetSmartTagVisibility2(OfficeFrameworkSiteProxy* e, CTalretecStringW* id)
        {
            int ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 44)).GetSmartTagVisibility(ToNetString(id)));
            return ret;
        }
        internal unsafe static void SetSmartTagVisibility2(OfficeFrameworkSiteProxy* e, CTalretecStringW* id, int nVisibility)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).SetSmartTagVisibility(ToNetString(id), nVisibility);
        }
        internal unsafe static void SetSmartTagAutoPosition(OfficeFrameworkSiteProxy* e, CTalretecStringW* id, [MarshalAs(UnmanagedType.U1)] bool isAutoPosition)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).SetSmartTagIsAutoPosition(ToNetString(id), isAutoPosition);
        }
        /// <summary>
        /// Options are keyed by string: GetOption2 and SetOption2 use int values, while
        /// SetOptionString2 stores a string under the key.
        /// </summary>
        internal unsafe static int GetOption2(OfficeFrameworkSiteProxy* e, CTalretecStringW* key)
        {
            int ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 44)).GetOption(ToNetString(key)));
            return ret;
        }
        internal unsafe static void SetOption2(OfficeFrameworkSiteProxy* e, CTalretecStringW* key, int value)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).SetOption(ToNetString(key), value);
        }
        internal unsafe static void SetOptionString2(OfficeFrameworkSiteProxy* e, CTalretecStringW* key, CTalretecStringW* value)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).SetOptionString(ToNetString(key), ToNetString(value));
        }
        /// <summary>
        /// Four-part form: group, element, attribute and value, each converted with ToNetString.
        /// </summary>
        internal unsafe static void SetRecentString2(OfficeFrameworkSiteProxy* e, CTalretecStringW* groupName, CTalretecStringW* elementName, CTalretecStringW* attrName, CTalretecStringW* value)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).SetRecentString(ToNetString(groupName), ToNetString(elementName), ToNetString(attrName), ToNetString(value));
        }
        /// <summary>
        /// Calls the five-argument SetRecentString, adding appName in front of the four parts used
        /// by SetRecentString2.
        /// </summary>
        internal unsafe static void SetRecentStringForApp(OfficeFrameworkSiteProxy* e, CTalretecStringW* appName, CTalretecStringW* groupName, CTalretecStringW* elementName, CTalretecStringW* attrName, CTalretecStringW* value)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).SetRecentString(ToNetString(appName), ToNetString(groupName), ToNetString(elementName), ToNetString(attrName), ToNetString(value));
        }
        /// <summary>
        /// Same zero-to-null handle conversion as GetInPlaceViewHandle2, but through offset 44.
        /// </summary>
        internal unsafe static HWND__* GetCurrentFrameHandle2(OfficeFrameworkSiteProxy* e)
        {
            HWND__* ret;
            IntPtr p = GetFrameworkSite((NativeCellF*)((byte*)e + 44)).GetCurrentFrameHandle();
            
            ret = (p == IntPtr.Zero ? default : (HWND__*)p.ToPointer());
            return ret;
        }
        internal unsafe static int GetDefaultUnit2(OfficeFrameworkSiteProxy* e)
        {
            int ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 44)).GetDefaultUnit());
            return ret;
        }
        /// <summary>
        /// Returns the bool SetDefaultUnit reports for the given unit.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool SetDefaultUnit2(OfficeFrameworkSiteProxy* e, int unit)
        {
            bool ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 44)).SetDefaultUnit(unit));
            return ret;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool IsWindowEnabled2(OfficeFrameworkSiteProxy* e)
        {
            bool ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 44)).IsWindowEnabled());
            return ret;
        }
        /// <summary>
        /// Calls the site's GC method.
        /// </summary>
        internal unsafe static void CollectGarbage(OfficeFrameworkSiteProxy* e)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).GC();
        }
        /// <summary>
        /// frameId is converted to a managed string; RestoreCursor2 takes the same kind of id.
        /// </summary>
        internal unsafe static void ShowWaitCursor(OfficeFrameworkSiteProxy* e, CTalretecStringW* frameId)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).WaitCursor(ToNetString(frameId));
        }
        internal unsafe static void RestoreCursor2(OfficeFrameworkSiteProxy* e, CTalretecStringW* frameId)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).RestoreCursor(ToNetString(frameId));
        }
        /// <summary>
        /// The three profiler methods forward a message string to CurrentProfiler, BeginProfiler or
        /// EndProfiler.
        /// </summary>
        internal unsafe static void LogCurrentProfiler(OfficeFrameworkSiteProxy* e, CTalretecStringW* msg)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).CurrentProfiler(ToNetString(msg));
        }
        internal unsafe static void BeginProfiler2(OfficeFrameworkSiteProxy* e, CTalretecStringW* msg)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).BeginProfiler(ToNetString(msg));
        }
        internal unsafe static void EndProfiler2(OfficeFrameworkSiteProxy* e, CTalretecStringW* msg)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).EndProfiler(ToNetString(msg));
        }
        /// <summary>
        /// Actions use offset 8; marker becomes a nullable IntPtr that holds zero for a null
        /// marker.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool RunAction(OfficeFrameworkSiteProxy* e, int actionId, ITalretecMarker* marker)
        {
            bool ret;
            IntPtr? markerHandle = (IntPtr)marker;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 8)).Run(actionId, markerHandle));
            return ret;
        }
        /// <summary>
        /// engineSet itself is dereferenced, so it must be non-null; only its m_pImpl may be null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool GetActionDefault(OfficeFrameworkSiteProxy* e, int actionId, CTalretecParameterSet* engineSet, ITalretecMarker* marker)
        {
            bool ret;
            TalretecParameterSet parameterSet = null;
            // A managed wrapper is built only when m_pImpl is set; otherwise null goes to
            // GetDefault.
            if (engineSet->m_pImpl != null)
            {
                parameterSet = new TalretecParameterSet(engineSet);
            }
            
            
            IntPtr? markerHandle = (IntPtr)marker;
            
            // Passed by ref, so GetDefault may replace or create the wrapper; the variable is read
            // again afterwards.
            ret = GetFrameworkSite((NativeCellF*)((byte*)e + 8)).GetDefault(actionId, ref parameterSet, markerHandle);
            // On true, the wrapper's native set is copied into engineSet through CopyParameterSet;
            // on false, engineSet is left as it was.
            if (ret)
            {
                if (!(parameterSet == null))
                {
                    CTalretecParameterSet* nativeSet = parameterSet.GetNative();
                    CopyParameterSet(engineSet, nativeSet);
                }
            }
            // Disposes whatever wrapper the variable holds after the call; the copy-back comes
            // first because nativeSet is taken from this wrapper.
            if (!(parameterSet == null))
            {
                parameterSet.Dispose();
            }
            
            
            return ret;
        }
        /// <summary>
        /// Same flow as GetActionDefault, but Modify returns an int and the wrapper goes by ref as
        /// well.
        /// </summary>
        internal unsafe static int ModifyAction(OfficeFrameworkSiteProxy* e, int actionId, CTalretecParameterSet* engineSet, ITalretecMarker* marker)
        {
            int ret;
            TalretecParameterSet parameterSet = null;
            if (engineSet->m_pImpl != null)
            {
                parameterSet = new TalretecParameterSet(engineSet);
            }
            
            
            IntPtr? markerHandle = (IntPtr)marker;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 8)).Modify(actionId, ref parameterSet, markerHandle));
            // Any nonzero result counts as success for the copy-back: 1 or -1 copies into
            // engineSet, 0 does not; the int is returned unchanged.
            if (ret != 0)
            {
                if (!(parameterSet == null))
                {
                    CTalretecParameterSet* nativeSet = parameterSet.GetNative();
                    CopyParameterSet(engineSet, nativeSet);
                }
            }
            if (!(parameterSet == null))
            {
                parameterSet.Dispose();
            }
            
            
            return ret;
        }
        /// <summary>
        /// Execute takes the wrapper by value, so nothing is copied back into engineSet; the
        /// wrapper is disposed after the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ExecuteAction(OfficeFrameworkSiteProxy* e, int actionId, CTalretecParameterSet* engineSet, ITalretecMarker* marker)
        {
            bool ret;
            TalretecParameterSet parameterSet = null;
            if (engineSet->m_pImpl != null)
            {
                parameterSet = new TalretecParameterSet(engineSet);
            }
            
            
            IntPtr? markerHandle = (IntPtr)marker;
            
            ret = GetFrameworkSite((NativeCellF*)((byte*)e + 8)).Execute(actionId, parameterSet, markerHandle);
            if (!(parameterSet == null))
            {
                parameterSet.Dispose();
            }
            
            
            return ret;
        }
        /// <summary>
        /// Modeless windows use offset 4; as with actions, engineSet must be non-null and a wrapper
        /// is built only when m_pImpl is set.
        /// </summary>
        internal unsafe static void ShowModelessWindow(OfficeFrameworkSiteProxy* e, CTalretecStringW* key, CTalretecParameterSet* engineSet, ITalretecMarker* marker)
        {
            TalretecParameterSet parameterSet = null;
            if (engineSet->m_pImpl != null)
            {
                parameterSet = new TalretecParameterSet(engineSet);
            }
            
            
            IntPtr? markerHandle = (IntPtr)marker;
            
            // The wrapper is handed to ShowModeless and is not disposed in this method.
            GetFrameworkSite((NativeCellF*)((byte*)e + 4)).ShowModeless(ToNetString(key), parameterSet, markerHandle);
        }
        internal unsafe static void HideModelessWindow(OfficeFrameworkSiteProxy* e, CTalretecStringW* key)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 4)).HideModeless(ToNetString(key));
        }
        internal unsafe static void HideAllModelessWindows(OfficeFrameworkSiteProxy* e)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 4)).HideModelessAll();
        }
        /// <summary>
        /// Wraps eqEngineSet in a CEqDataSet, runs the equation editor with hParent as the parent
        /// handle, then disposes the wrapper if it implements IDisposable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool RunEqEditor2(OfficeFrameworkSiteProxy* e, void* eqEngineSet, HWND__* hParent)
        {
            bool ret;
            
            var eqDataSet = new CEqDataSet(eqEngineSet);
            
            IntPtr parentHandle = (IntPtr)hParent;
            ret = GetFrameworkSite((NativeCellF*)((byte*)e + 4)).RunEqEditor(eqDataSet, parentHandle);
            
            if (eqDataSet != null)
            {
                // The as-cast checks at run time whether the data set implements IDisposable, so
                // Dispose runs only in that case.
                IDisposable disposable = eqDataSet as IDisposable;
                if (!(disposable == null))
                {
                    disposable.Dispose();
                }
            }
            return ret;
        }
        /// <summary>
        /// Same shape as RunEqEditor2, using CMathDataSet and RunMathEditor.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool RunMathEditor2(OfficeFrameworkSiteProxy* e, void* engineSet, HWND__* hParent)
        {
            bool ret;
            
            var mathDataSet = new CMathDataSet(engineSet);
            
            IntPtr parentHandle = (IntPtr)hParent;
            ret = GetFrameworkSite((NativeCellF*)((byte*)e + 4)).RunMathEditor(mathDataSet, parentHandle);
            
            if (mathDataSet != null)
            {
                IDisposable disposable = mathDataSet as IDisposable;
                if (!(disposable == null))
                {
                    disposable.Dispose();
                }
            }
            return ret;
        }
        /// <summary>
        /// Recent-file methods go back to the offset-44 site; pathName is converted with
        /// ToNetString.
        /// </summary>
        internal unsafe static void AddRecentFile2(OfficeFrameworkSiteProxy* e, CTalretecStringW* pathName)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).AddRecentFile(ToNetString(pathName));
        }
        /// <summary>
        /// lastWorkingTime and lastModifiedTime arrive as native strings and are forwarded as text;
        /// they are not parsed here.
        /// </summary>
        internal unsafe static void AddLastFile2(OfficeFrameworkSiteProxy* e, CTalretecStringW* pathName, int lastPageIndex, CTalretecStringW* lastWorkingTime, CTalretecStringW* lastModifiedTime)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).AddLastFile(ToNetString(pathName), lastPageIndex, ToNetString(lastWorkingTime), ToNetString(lastModifiedTime));
        }
        /// <summary>
        /// index is passed to DelRecentFileList without a range check against GetRecentCount2.
        /// </summary>
        internal unsafe static void RemoveRecentFile(OfficeFrameworkSiteProxy* e, int index)
        {
            GetFrameworkSite((NativeCellF*)((byte*)e + 44)).DelRecentFileList(index);
        }
        /// <summary>
        /// Returns the count reported by GetRecentCount on the offset-44 site.
        /// </summary>
        internal unsafe static int GetRecentCount2(OfficeFrameworkSiteProxy* e)
        {
            int ret;
            
            ret = (GetFrameworkSite((NativeCellF*)((byte*)e + 44)).GetRecentCount());
            return ret;
        }
    }
}
