/*
 * Implements the character-composition dialog, its owner-drawn preview and the XML loader that
 * creates that preview. The dialog takes its starting state from parameter items 16385-16388: the
 * text, the enclose type, the size index and the inside-shape flag. When items 16386 or 16388 are
 * missing, the enclose type and inside-shape flag fall back to statics saved on the last OK. Every
 * control change runs UpdateData, which writes the controls back into the same Set, hands the Set
 * and the window handle to the preview and repaints it. The preview's OnRender asks the HWP engine
 * for a bitmap built from that Set and draws it.
 */
using System.Collections.Generic;
using System.Xml;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using Talretec.Frame.Loader;
using Talretec.Frame;
using BriraTor;
using HwpEngineWrapper;
using Talretec.Office.Dlg;
using System;
using Controls = Talretec.Controls;
using Draw = System.Drawing;
using System.Windows.Input;
using Hwp.XControl;

namespace Hwp.Dlg
{
    internal sealed class ComposeCharsDlg : Talretec.Office.Dlg.ParameterSetDlg
    {
        // 값 보존
        static private int OldEncloseType = 1;
        /// <summary>
        /// Both statics outlive a single dialog, are used only when the Set lacks the matching
        /// item, and are rewritten in OnOK.
        /// </summary>
        static private bool OldCharCompose = false;

        Edit CompositeText;
        SpinCombo TextSize;
        Label TextSizeLabel;
        Check EncloseInsideShape;

        Button OkButton;

        ComposeCharsDlgPreview preview;

        /// <summary>
        /// Maps each composition-type button to its enclose type, 0 to 13. It is used to check the
        /// initial button and to read the value back on a click.
        /// </summary>
        IDictionary<Button, int> ComposeButtonMap;

        /// <summary>
        /// This limit is enforced twice: as the edit's MaxLength, and by truncation before the text
        /// is written to item 16385.
        /// </summary>
        const int LIMIT_TEXT_COMP_CHARS = 9;

        int EncloseType;
        /// <summary>
        /// Index on the Set's scale, where 2 means 150, 0 means 130 and -8 means 50, at 10 per
        /// step. The -3 default (100) is always replaced in InitTextSizeCtrl.
        /// </summary>
        int TextSizeIndex = -3;
        /// <summary>
        /// Captures the checkbox state at initialization; OnOK copies it into OldCharCompose.
        /// </summary>
        bool InsideComposeText = false;

        public ComposeCharsDlg(Controls.Engine engine)
            : base(engine, "hwp_insert_compose_char_dlg.xml")
        {
        }


        /// <summary>
        /// Order matters. UpdateData reads every control, including the OK button and preview found
        /// last in InitEtcCtrl, and InitEtcCtrl walks ComposeButtonMap built by
        /// InitComposeTypeCtrl.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComposeTextCtrl();
            InitInsideShapeCtrl();
            InitComposeTypeCtrl();
            InitTextSizeCtrl();
            InitEtcCtrl();

            UpdateData();

            CompositeText.Focus();
        }

        // 조합할 문자를 입력받는 컨트롤
        private void InitComposeTextCtrl()
        {
            CompositeText = this.Find("IDC_COMPOSITE_EDIT", true) as Edit;
            CompositeText.MaxLength = LIMIT_TEXT_COMP_CHARS;

            // 컨트롤 초기화
            if (Set.ItemExist(16385))
            {
                string comChar = Set.GetString(16385);
                // Text from the Set that is too long is dropped together with item 16387, and the
                // edit stays empty, so OK is disabled once UpdateData runs.
                if (comChar.Length > LIMIT_TEXT_COMP_CHARS)
                {
                    Set.RemoveItem(16385);
                    Set.RemoveItem(16387);
                }
                else
                {
                    CompositeText.Text = comChar;
                }
            }

            // The handlers are attached after the initial text is set, so filling the edit does
            // not call UpdateData before the preview and OK button exist.
            CompositeText.InnerTextChanged += CompositeText_TextChanged;
            CompositeText.PreviewKeyDown += CompositeText_PreviewKeyDown;
        }

        // 조합자를 표시할 탈 ? 내부 ? 선택 컨트롤
        private void InitInsideShapeCtrl()
        {
            EncloseInsideShape = this.Find("IDC_EncloseInsideShape", true) as Check;
            if (Set.ItemExist(16388))
            {
                // Any nonzero value in item 16388 checks the box.
                if (Set.GetUInt(16388) != 0)
                    EncloseInsideShape.IsChecked = true;
                else
                    EncloseInsideShape.IsChecked = false;
            }
            else
            {
                EncloseInsideShape.IsChecked = OldCharCompose;
            }
            InsideComposeText = ((bool)EncloseInsideShape.IsChecked == true) ? true : false;
            EncloseInsideShape.Commanding += UpdateData_Commanding;
        }

