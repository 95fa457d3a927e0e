/*
 * Runs a file-open dialog for inserting pictures, with multi-select, an image filter and a set of
 * option check boxes. Flags passed to the constructor decide which boxes exist; the
 * include-in-document box is added in every case. The public fields carry states in both
 * directions: OnInitDialog and UpdateData(false) push them into the boxes, OnCheckChanged copies
 * each toggle back, and the caller reads them after the dialog closes. UpdateData and
 * OnCheckChanged also keep dependent boxes in step by switching them between CTRL_VISIBLE and
 * CTRL_ENABLEDVISIBLE.
 */
using AlbeNia;

namespace Hwp.Dlg
{
    public class ImageFileDlg : HwpFileDialog
    {
        /// <summary>
        /// Check box IDs, cast to uint in every AddCheck, state and CheckChanged call. The values
        /// run from 0 to 7 in declared order, so reordering the members changes the IDs.
        /// </summary>
        private enum Control : int
        {
            INCLUDE_IN_DOC = 0,
            TREAT_AS_CHAR,
            CREATE_ON_DRAG,
            ADJUST_PREV_OBJECT,
            ADJUST_TABLE_CELL,
            FILENAME_TABLE_CELL,
            AUTO_ROTATE,
            USETEXT_IN_PICTURE
        }

        // 필요에 따라서 옵션이 달라질 수 있음
        bool isSupportDrag = false;
        /// <summary>
        /// The support flags are set only by the constructor and decide which option boxes
        /// OnInitDialog adds.
        /// </summary>
        bool isSupportTreatAsChar = false;
        bool isSupportAdjustPrevObj = false;
        bool isSupportAdjustTableCell = false;        
        bool isSupportInsertFileNameInCaption = false;
        bool isSupportAutoRotate = false;
        bool isSupportUseTextInPicture = false;
                
        // 사용자 입력 정보
        public bool isDrag;
        public bool isTreatAsChar;
        public bool isAdjustPrevObj;
        public bool isAdjustTableCell;
        public bool isInsertFileNameInCaption;
        public bool isAutoRotate;
        /// <summary>
        /// Initial and final state of the include-in-document box, the one box that is always
        /// added.
        /// </summary>
        public bool isEmbedded;
        /// <summary>
        /// Only read in this class: it decides whether the adjust-table-cell box may become
        /// CTRL_ENABLEDVISIBLE once treat-as-char applies.
        /// </summary>
        public bool enableAdjustTableCell;
        public bool isUseTextInPicture;

        /// <summary>
        /// Every support flag defaults to false, so new ImageFileDlg(engine) offers only the
        /// include-in-document box.
        /// </summary>
        public ImageFileDlg(
            Talretec.Controls.Engine engine,            
            bool isSupportDrag = false,
            bool isSupportTreatAsChar = false,
            bool isSupportAdjustPrevObj = false,
            bool isSupportAdjustTableCell = false,
            bool isSupportInsertFileNameInCaption = false,
            bool isSupportAutoRotate = false,
            bool isSupportUseTextInPicture = false )
            : base(engine, engine.Framework as AlbeNia.IStringSiteCli, DIALOG_TYPE.openFileDlg) 
        {            
            this.isSupportDrag = isSupportDrag;
            this.isSupportTreatAsChar = isSupportTreatAsChar;
            this.isSupportAdjustPrevObj = isSupportAdjustPrevObj;
            this.isSupportAdjustTableCell = isSupportAdjustTableCell;
            this.isSupportInsertFileNameInCaption = isSupportInsertFileNameInCaption;
            this.isSupportAutoRotate = isSupportAutoRotate;
            this.isSupportUseTextInPicture = isSupportUseTextInPicture;

            string title = Engine.StringManager.GetString("IDS_InsertPictureDlg", false);
            SetTitle(title);                        
        }

