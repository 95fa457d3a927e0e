using BriraTor;

namespace Hword.Dlg
{
    /// <summary>
    /// Ids the find-and-replace dialog uses in its parameter sets: the format sets it keeps in its
    /// own set (at the keys of FindDlg_Hword.ItemId), the item types it stores values with, the
    /// ids of the engine sets that the format dialogs edit, and the items it reads from them.
    /// </summary>
    internal enum Item
    {
        /// <summary>Item of the document-protection set: 1 when the document is protected.</summary>
        ID_DOCUMENT_PROTECTION_OPEN = 1,

        ID_FIND_FONTSET = FindDlg_Hword.ItemId.ID_FindFontSet,
        ID_FIND_PARASET = FindDlg_Hword.ItemId.ID_FindParagraphSet,
        ID_FIND_TABSET = FindDlg_Hword.ItemId.ID_FindTabSet,
        ID_FIND_HIGHLIGHT = FindDlg_Hword.ItemId.ID_FindHighlightFormat,
        ID_REPLACE_FONTSET = FindDlg_Hword.ItemId.ID_ReplaceFontSet,
        ID_REPLACE_PARASET = FindDlg_Hword.ItemId.ID_ReplaceParagraphSet,
        ID_REPLACE_TABSET = FindDlg_Hword.ItemId.ID_ReplaceTabSet,
        ID_REPLACE_HIGHLIGHT = FindDlg_Hword.ItemId.ID_ReplaceHighlightFormat,

        /// <summary>A flag is stored as a 4-byte int.</summary>
        ID_TYPE_BOOLEAN = Def.PIT_I4,
        /// <summary>The find option bits, stored unsigned.</summary>
        ID_DOC_OBJSET_COMMON_FINDOPTION = Def.PIT_UI4,
        /// <summary>The find/replace mode switch, stored unsigned.</summary>
        ID_DOC_OBJSET_COMMON_FINDSWITCH = Def.PIT_UI4,
        /// <summary>The search range (the Tag of the range combo's row), stored signed.</summary>
        ID_DOC_OBJSET_COMMON_FINDTARGET = Def.PIT_I4,
        /// <summary>The flag telling the paragraph dialog it was opened from find-and-replace.</summary>
        ID_DOC_OBJSET_FNR_PARADLG_SHOWTABTAB = Def.PIT_I4,

        /// <summary>Ids of the engine's character, paragraph and tab-definition sets.</summary>
        ID_DOC_OBJSET_CHARFORMAT = 0x0101,
        ID_DOC_OBJSET_PARAFORMAT = 0x0102,
        ID_DOC_OBJSET_TABDEF = 0x0103,

        /// <summary>Item of the paragraph set that marks a set opened from find-and-replace.</summary>
        ID_DOC_OBJSET_FNR = 0x0F01,
        /// <summary>Item of the tab-definition set that asks the dialog to start from defaults.</summary>
        ID_TABDEF_INITTYPE = 0x0F02,
    }
}