        // 조합 유형 선택하는 버튼들
        private void InitComposeTypeCtrl()
        {
            ComposeButtonMap = new Dictionary<Button, int>();

            ComposeButtonMap.Add(this.Find("IDC_COMP_CHAR", true) as Button, 0);
            ComposeButtonMap.Add(this.Find("IDC_COMP_CIRCLE", true) as Button, 1);
            ComposeButtonMap.Add(this.Find("IDC_COMP_CIRCLE_F", true) as Button, 2);
            ComposeButtonMap.Add(this.Find("IDC_COMP_SQUARE", true) as Button, 3);
            ComposeButtonMap.Add(this.Find("IDC_COMP_SQUARE_F", true) as Button, 4);
            ComposeButtonMap.Add(this.Find("IDC_COMP_EXTRA1", true) as Button, 5);
            ComposeButtonMap.Add(this.Find("IDC_COMP_EXTRA2", true) as Button, 6);
            ComposeButtonMap.Add(this.Find("IDC_COMP_EXTRA3", true) as Button, 7);
            ComposeButtonMap.Add(this.Find("IDC_COMP_EXTRA4", true) as Button, 8);
            ComposeButtonMap.Add(this.Find("IDC_COMP_EXTRA5", true) as Button, 9);
            ComposeButtonMap.Add(this.Find("IDC_COMP_EXTRA6", true) as Button, 10);
            ComposeButtonMap.Add(this.Find("IDC_COMP_EXTRA7", true) as Button, 11);
            ComposeButtonMap.Add(this.Find("IDC_COMP_EXTRA8", true) as Button, 12);
            ComposeButtonMap.Add(this.Find("IDC_COMP_EXTRA9", true) as Button, 13);

            // An enclose type from the Set takes priority over the remembered one. If the value
            // matches no button, no button is checked, but EncloseType keeps the value.
            EncloseType = Set.ItemExist(16386) ?
                Set.GetInt(16386) : OldEncloseType;

            var enumrater = ComposeButtonMap.GetEnumerator();
            while (enumrater.MoveNext())
            {
                if (enumrater.Current.Value == EncloseType)
                {
                    enumrater.Current.Key.IsChecked = true;
                    break;
                }
            }
        }

        // TextSize 컨트롤
        private void InitTextSizeCtrl()
        {
            TextSize = this.Find("IDC_TextSize", true) as SpinCombo;
            TextSizeLabel = this.Find("IDC_TextSizeLabel", true) as Label;
            string[] itemList = new string[] { "150", "140", "130", "120", "110", "100",
                                               "90", "80", "70", "60", "50"};
            Int32 index = 0;
            foreach (string item in itemList)
                TextSize.AddItem(new Data(item));

            TextSize.IsPopupUnitPoint = false;
            TextSize.IsEditable = false;

            TextSizeIndex = Set.ItemExist(16387) ?
                Set.GetInt(16387) : 0;
            // Converts the Set's index to a list position. For example, 0 gives 2 - 0 = 2, which
            // is "130", and -3 gives 5, which is "100". Values below -8 fall back to position 5.
            // Values above 2 give a negative position, so Cur is left unset.
            index = (TextSizeIndex >= -8) ? (2 - TextSizeIndex) : 5;
            if (index >= 0 && index < 11)
                TextSize.Cur = Int32.Parse(itemList[index]);

            TextSize.Commanding += UpdateData_Commanding;
        }

        private void InitEtcCtrl()
        {
            // 컨트롤 초기화
            OkButton = this.Find("IDC_Ok", true) as Button;

            preview = this.Find("IDC_COMPOSECHAR_PREVIEW", true) as ComposeCharsDlgPreview;

            // 이벤트 핸들러 등록.
            var enumrater = ComposeButtonMap.GetEnumerator();
            while (enumrater.MoveNext())
                enumrater.Current.Key.Commanding += composeTypeButton_Commanding;
        }

        private void composeTypeButton_Commanding(object sender, EventArgs e)
        {
            Button button = sender as Button;
            // TryGetValue stores the mapped type in EncloseType; for a sender missing from the map
            // it stores 0.
            ComposeButtonMap.TryGetValue(button, out EncloseType);
            UpdateData();
        }

        // Update  호출이 필요한 이벤트 핸들러
        private void UpdateData_Commanding(object sender, EventArgs e)
        {
            UpdateData();
        }

