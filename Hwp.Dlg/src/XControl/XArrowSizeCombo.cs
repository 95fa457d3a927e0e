/*
 * A combo box of nine items, each pairing a localized size caption with a bitmap drawn on the
 * native dialog side. Create builds and initializes the view and leaves XControlImpl null. The
 * owner must assign XControlImpl before calling SetEndStyle. SetEndStyle asks that implementation
 * for one bitmap per item index through Invoke and wraps each returned bitmap handle in a tinted
 * Image. The captions list and the loop are matched by index, so item i gets caption i.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace Hwp.XControl
{
    using Talretec.Controls;
    using Talretec.Controls.Native;
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Views;
    using BriraTor;

    public sealed class XArrowSizeCombo : Combo
    {
        #region Property
        /// <summary>
        /// SetEndStyle calls Invoke on this directly, so it has to be assigned before that call.
        /// </summary>
        public global::XControl.XControlDialogImpl XControlImpl { get; set; }
        #endregion

        #region Constructor

        private XArrowSizeCombo(Engine engine)
            : base(engine)
        {
        }

        public static XArrowSizeCombo Create(Engine engine)
        {
            XArrowSizeCombo view = new XArrowSizeCombo(engine);
            view.Init();
            return view;
        }

        protected override void Init()
        {
            base.Init();
            XControlImpl = null;
        }
        #endregion

        #region Public Function

        public void SetEndStyle()
        {
            // The order of these nine captions must match the item index i sent to
            // CreateItemBitmap below, because Add pairs them by position.
            ArrayList captions = new ArrayList();
            captions.Add(Engine.StringManager.GetString("IDS_SIZE_SMALL_SMALL", false));
            captions.Add(Engine.StringManager.GetString("IDS_SIZE_SMALL_MEDIUM", false));
            captions.Add(Engine.StringManager.GetString("IDS_SIZE_SMALL_LARGE", false));
            captions.Add(Engine.StringManager.GetString("IDS_SIZE_MEDIUM_SMALL", false));
            captions.Add(Engine.StringManager.GetString("IDS_SIZE_MEDIUM_MEDIUM", false));
            captions.Add(Engine.StringManager.GetString("IDS_SIZE_MEDIUM_LARGE", false));
            captions.Add(Engine.StringManager.GetString("IDS_SIZE_LARGE_SMALL", false));
            captions.Add(Engine.StringManager.GetString("IDS_SIZE_LARGE_MEDIUM", false));
            captions.Add(Engine.StringManager.GetString("IDS_SIZE_LARGE_LARGE", false));

            const int IMAGE_WIDTH = 100;
            const int IMAGE_HEIGHT = 20;
            //EndStyle
            Clear();
            // The bound of 9 matches the caption count, so changing one means changing the other.
            for (int i = 0; i < 9; i++)
            {
                // Slot 1 carries the item index, slot 2 an empty string, and slots 3 and 4 the
                // requested size of 100 by 20.
                TalretecParameterSet xcp = new TalretecParameterSet(1);
                xcp.SetInt(1, (int)ParameterDataType.Integer32, i);
                xcp.SetString(2, "");
                xcp.SetInt(3, (int)ParameterDataType.Integer32, IMAGE_WIDTH);
                xcp.SetInt(4, (int)ParameterDataType.Integer32, IMAGE_HEIGHT);

                Talretec.Controls.Image image = null;
                TalretecParameterSet pResult = new TalretecParameterSet(2);
                // When Invoke fails, image stays null and the item is still added with its caption
                // alone. When Invoke succeeds but returns a zero handle, a blank image of the same
                // 100 by 20 size is used instead.
                if (XControlImpl.Invoke(this.Id, "CreateItemBitmap", xcp, pResult))
                {
                    IntPtr pBitmap = (IntPtr)pResult.GetInt(1);
                    if (pBitmap != IntPtr.Zero)
                    {
                        image = new Talretec.Controls.Image(Engine, Utility.CreateBitmapSourceFromHBitmap(pBitmap));
                        image.IsTintColor = true;
                        // The cast requires the skin dictionary entry to hold a Color.
                        image.TintColor = (Color)Engine.SkinManager.Dic["List_OwnerDrawTint"];
                    }
                    else
                        image = Talretec.Controls.Image.CreateNullImage(Engine, IMAGE_WIDTH, IMAGE_HEIGHT);
                }
                Add(new ItemData(captions[i] as string, image));
                // Both parameter sets are disposed on every iteration, whether or not Invoke
                // succeeded.
                xcp.Dispose();
                pResult.Dispose(); pResult = null;
            }
        }
        #endregion
    }

}