        protected override bool OnInitDialog()
        {
            // Several files may be chosen; OnCheckChanged uses GetPathCount to find how many.
            SetAllowMultiSelect(true);
            string str = Engine.StringManager.GetString("IDS_ImageDlgIncludeInDoc", false);
            // Each box starts from its public field, so the caller must set those fields before
            // the dialog initializes.
            AddCheck((uint)Control.INCLUDE_IN_DOC, str, isEmbedded);
            if (isSupportDrag)
            {
                str = Engine.StringManager.GetString("IDS_ImageDlgCreateOnDrag", false);
                AddCheck((uint)Control.CREATE_ON_DRAG, str, isDrag);
            }
            if (isSupportTreatAsChar)
            {
                str = Engine.StringManager.GetString("IDS_ImageDlgTargetAsChar", false);
                AddCheck((uint)Control.TREAT_AS_CHAR, str, isTreatAsChar);
            }
            if (isSupportAdjustPrevObj)
            {
                str = Engine.StringManager.GetString("IDS_ImageDlgAdjustPrevObject", false);
                AddCheck((uint)Control.ADJUST_PREV_OBJECT, str, isAdjustPrevObj);
            }
            if (isSupportAdjustTableCell)
            {
                str = Engine.StringManager.GetString("IDS_ImageDlgAdjustTableCell", false);
                AddCheck((uint)Control.ADJUST_TABLE_CELL, str, isAdjustTableCell);
            }
            if (isSupportInsertFileNameInCaption)
            {
                str = Engine.StringManager.GetString("IDS_ImageDlgInsertFileNameInCaption", false);
                AddCheck((uint)Control.FILENAME_TABLE_CELL, str, isInsertFileNameInCaption);
            }
            if (isSupportAutoRotate)
            {
                str = Engine.StringManager.GetString("IDS_ImageDlgAutoRotate", false);
                AddCheck((uint)Control.AUTO_ROTATE, str, isAutoRotate);
            }
            if (isSupportUseTextInPicture)
            {
                str = Engine.StringManager.GetString("IDS_ImageDlgUseTextInPicture", false);
                AddCheck((uint)Control.USETEXT_IN_PICTURE, str, isUseTextInPicture);
            }

            CheckChanged += new CheckChangedHandler(OnCheckChanged);

            string filter = Engine.StringManager.GetString("IDS_FILE_OPEN_IMAGE_FILTER", false);
            SetFilter(filter);
            SetDefaultExtension("");
            return true;
        }

        /// <summary>
        /// Only the load direction, with SaveAndValidate false, does any work; saving needs nothing
        /// because OnCheckChanged has already copied each toggle into its field. Both directions
        /// return true.
        /// </summary>
        protected override bool UpdateData(bool SaveAndValidate)
        {
            if (!SaveAndValidate)
            {
                SetCheckButtonState((uint)Control.INCLUDE_IN_DOC, isEmbedded);
                SetCheckButtonState((uint)Control.CREATE_ON_DRAG, isDrag);
                SetCheckButtonState((uint)Control.TREAT_AS_CHAR, isTreatAsChar);
                SetCheckButtonState((uint)Control.ADJUST_PREV_OBJECT, isAdjustPrevObj);
                // A set isDrag puts ADJUST_PREV_OBJECT in CTRL_VISIBLE, which matches what
                // OnCheckChanged does when that box is checked.
                if (isDrag)
                {
                    SetControlState((uint)Control.ADJUST_PREV_OBJECT, ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLE);
                }
                SetCheckButtonState((uint)Control.ADJUST_TABLE_CELL, isAdjustTableCell);
                // isTreatAsChar && enableAdjustTableCell은 한쌍이다.
                if ( !isTreatAsChar || !enableAdjustTableCell)
                {
                    // Reached when either flag is false: isTreatAsChar true with
                    // enableAdjustTableCell false still lands here.
                    SetControlState((uint)Control.ADJUST_TABLE_CELL, ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLE);
                }
                SetCheckButtonState((uint)Control.FILENAME_TABLE_CELL, isInsertFileNameInCaption);
                SetCheckButtonState((uint)Control.AUTO_ROTATE, isAutoRotate);
                SetCheckButtonState((uint)Control.USETEXT_IN_PICTURE, isUseTextInPicture);                
                
                // A set isTreatAsChar puts CREATE_ON_DRAG in CTRL_VISIBLE, the same rule that
                // OnCheckChanged applies.
                if (isTreatAsChar)
                {
                    SetControlState((uint)Control.CREATE_ON_DRAG, ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLE);
                }
            }           
            return true;
        }

