/*
 * Reads tile alignment, offset, scale and mirroring from a panel of buttons, spins and a combo,
 * and applies them to the picture fill of the current frame. OnRun returns false if there is no
 * current frame or if the sender is not a Linear panel. The checked alignment button picks a code
 * from 0 to 8, offsets pass through unchanged, scales are divided by 100, and the combo index
 * picks a symmetry flag. All of these go into one picture set, which is wrapped in the SetId set
 * with the general-picture fill type, and the frame runs the action in actionID.
 */
using System;
using System.Windows;

namespace Hcl.Actor.Shape
{
    class ImageTileWidgetSetActor : Hcl.Actor.HclFrameActor
    {
        /// <summary>
        /// Action id for ExecuteSetAction. The constructor gives it a fixed value, and because it
        /// is protected a derived class can assign another.
        /// </summary>
        protected int actionID = -1;

        public ImageTileWidgetSetActor()
            : base()
        {
            this.actionID = 45448;
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HclFrame frame = Hcl.HclApp.Instance.Current;
            if (null == frame)
            {
                return false;
            }

            Talretec.Controls.Panels.Linear linear = args.Sender as Talretec.Controls.Panels.Linear;
            if (null == linear)
            {
                return false;
            }

            // Precondition: the panel must hold the nine alignment Buttons and the four Spins
            // under these names, since their properties are read directly. Only the symmetry combo
            // may be absent.
            Talretec.Controls.Widgets.Button btnTileLeftTop = linear.Find("IDC_TileLeftTop", true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button btnTileTop = linear.Find("IDC_TileTop", true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button btnTileRightTop = linear.Find("IDC_TileRightTop", true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button btnTileLeft = linear.Find("IDC_TileLeft", true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button btnTileCenter = linear.Find("IDC_TileCenter", true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button btnTileRight = linear.Find("IDC_TileRight", true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button btnTileLeftBottom = linear.Find("IDC_TileLeftBottom", true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button btnTileBottom = linear.Find("IDC_TileBottom", true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button btnTileRightBottom = linear.Find("IDC_TileRightBottom", true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Spin spTileOffsetX = linear.Find("IDC_TileOffsetX", true) as Talretec.Controls.Widgets.Spin;
            Talretec.Controls.Widgets.Spin spTileOffsetY = linear.Find("IDC_TileOffsetY", true) as Talretec.Controls.Widgets.Spin;
            Talretec.Controls.Widgets.Spin spTileScaleX = linear.Find("IDC_TileScaleX", true) as Talretec.Controls.Widgets.Spin;
            Talretec.Controls.Widgets.Spin spTileScaleY = linear.Find("IDC_TileScaleY", true) as Talretec.Controls.Widgets.Spin;
            Talretec.Controls.Widgets.Combo comboTileSymmetry = linear.Find("IDC_TileSymmetry", true) as Talretec.Controls.Widgets.Combo;

            // Alignment codes follow a 3 by 3 grid read row by row: the top row is 0 to 2, the
            // middle row 3 to 5 and the bottom row 6 to 8. Each check overwrites the previous
            // code, so when several buttons are checked the later one in this sequence wins; for
            // example, top and center both checked gives 4. If none is checked the code stays 0,
            // the same as left-top.
            UInt32 nAlign = 0;
            if (true == btnTileLeftTop.IsChecked)
            {
                nAlign = 0;
            }
            if (true == btnTileTop.IsChecked)
            {
                nAlign = 1;
            }
            if (true == btnTileRightTop.IsChecked)
            {
                nAlign = 2;
            }
            if (true == btnTileLeft.IsChecked)
            {
                nAlign = 3;
            }
            if (true == btnTileCenter.IsChecked)
            {
                nAlign = 4;
            }
            if (true == btnTileRight.IsChecked)
            {
                nAlign = 5;
            }
            if (true == btnTileLeftBottom.IsChecked)
            {
                nAlign = 6;
            }
            if (true == btnTileBottom.IsChecked)
            {
                nAlign = 7;
            }
            if (true == btnTileRightBottom.IsChecked)
            {
                nAlign = 8;
            }

            // Offsets are passed as lengths without scaling, while scales are divided by 100, so a
            // scale spin of 150 becomes 1.5f.
            float OffsetXValue = System.Convert.ToSingle(spTileOffsetX.Value);
            float OffsetYValue = System.Convert.ToSingle(spTileOffsetY.Value);

            float ScaleXValue = System.Convert.ToSingle(spTileScaleX.Value / 100);
            float ScaleYValue = System.Convert.ToSingle(spTileScaleY.Value / 100);

            // The value stored is the symmetry flag constant itself, not the combo index. A
            // missing combo, or an index outside 0 to 3 such as -1, leaves it at 0.
            uint nSymmetry = 0;
            if (null != comboTileSymmetry)
            {
                switch (comboTileSymmetry.SelectedIndex)
                {
                    case 0:
                        nSymmetry = (uint)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_TILE_SYMMTYPE_NONE;
                        break;
                    case 1:
                        nSymmetry = (uint)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_TILE_SYMMTYPE_XAXIS;
                        break;
                    case 2:
                        nSymmetry = (uint)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_TILE_SYMMTYPE_YAXIS;
                        break;
                    case 3:
                        nSymmetry = (uint)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_TILE_SYMMTYPE_XYAXIS;
                        break;
                    default:
                        break;
                }
            }

            BriraTor.TalretecParameterSet parameterSet = new BriraTor.TalretecParameterSet(SetId);

            // All six tile values go straight into this one picture-window set; no separate tile
            // sub-set is nested.
            BriraTor.TalretecParameterSet tileParameterSet = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.FillPictureWindow);
            tileParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_TILE_OFFSET_X, (int)HclAppModule.DVAL_TYPE.Length, OffsetXValue);
            tileParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_TILE_OFFSET_Y, (int)HclAppModule.DVAL_TYPE.Length, OffsetYValue);
            tileParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_TILE_SCALE_X, (int)HclAppModule.DVAL_TYPE.Amount, ScaleXValue);
            tileParameterSet.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_TILE_SCALE_Y, (int)HclAppModule.DVAL_TYPE.Amount, ScaleYValue);
            tileParameterSet.SetUInt((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_TILE_ALIGN, (int)HclAppModule.DataType.UShort, (uint)nAlign);
            tileParameterSet.SetUInt((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE_TILE_SYMMTYPE, (int)HclAppModule.DataType.UShort, (uint)nSymmetry);

            parameterSet.SetItemSet((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_PICTURE, tileParameterSet);
            parameterSet.SetUInt((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_FILL_FLTYPE, (int)HclAppModule.DataType.UShort, (uint)HclAppModule.ParameterType.GeneralPicture);
            bool result = frame.ExecuteSetAction(actionID, parameterSet);
            

            // Both sets are disposed only after ExecuteSetAction returns.
            tileParameterSet.Dispose();
            tileParameterSet = null;
            parameterSet.Dispose();
            parameterSet = null;

            return result;
        }
    }
}
