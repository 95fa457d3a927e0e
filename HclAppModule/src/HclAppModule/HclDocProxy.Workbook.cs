/*
 * Exposes the workbook side of the document proxy as thin calls into the native frame. Each member
 * first fetches the frame with GetNative. When there is none it returns a fixed fallback (false,
 * 0, -1, an empty string, an empty list, or a value such as true, 1 or 600) or does nothing.
 * Otherwise it forwards its arguments and returns what the frame returns. Strings go out as pinned
 * UTF-16 pointers and come back through Marshal.PtrToStringUni. The frame is fetched again on
 * every call and nothing native is cached, so a proxy that has lost its frame answers with the
 * fallbacks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BriraTor;

namespace HclAppModule
{
    /// <summary>
    /// The workbook's members: sheets, selection, cell editing, names, macro recording; each asks
    /// the native frame, and answers a neutral value when there is none.
    /// </summary>
    public partial class HclDocProxy
    {
        /// <summary>The four ends of the selected range: first row, first column, last row, last column.</summary>
        public unsafe void GetSelectionTextPos(List<int> positions)
        {
            // The list is cleared before the frame check, so a call without a frame leaves it
            // empty rather than holding an earlier selection.
            positions.Clear();
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            // The four-slot stack buffer matches the four ends. The frame gets the buffer and the
            // capacity 4 and returns a count, and the loop copies exactly that many entries: a
            // count of 2 adds only buffer[0] and buffer[1].
            int* buffer = stackalloc int[4];
            int count = n->GetSelectionTextPos(buffer, 4);
            for (int i = 0; i < count; i++)
                positions.Add(buffer[i]);
        }

        /// <summary>The kinds of the selected objects.</summary>
        public unsafe void GetSelectedObjectList(List<int> objects)
        {
            objects.Clear();
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            // The frame receives a 64-slot stack buffer and 64 as its capacity. The returned count
            // alone decides how many kinds reach the list.
            int* buffer = stackalloc int[64];
            int count = n->GetSelectedObjectList(buffer, 64);
            for (int i = 0; i < count; i++)
                objects.Add(buffer[i]);
        }

        /// <summary>The defined names of the workbook.</summary>
        public unsafe List<string> GetCellNames()
        {
            // A new list is built on every call, and it comes back empty when there is no frame.
            var names = new List<string>();
            CHclFrame* n = GetNative();
            if (n == null)
                return names;
            int count = n->GetCellNameCount();
            for (int i = 0; i < count; i++)
            {
                // Names whose native pointer is null are skipped, so the list can be shorter than
                // the count: with 3 names and a null second one, two strings come back.
                ushort* name = n->GetCellName(i);
                if (name != null)
                    names.Add(Marshal.PtrToStringUni((IntPtr)name));
            }
            return names;
        }

        /// <summary>Fills the set with the recently used functions and returns it.</summary>
        public unsafe TalretecParameterSet LoadRecentFuncList(TalretecParameterSet set)
        {
            // The same set object is returned, filled in place. A null set comes back as null
            // without the frame being called.
            CHclFrame* n = GetNative();
            if (n != null && set != null)
                n->LoadRecentFuncList(set.GetNative());
            return set;
        }

        /// <summary>Applies the format set to the selected object, or (apply false) reads its format into the set.</summary>
        public unsafe void OnFormatObject(TalretecParameterSet set, bool apply)
        {
            // Nothing happens when either the frame or the set is missing, so a read with apply
            // false then leaves the set's earlier contents as they were.
            CHclFrame* n = GetNative();
            if (n != null && set != null)
                n->OnFormatObject(set.GetNative(), apply);
        }

        public unsafe CHclPivotLayoutMgrProxy GetPivotLayoutManager()
        {
            CHclFrame* n = GetNative();
            // The result is null when there is no frame or the frame has no manager; otherwise a
            // new wrapper around the native manager is made on every call.
            CHclPivotLayoutMgr* manager = n != null ? n->GetPivotLayoutManager() : null;
            return manager != null ? new CHclPivotLayoutMgrProxy(manager) : null;
        }

        public unsafe bool IsMacroRecord()
        {
            // Without a frame, recording is reported as off.
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsMacroRecord();
        }

        public unsafe void PauseRecord(bool pause)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->PauseRecord(pause);
        }

        /// <summary>
        /// When omitted, includeText is false; it is handed to the frame as given.
        /// </summary>
        public unsafe bool IsObjectSelected(int objectId, bool includeText = false)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsObjectSelected(objectId, includeText);
        }

        public unsafe bool IsRangeSelected()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsRangeSelected();
        }

        public unsafe bool IsEditingInCell()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsEditingInCell();
        }

        public unsafe void SetEditingInCell(bool inCell)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->SetEditingInCell(inCell);
        }

        /// <summary>
        /// Like IsEditingInCell above, IsEditing and IsEditingMode answer false without a frame and
        /// otherwise return whatever the frame reports.
        /// </summary>
        public unsafe bool IsEditing()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsEditing();
        }

        public unsafe bool IsEditingMode()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsEditingMode();
        }

        /// <summary>
        /// Without a frame the answer is -1, which lies outside the 0-based sheet indexes used by
        /// the sheet loops in the app proxy.
        /// </summary>
        public unsafe int GetActiveSheet()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return -1;
            return n->GetActiveSheet();
        }

        /// <summary>
        /// 0 is the fallback object type when there is no frame.
        /// </summary>
        public unsafe int GetSelectedObjectType()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return 0;
            return n->GetSelectedObjectType();
        }

        /// <summary>
        /// allow is passed to the frame unchanged; without a frame the check answers false.
        /// </summary>
        public unsafe bool GetEnableSheetProtection(int allow)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->GetEnableSheetProtection(allow);
        }

        public unsafe bool GetEnableBookProtection()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->GetEnableBookProtection();
        }

        public unsafe bool IsPageLayoutViewMode()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsPageLayoutViewMode();
        }

        /// <summary>
        /// start is forwarded as is; without a frame the long-press state is left alone.
        /// </summary>
        public unsafe void SetStartLongPressKey(bool start)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->SetStartLongPressKey(start);
        }

        /// <summary>
        /// The Record...Macro calls here forward their values to the frame unchanged and do nothing
        /// without a frame. They do not consult IsMacroRecord themselves, so whether a step is
        /// recorded is left to the frame.
        /// </summary>
        public unsafe void RecordSetWidthMacro(double width)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->RecordSetWidthMacro(width);
        }

        public unsafe void RecordSetHeightMacro(double height)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->RecordSetHeightMacro(height);
        }

        public unsafe void RecordSetWidthRatioMacro(double ratio)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->RecordSetWidthRatioMacro(ratio);
        }

        public unsafe void RecordSetHeightRatioMacro(double ratio)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->RecordSetHeightRatioMacro(ratio);
        }

        public unsafe void RecordAngleChangeMacro(double angle)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->RecordAngleChangeMacro(angle);
        }

        public unsafe void RecordLockAspectRatioMacro(int locked)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->RecordLockAspectRatioMacro(locked);
        }

        public unsafe void RecordSetShadowTypeMacro(int shadowType)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->RecordSetShadowTypeMacro(shadowType);
        }

        /// <summary>
        /// none, the three colour parts, transparency and size travel together in one call, and the
        /// proxy checks none of their ranges.
        /// </summary>
        public unsafe void RecordSetGlowEffectMacro(bool none, int red, int green, int blue, double transparency, double size)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->RecordSetGlowEffectMacro(none, red, green, blue, transparency, size);
        }

        public unsafe void RecordSetReflectionMacro(bool none, double alpha, double size, double distance, double blur)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->RecordSetReflectionMacro(none, alpha, size, distance, blur);
        }

        /// <summary>
        /// styleName is pinned only for the call. Under fixed, a null string gives a null pointer,
        /// so the frame then receives null rather than an empty string.
        /// </summary>
        public unsafe void RecordSetShadowEffectMacro(int shadowType, string styleName, double blur, double offsetX, double offsetY, int red, int green, int blue, double alpha, int radius)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            fixed (char* p_styleName = styleName)
            {
                n->RecordSetShadowEffectMacro(shadowType, (ushort*)p_styleName, blur, offsetX, offsetY, red, green, blue, alpha, radius);
            }
        }

        /// <summary>
        /// Without a frame, ending edit mode reports true, unlike most boolean queries here, whose
        /// fallback is false.
        /// </summary>
        public unsafe bool EndEditMode(bool commit, bool moveNext = false, bool keepFocus = false)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return true;
            return n->EndEditMode(commit, moveNext, keepFocus);
        }

        /// <summary>
        /// This has the same true fallback as EndEditMode, but all three flags must be given
        /// because there are no defaults.
        /// </summary>
        public unsafe bool EndEdit(bool commit, bool moveNext, bool keepFocus)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return true;
            return n->EndEdit(commit, moveNext, keepFocus);
        }

        /// <summary>
        /// Takes no arguments and does nothing without a frame.
        /// </summary>
        public unsafe void EndEditModeByActiveEqEdit()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->EndEditModeByActiveEqEdit();
        }

        /// <summary>
        /// Without a frame no edit starts, which matches CanEdit answering false in that case.
        /// </summary>
        public unsafe void StartEdit(bool inCell, bool keepText, bool selectAll)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->StartEdit(inCell, keepText, selectAll);
        }

        public unsafe bool CanEdit()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->CanEdit();
        }

        public unsafe string GetEditText()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return "";
            // PtrToStringUni turns a null native pointer into null, so with a frame this can
            // return null, while without one it returns an empty string.
            return Marshal.PtrToStringUni((IntPtr)n->GetEditText());
        }

        public unsafe void ModifyEditText(int start, int end, string text)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            // text is pinned only for the native call, and start and end are passed on without any
            // range check.
            fixed (char* p_text = text)
            {
                n->ModifyEditText(start, end, (ushort*)p_text);
            }
        }

        public unsafe void SetEditSel(int start, int end)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->SetEditSel(start, end);
        }

        /// <summary>
        /// Returns false without a frame; a null formula reaches the frame as a null pointer.
        /// </summary>
        public unsafe bool InsertShapeFomula(string formula)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            fixed (char* p_formula = formula)
            {
                return n->InsertShapeFomula((ushort*)p_formula);
            }
        }

        /// <summary>
        /// Same pattern as InsertShapeFomula: false without a frame, with the formula pinned for
        /// the call.
        /// </summary>
        public unsafe bool ChangeCameraFormula(string formula)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            fixed (char* p_formula = formula)
            {
                return n->ChangeCameraFormula((ushort*)p_formula);
            }
        }

        /// <summary>
        /// ChangeAbsRel and ChangeCalcFormula take no input and do nothing without a frame.
        /// </summary>
        public unsafe void ChangeAbsRel()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->ChangeAbsRel();
        }

        public unsafe void ChangeCalcFormula()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->ChangeCalcFormula();
        }

        /// <summary>
        /// Both active-cell queries below answer false without a frame.
        /// </summary>
        public unsafe bool IsOpTableCellsActive()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsOpTableCellsActive();
        }

        public unsafe bool IsArrayCellsActive()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsArrayCellsActive();
        }

        public unsafe bool IsOneEditableShapeSelected()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsOneEditableShapeSelected();
        }

        /// <summary>
        /// The key code goes to the frame unchecked; without a frame the active cell does not move.
        /// </summary>
        public unsafe void MoveActiveCell(int virtualKey)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->MoveActiveCell(virtualKey);
        }

        public unsafe bool RelayKeyDownToACList(int virtualKey)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->RelayKeyDownToACList(virtualKey);
        }

        public unsafe void MoveAutoCompleteList()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->MoveAutoCompleteList();
        }

        /// <summary>
        /// These form a getter and setter pair: the getter falls back to false and the setter does
        /// nothing without a frame.
        /// </summary>
        public unsafe bool GetSelectRangeWithArrowKey()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->GetSelectRangeWithArrowKey();
        }

        public unsafe void SetSelectRangeWithArrowKey(bool select)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->SetSelectRangeWithArrowKey(select);
        }

        /// <summary>
        /// Without a frame the filter index is 1; save is passed on unchanged.
        /// </summary>
        public unsafe int GetDramezaDocsFileFilterIndex(bool save)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return 1;
            return n->GetDramezaDocsFileFilterIndex(save);
        }

        /// <summary>
        /// The three document strings below share one pattern: empty without a frame, otherwise the
        /// frame's UTF-16 pointer copied into a managed string.
        /// </summary>
        public unsafe string GetDocumentTitle()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return "";
            return Marshal.PtrToStringUni((IntPtr)n->GetDocumentTitle());
        }

        public unsafe string GetDocumentPath()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return "";
            return Marshal.PtrToStringUni((IntPtr)n->GetDocumentPath());
        }

        public unsafe string GetDocumentFullName()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return "";
            return Marshal.PtrToStringUni((IntPtr)n->GetDocumentFullName());
        }

        /// <summary>
        /// An absent frame counts as an empty document, so the answer is true.
        /// </summary>
        public unsafe bool CheckDocumentEmpty()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return true;
            return n->CheckDocumentEmpty();
        }

        /// <summary>
        /// path is pinned for the call; without a frame no image type is reported as supported.
        /// </summary>
        public unsafe bool IsSupportImageType(string path)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            fixed (char* p_path = path)
            {
                return n->IsSupportImageType((ushort*)p_path);
            }
        }

        public unsafe void SetValid(bool valid)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->SetValid(valid);
        }

        /// <summary>
        /// Answers false without a frame; a null path reaches the frame as a null pointer.
        /// </summary>
        public unsafe bool IsOpenedFile(string path)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            fixed (char* p_path = path)
            {
                return n->IsOpenedFile((ushort*)p_path);
            }
        }

        /// <summary>
        /// Returns whatever the frame reports, or 0 without a frame.
        /// </summary>
        public unsafe int GetSelectedSheets()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return 0;
            return n->GetSelectedSheets();
        }

        public unsafe bool IsXlsCompatible()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsXlsCompatible();
        }

        /// <summary>
        /// IsReadOnlyFile and the FReadOnly property below each ask the frame a different native
        /// question, and both answer false without a frame.
        /// </summary>
        public unsafe bool IsReadOnlyFile()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsReadOnlyFile();
        }

        /// <summary>Whether the workbook was opened read-only.</summary>
        public unsafe bool FReadOnly
        {
            get
            {
                CHclFrame* n = GetNative();
                // The frame check and the query share one expression, which short-circuits to
                // false when there is no frame.
                return n != null && n->FReadOnly();
            }
        }

        /// <summary>
        /// For the script queries, false and 0 are the fallbacks when no frame is present.
        /// </summary>
        public unsafe bool IsScriptRunning()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsScriptRunning();
        }

        public unsafe int GetScriptType()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return 0;
            return n->GetScriptType();
        }

        /// <summary>
        /// The coordinates go to the frame in the same row, column, row, column order that
        /// GetSelectionTextPos lists the ends.
        /// </summary>
        public unsafe void SetSelection(int row1, int col1, int row2, int col2)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->SetSelection(row1, col1, row2, col2);
        }

        public unsafe void InitSelection()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->InitSelection();
        }

        /// <summary>
        /// address is passed through; without a frame the result is an empty string.
        /// </summary>
        public unsafe string GetSelection(bool address)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return "";
            return Marshal.PtrToStringUni((IntPtr)n->GetSelection(address));
        }

        /// <summary>
        /// Falls back to 0 without a frame.
        /// </summary>
        public unsafe int GetSelectedObjects()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return 0;
            return n->GetSelectedObjects();
        }

        /// <summary>
        /// Each selection-kind query below answers false without a frame.
        /// </summary>
        public unsafe bool IsSelectedPictures()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsSelectedPictures();
        }

        public unsafe bool IsPivotTableSelected()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsPivotTableSelected();
        }

        public unsafe bool IsSmartTableSelected()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsSmartTableSelected();
        }

        public unsafe bool IsInsertShapeMode()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsInsertShapeMode();
        }

        public unsafe bool CheckBackgroundRemovalEditor()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->CheckBackgroundRemovalEditor();
        }

        /// <summary>
        /// Without a frame shortcuts count as enabled, one of the few queries here whose fallback
        /// is true.
        /// </summary>
        public unsafe bool IsEnableShortCut()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return true;
            return n->IsEnableShortCut();
        }

        /// <summary>
        /// key is pinned for the call; a null key reaches the frame as a null pointer.
        /// </summary>
        public unsafe bool IsExistInvokeKey(string key)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            fixed (char* p_key = key)
            {
                return n->IsExistInvokeKey((ushort*)p_key);
            }
        }

        /// <summary>
        /// Returns false without a frame; otherwise the frame's answer for the pinned name.
        /// </summary>
        public unsafe bool GotoDefinedNameForShape(string name)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            fixed (char* p_name = name)
            {
                return n->GotoDefinedNameForShape((ushort*)p_name);
            }
        }

        /// <summary>
        /// keyState goes to the frame untouched together with the pinned name; without a frame the
        /// answer is false.
        /// </summary>
        public unsafe bool EnterDefinedName(string name, int keyState)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            fixed (char* p_name = name)
            {
                return n->EnterDefinedName((ushort*)p_name, keyState);
            }
        }

        public unsafe void GotoDefinedName(string name)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            fixed (char* p_name = name)
            {
                n->GotoDefinedName((ushort*)p_name);
            }
        }

        /// <summary>
        /// FindCellName, GetMemoName and GetObjectName follow the string pattern: empty without a
        /// frame, otherwise the frame's text copied.
        /// </summary>
        public unsafe string FindCellName()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return "";
            return Marshal.PtrToStringUni((IntPtr)n->FindCellName());
        }

        public unsafe string GetMemoName()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return "";
            return Marshal.PtrToStringUni((IntPtr)n->GetMemoName());
        }

        /// <summary>
        /// SetMemoName and SetObjectName pin the name for the call. A null name reaches the frame
        /// as a null pointer, and nothing happens without a frame.
        /// </summary>
        public unsafe void SetMemoName(string name)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            fixed (char* p_name = name)
            {
                n->SetMemoName((ushort*)p_name);
            }
        }

        public unsafe string GetObjectName()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return "";
            return Marshal.PtrToStringUni((IntPtr)n->GetObjectName());
        }

        public unsafe void SetObjectName(string name)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            fixed (char* p_name = name)
            {
                n->SetObjectName((ushort*)p_name);
            }
        }

        /// <summary>
        /// sheet is an index passed unchecked; without a frame the answer is false.
        /// </summary>
        public unsafe bool IsSheetDirectionRTL(int sheet)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsSheetDirectionRTL(sheet);
        }

        /// <summary>
        /// Returns 0 without a frame, so a loop over sheet indexes up to this count does not run.
        /// </summary>
        public unsafe int GetSheets()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return 0;
            return n->GetSheets();
        }

        /// <summary>
        /// Empty without a frame; with one, a null native name comes back as null.
        /// </summary>
        public unsafe string GetSheetName(int sheet)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return "";
            return Marshal.PtrToStringUni((IntPtr)n->GetSheetName(sheet));
        }

        /// <summary>
        /// The visibility and selection queries answer false for every sheet index when there is no
        /// frame.
        /// </summary>
        public unsafe bool IsVisibleSheet(int sheet)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsVisibleSheet(sheet);
        }

        public unsafe bool IsSelectedSheet(int sheet)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsSelectedSheet(sheet);
        }

        /// <summary>
        /// Both arguments go to the frame unchecked; nothing is selected without a frame.
        /// </summary>
        public unsafe void SetSelectedSheet(int sheet, bool select)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->SetSelectedSheet(sheet, select);
        }

        /// <summary>
        /// sheet, clearSelection and flag are all handed to the frame as given.
        /// </summary>
        public unsafe void SetActiveSheet(int sheet, bool clearSelection, int flag)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->SetActiveSheet(sheet, clearSelection, flag);
        }

        /// <summary>
        /// With no frame a sheet counts as auto-coloured (true), and GetSheetColor below then
        /// returns 0xFFFFFFFF.
        /// </summary>
        public unsafe bool IsSheetAutoColor(int sheet)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return true;
            return n->IsSheetAutoColor(sheet);
        }

        /// <summary>
        /// selected is passed through; the frame chooses which colour to report.
        /// </summary>
        public unsafe uint GetSheetColor(int sheet, bool selected)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return 0xFFFFFFFF;
            return n->GetSheetColor(sheet, selected);
        }

        /// <summary>
        /// position and count go to the frame unchecked, so a zero or negative count is left to the
        /// frame.
        /// </summary>
        public unsafe void InsertSheets(int position, int count, bool activate)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->InsertSheets(position, count, activate);
        }

        /// <summary>
        /// target must be a native frame pointer, such as the value HclDocProxy.GetNativePointer
        /// gives, which HclActionManager also casts to a frame. It is cast without any check, and
        /// IntPtr.Zero reaches the frame as a null target.
        /// </summary>
        public unsafe void CopySelectedSheets(IntPtr target, int position, bool move)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->CopySelectedSheets((CHclFrame*)target, position, move);
        }

        /// <summary>
        /// Does nothing without a frame.
        /// </summary>
        public unsafe void UpdateSmartTag(int sheet)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->UpdateSmartTag(sheet);
        }

        /// <summary>
        /// The fallback ratio without a frame is 600; SetSheetTabRatio below passes its value to
        /// the frame unchecked.
        /// </summary>
        public unsafe int GetSheetTabRatio()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return 600;
            return n->GetSheetTabRatio();
        }

        public unsafe void SetSheetTabRatio(int ratio)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->SetSheetTabRatio(ratio);
        }

        public unsafe bool IsWindowFixed()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsWindowFixed();
        }

        /// <summary>
        /// find is passed through, and without a frame the answer is false.
        /// </summary>
        public unsafe bool IsFindReplaceDXFAssigned(bool find)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsFindReplaceDXFAssigned(find);
        }

        public unsafe bool IsPrintingExceptPreview()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsPrintingExceptPreview();
        }

        /// <summary>
        /// The memo queries answer false without a frame.
        /// </summary>
        public unsafe bool IsSelectionHasMemo()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsSelectionHasMemo();
        }

        public unsafe bool IsSelectedMemoLockAspectRatio()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsSelectedMemoLockAspectRatio();
        }

        public unsafe bool IsShapeEffectEnabled()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsShapeEffectEnabled();
        }

        public unsafe bool IsSetSheetPicture()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->IsSetSheetPicture();
        }

        /// <summary>
        /// right goes to the frame unchanged; without a frame the right is refused (false).
        /// </summary>
        public unsafe bool CheckDRMEnabled(int right)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->CheckDRMEnabled(right);
        }

        /// <summary>
        /// The fallback direction without a frame is 1.
        /// </summary>
        public unsafe int GetPageDirection()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return 1;
            return n->GetPageDirection();
        }

        /// <summary>
        /// Pasting reports false when there is no frame.
        /// </summary>
        public unsafe bool PasteAllItems()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return false;
            return n->PasteAllItems();
        }

        /// <summary>
        /// The native handle is widened to IntPtr, or IntPtr.Zero without a frame. This method does
        /// not free the handle.
        /// </summary>
        public unsafe IntPtr GetSelectedBitmapHandle()
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return IntPtr.Zero;
            return (IntPtr)n->GetSelectedBitmapHandle();
        }

        /// <summary>
        /// The text-object setters below forward their flags unchanged and do nothing without a
        /// frame.
        /// </summary>
        public unsafe void SetCustomTextObject(bool custom)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->SetCustomTextObject(custom);
        }

        public unsafe void SetOverflowTextObject(bool overflow)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->SetOverflowTextObject(overflow);
        }

        /// <summary>
        /// borderType goes to the frame as given.
        /// </summary>
        public unsafe void SetCurrentBorderType(int borderType)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            n->SetCurrentBorderType(borderType);
        }

        /// <summary>
        /// index is passed unchecked; the result is empty without a frame.
        /// </summary>
        public unsafe string GetDefValueFormat(int index)
        {
            CHclFrame* n = GetNative();
            if (n == null)
                return "";
            return Marshal.PtrToStringUni((IntPtr)n->GetDefValueFormat(index));
        }

        public unsafe void GetActiveCellScreenRect(ref int left, ref int top, ref int right, ref int bottom)
        {
            // Without a frame the four refs keep the values the caller passed.
            CHclFrame* n = GetNative();
            if (n == null)
                return;
            // Locals are used because & cannot be applied to ref parameters outside a fixed
            // statement. They are seeded with the caller's values, so any value the frame leaves
            // unset survives the copy back.
            int v_left = left;
            int v_top = top;
            int v_right = right;
            int v_bottom = bottom;
            n->GetActiveCellScreenRect(&v_left, &v_top, &v_right, &v_bottom);
            // These copies run only when a frame exists and overwrite all four refs with the
            // locals.
            left = v_left;
            top = v_top;
            right = v_right;
            bottom = v_bottom;
        }
    }
}