        private void OnCheckChanged(object sender, CheckChangedEventArgs e)
        {
            // Each branch copies e.Checked into the matching field; only treat-as-char and
            // create-on-drag also change other boxes.
            if (e.CtrlID == (uint)Control.INCLUDE_IN_DOC)
            {
                isEmbedded = e.Checked;
            }
            else if (e.CtrlID == (uint)Control.TREAT_AS_CHAR)
            {
                isTreatAsChar = e.Checked;
                // Multiple selected files take this branch even with treat-as-char unchecked: with
                // two paths, create-on-drag goes to CTRL_VISIBLE whatever the new check state is.
                if (GetPathCount() > 1 || isTreatAsChar)
                {
                    SetControlState((uint)Control.CREATE_ON_DRAG, ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLE);
                    // The table-cell box becomes CTRL_ENABLEDVISIBLE here only when
                    // enableAdjustTableCell is true.
                    ExplorerStyleFileDlg.CTRL_STATE state = enableAdjustTableCell ?
                        ExplorerStyleFileDlg.CTRL_STATE.CTRL_ENABLEDVISIBLE : ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLE;
                    SetControlState((uint)Control.ADJUST_TABLE_CELL, state);
                    // Reads the box so the stored value matches what is shown.
                    isAdjustTableCell = GetCheckButtonState((uint)Control.ADJUST_TABLE_CELL);
                }
                else
                {
                    SetControlState((uint)Control.CREATE_ON_DRAG, ExplorerStyleFileDlg.CTRL_STATE.CTRL_ENABLEDVISIBLE);
                    // With one file and treat-as-char off, the table-cell option is cleared in the
                    // field as well as set to CTRL_VISIBLE.
                    isAdjustTableCell = false;
                    SetControlState((uint)Control.ADJUST_TABLE_CELL, ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLE);
                }
                                                                
                // Reads the create-on-drag box itself rather than isDrag; prev-object adjustment
                // goes to CTRL_VISIBLE only when that box is checked and treat-as-char is off.
                if (GetCheckButtonState((uint)Control.CREATE_ON_DRAG) && !isTreatAsChar)
                {
                    SetControlState((uint)Control.ADJUST_PREV_OBJECT, ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLE);
                }
                else
                {
                    SetControlState((uint)Control.ADJUST_PREV_OBJECT, ExplorerStyleFileDlg.CTRL_STATE.CTRL_ENABLEDVISIBLE);
                }
            }
            else if (e.CtrlID == (uint)Control.CREATE_ON_DRAG)
            {
                isDrag = e.Checked;
                // Same mapping as in UpdateData: checked gives CTRL_VISIBLE for
                // ADJUST_PREV_OBJECT, and unchecked gives CTRL_ENABLEDVISIBLE.
                if (isDrag)
                {
                    SetControlState((uint)Control.ADJUST_PREV_OBJECT, ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLE);
                }
                else
                {
                    SetControlState((uint)Control.ADJUST_PREV_OBJECT, ExplorerStyleFileDlg.CTRL_STATE.CTRL_ENABLEDVISIBLE);
                }
            }
            else if (e.CtrlID == (uint)Control.ADJUST_PREV_OBJECT)
            {
                isAdjustPrevObj = e.Checked;
            }
            else if (e.CtrlID == (uint)Control.ADJUST_TABLE_CELL)
            {
                isAdjustTableCell = e.Checked;
            }
            else if (e.CtrlID == (uint)Control.FILENAME_TABLE_CELL)
            {
                // The caption file-name option uses the FILENAME_TABLE_CELL ID.
                isInsertFileNameInCaption = e.Checked;
            }
            else if (e.CtrlID == (uint)Control.AUTO_ROTATE)
            {
                isAutoRotate = e.Checked;
            }
            else if (e.CtrlID == (uint)Control.USETEXT_IN_PICTURE)
            {
                isUseTextInPicture = e.Checked;
            }            
        }       
    }
}