        private void CompositeText_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The Space key is swallowed so spaces cannot be typed into the composition text.
            if (e.Key == Key.Space)
                e.Handled = true;
        }

        // Update  호출이 필요한 이벤트 핸들러
        private void CompositeText_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            UpdateData();
        }

        private void UpdateData()
        {
            Set.SetInt(16386, 5, EncloseType);
            Set.SetInt(16388, 5, ((bool)EncloseInsideShape.IsChecked == true) ? 1 : 0);

            // This is the inverse of the mapping in InitTextSizeCtrl. Cur 130 gives 2 - 20/10 = 0,
            // and Cur 50 gives 2 - 100/10 = -8.
            int selectedIndex = 2 - ((int)(150 - TextSize.Cur)) / 10;
            Set.SetInt(16387, 5, selectedIndex);

            if (CompositeText.Text.Length > LIMIT_TEXT_COMP_CHARS)
                Set.SetString(16385, CompositeText.Text.Substring(0, LIMIT_TEXT_COMP_CHARS));
            else
                Set.SetString(16385, CompositeText.Text);

            // The preview reads Set and Handle while rendering, so both are assigned before
            // InvalidateVisual requests the repaint.
            preview.Set = Set;
            preview.Handle = GetHandle();

            preview.InvalidateVisual();

            if (CompositeText.Text.Length == 0)
            {
                OkButton.IsEnabled = false;
            }
            else
            {
                OkButton.IsEnabled = true;
            }

            // Type 0 is the IDC_COMP_CHAR button, and it disables the size controls, though their
            // value is still written to item 16387 above.
            if (EncloseType == 0)
            {
                TextSize.IsEnabled = false;
                TextSizeLabel.IsEnabled = false;
            }
            else
            {
                TextSize.IsEnabled = true;
                TextSizeLabel.IsEnabled = true;
            }
        }

        protected override void OnOK()
        {
            // 마지막에 호출한 Update 이후, 이벤트가 발생할 경우를 위해 OnOK에서 한 번더 호출해줌.
            UpdateData();

            // The statics are written only here, so the remembered defaults change only when the
            // dialog is confirmed.
            OldEncloseType = EncloseType;
            OldCharCompose = InsideComposeText;

            base.OnOK();
        }
    }

    public class ComposeCharsDlgLoader : ViewLoader
    {
        public ComposeCharsDlgLoader(FrameEngine frameEngine) : base(frameEngine)
        {

        }

        /// <summary>
        /// Builds a preview only for nodes named ComposeCharsDlgPreview and returns null for
        /// anything else, including a null node. Shared widget attributes are applied first, and
        /// BorderVisibility is set only when HasBorder converts to a value.
        /// </summary>
        public override Talretec.Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node == null || "ComposeCharsDlgPreview" != node.Name)
                return null;

            ComposeCharsDlgPreview preview = ComposeCharsDlgPreview.Create(FrameEngine.ControlEngine);

            SetWidgetAttrs(preview, node);

            bool? border = Loader.ConvertNullableBool(node.Attributes[global::Talretec.Frame.UxXml.AttributeName.HasBorder]);
            if (border != null)
                preview.BorderVisibility = (bool)border;

            return preview;
        }
    }

    [System.Security.SecurityCritical]
    public sealed class ComposeCharsDlgPreview : OwnerDrawWidget
    {
        // properties
        public TalretecParameterSet Set { get; set; }
        /// <summary>
        /// This is the window handle passed to the engine during rendering. Outside code can set it
        /// but not read it.
        /// </summary>
        public IntPtr Handle { private get; set; }

        private ComposeCharsDlgPreview(Controls.Engine engine) : base(engine)
        {
        }

        /// <summary>
        /// The constructor is private, so every instance comes from here with Init already run.
        /// </summary>
        public static ComposeCharsDlgPreview Create(Controls.Engine engine)
        {
            ComposeCharsDlgPreview preview = new ComposeCharsDlgPreview(engine);
            preview.Init();
            return preview;
        }



        protected override void Init()
        {
            base.Init();
        }

        protected override void OnRender(DrawingContext dc)
        {
            IntPtr previewBitmap;
            // The engine renders the composition described by Set for the active view's marker at
            // the widget's current size and returns a GDI bitmap handle.
            previewBitmap = HwpEngineUtil.GetCharComposePreviewBitmap(
                HwpEngineSiteCli.GetInstance().GetActiveView().GetMarker(),
                Set, Handle, Bounds.Width, Bounds.Height);

            // FromHbitmap copies the engine bitmap, so its handle can be deleted at once.
            // GetHbitmap then makes a new GDI handle, which is freed in the finally block after
            // WPF copies it into a BitmapSource.
            Draw.Bitmap tmp = Draw.Image.FromHbitmap(previewBitmap);
            NativeMethods.DeleteObject(previewBitmap);
            IntPtr tmpBitmap = tmp.GetHbitmap();
            tmp.Dispose();

            BitmapSource MemoryBitmap = null;

            try
            {
                MemoryBitmap = Imaging.CreateBitmapSourceFromHBitmap(
                tmpBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                NativeMethods.DeleteObject(tmpBitmap);
            }

            // The converted image is drawn into the widget's full Bounds rectangle.
            dc.DrawImage(MemoryBitmap, Bounds);
        }
    }
}
