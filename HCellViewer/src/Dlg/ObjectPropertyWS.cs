/*
 * Binds the controls of an object property workspace to small helper objects and sends their edits
 * to HclDlgApp.ActorManager. When Initialized fires, OnInitialized creates one helper per editor:
 * six gradient editors, three pairs of stretch-offset and tile sets, and one watermark group. It
 * fills each helper with controls found by id, mostly searched inside a named tab item, and then
 * subscribes each helper's handlers. The handlers either edit the stop array held by a
 * GradationSlider or pick a widget set, then call ActorManager.Run on that control. Dispose
 * removes the same delegates through UnregisterEvent and drops the references, and Update clears
 * the UI helper's cached parameters before refreshing while the workspace is shown.
 */
using System;
using System.Windows;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Foundation.Interface;

namespace Hcl.Dlg
{
    /// <summary>
    /// Each field holds a helper object rather than bare controls, so each editor's handlers reach
    /// their sibling controls through the helper instance they are bound to. Tabs reuse identical
    /// control ids, so the separate helper instances are what keep one tab's editing apart from
    /// another's.
    /// </summary>
    public class ObjectPropertyWS : WorkspaceItem
    {
        /// <summary>
        /// Fill and outline gradient helpers. Each is created in OnInitialized and filled by
        /// InitGradationControls, which picks the helper by matching the tab item's Id.
        /// </summary>
        GradientControlSet m_FillGradientControlSet;
        GradientControlSet m_OutlineGradientControlSet;
        /// <summary>
        /// Text and text-outline gradient helpers. They are filled the same way from
        /// IDC_TextGradationTabItem and IDC_TextOutlineGradationTabItem.
        /// </summary>
        GradientControlSet m_TextGradientControlSet;
        GradientControlSet m_TextOutlineGradientControlSet;

        /// <summary>
        /// Stretch-offset and tile helpers for the fill image tab. m_TileCheck decides which of the
        /// two parent widget sets m_TileCheck_Commanding sends to the actor manager.
        /// </summary>
        OffsetRectControlSet m_ImageOffsetRectControlSet;
        TileControlSet m_ImageTileControlSet;
        Check m_TileCheck;

        /// <summary>
        /// Stretch-offset and tile helpers for the text fill image tab. They are found with the
        /// same ids as the fill image set but searched inside a different tab. m_TextTileCheck
        /// chooses between them.
        /// </summary>
        OffsetRectControlSet m_TextImageOffsetRectControlSet;
        TileControlSet m_TextImageTileControlSet;
        Check m_TextTileCheck;

        /// <summary>
        /// Watermark helper. Its check mirrors whether the brightness and contrast sliders sit on
        /// one fixed pair of values.
        /// </summary>
        WaterMarkControlSet m_WaterMarkControlSet;

        /// <summary>
        /// Marker fill and marker outline gradient helpers. They are wired exactly like the other
        /// four gradient helpers.
        /// </summary>
        GradientControlSet m_MarkerFillGradientControlSet;
        GradientControlSet m_MarkerOutlineGradientControlSet;

        /// <summary>
        /// Marker image stretch-offset and tile helpers. m_MarkerTileCheck chooses between them.
        /// </summary>
        OffsetRectControlSet m_MarkerImageOffsetRectControlSet;
        TileControlSet m_MarkerImageTileControlSet;
        Check m_MarkerTileCheck;

        /// <summary>
        /// Set once the first Dispose call has finished, so that any later call returns at once.
        /// </summary>
        bool disposed;

        /// <summary>
        /// The base class receives the shared HclDlgApp.ControlEngine. All control lookup and event
        /// wiring waits until Initialized fires, because the constructor only registers
        /// OnInitialized.
        /// </summary>
        public ObjectPropertyWS() : base(HclDlgApp.ControlEngine)
        {
            this.Initialized += new EventHandler(OnInitialized);
        }
        /// <summary>
        /// Finds the nine gradient widgets inside the given tab and copies them into the helper
        /// whose tab Id matches. Every gradient tab uses the same control ids, so the search is
        /// scoped to tabItem to tell one tab's controls from another's. An Id that matches none of
        /// the six leaves every helper unchanged. A widget that is not found stays null through the
        /// as-cast until OnInitialized subscribes to it. tabItem must be non-null, because Find is
        /// called on it before any Id check.
        /// </summary>
        void InitGradationControls(TabItem tabItem)
        {
            // The second argument to Find is passed as true for every lookup in this file. Each
            // result is narrowed with as, so a control of another type also yields null rather
            // than throwing.
            GradationSlider gradationSlider = tabItem.Find("IDC_GradationSlider", true) as GradationSlider;
            Combo gradientStopsCombo = tabItem.Find("IDC_GradationStopsCombo", true) as Combo;
            Spin gradientPositionSpin = tabItem.Find("IDC_GradationPosition", true) as Spin;
            ColorButton gradientColorButton = tabItem.Find("IDC_GradationStopColor", true) as ColorButton;
            ColorPicker gradientColorPicker = tabItem.Find("IDC_GradationStopColorPicker", true) as ColorPicker;
            Slider gradientTransparancySlider = tabItem.Find("IDC_GradientStopTransparencySlider", true) as Slider;
            Spin gradientTransparancySpin = tabItem.Find("IDC_GradientStopTransparencySpin", true) as Spin;
            Button gradientAddStop = tabItem.Find("IDC_GradationAddStop", true) as Button;
            Button gradientDeleteStop = tabItem.Find("IDC_GradationDeleteStop", true) as Button;

            // The six Id tests are separate ifs rather than else-ifs. A tab Id equals at most one
            // of these strings, so exactly one block runs for a known tab.
            if (tabItem.Id == "IDC_FillGradationTabItem")
            {
                // All nine fields are assigned together so the helper's handlers and
                // UpdateControls see one tab's complete set. UpdateControls writes to the color
                // button, even though no handler is attached to it.
                m_FillGradientControlSet.gradationSlider = gradationSlider;
                m_FillGradientControlSet.gradientStopsCombo = gradientStopsCombo;
                m_FillGradientControlSet.gradientPositionSpin = gradientPositionSpin;
                m_FillGradientControlSet.gradientColorButton = gradientColorButton;
                m_FillGradientControlSet.gradientColorPicker = gradientColorPicker;
                m_FillGradientControlSet.gradientTransparancySlider = gradientTransparancySlider;
                m_FillGradientControlSet.gradientTransparancySpin = gradientTransparancySpin;
                m_FillGradientControlSet.gradientAddStop = gradientAddStop;
                m_FillGradientControlSet.gradientDeleteStop = gradientDeleteStop;
            }
            // Outline tab: the same nine assignments as the fill block, into the outline helper.
            if (tabItem.Id == "IDC_OutlineGradationTabItem")
            {
                m_OutlineGradientControlSet.gradationSlider = gradationSlider;
                m_OutlineGradientControlSet.gradientStopsCombo = gradientStopsCombo;
                m_OutlineGradientControlSet.gradientPositionSpin = gradientPositionSpin;
                m_OutlineGradientControlSet.gradientColorButton = gradientColorButton;
                m_OutlineGradientControlSet.gradientColorPicker = gradientColorPicker;
                m_OutlineGradientControlSet.gradientTransparancySlider = gradientTransparancySlider;
                m_OutlineGradientControlSet.gradientTransparancySpin = gradientTransparancySpin;
                m_OutlineGradientControlSet.gradientAddStop = gradientAddStop;
                m_OutlineGradientControlSet.gradientDeleteStop = gradientDeleteStop;
            }
            // Text fill tab: the same nine assignments, into the text helper.
            if (tabItem.Id == "IDC_TextGradationTabItem")
            {
                m_TextGradientControlSet.gradationSlider = gradationSlider;
                m_TextGradientControlSet.gradientStopsCombo = gradientStopsCombo;
                m_TextGradientControlSet.gradientPositionSpin = gradientPositionSpin;
                m_TextGradientControlSet.gradientColorButton = gradientColorButton;
                m_TextGradientControlSet.gradientColorPicker = gradientColorPicker;
                m_TextGradientControlSet.gradientTransparancySlider = gradientTransparancySlider;
                m_TextGradientControlSet.gradientTransparancySpin = gradientTransparancySpin;
                m_TextGradientControlSet.gradientAddStop = gradientAddStop;
                m_TextGradientControlSet.gradientDeleteStop = gradientDeleteStop;
            }

            // Text outline tab: the same nine assignments, into the text-outline helper.
            if (tabItem.Id == "IDC_TextOutlineGradationTabItem")
            {
                m_TextOutlineGradientControlSet.gradationSlider = gradationSlider;
                m_TextOutlineGradientControlSet.gradientStopsCombo = gradientStopsCombo;
                m_TextOutlineGradientControlSet.gradientPositionSpin = gradientPositionSpin;
                m_TextOutlineGradientControlSet.gradientColorButton = gradientColorButton;
                m_TextOutlineGradientControlSet.gradientColorPicker = gradientColorPicker;
                m_TextOutlineGradientControlSet.gradientTransparancySlider = gradientTransparancySlider;
                m_TextOutlineGradientControlSet.gradientTransparancySpin = gradientTransparancySpin;
                m_TextOutlineGradientControlSet.gradientAddStop = gradientAddStop;
                m_TextOutlineGradientControlSet.gradientDeleteStop = gradientDeleteStop;
            }

            // Marker fill tab: the same nine assignments, into the marker fill helper.
            if (tabItem.Id == "IDC_MarkerFillGradationTabItem")
            {
                m_MarkerFillGradientControlSet.gradationSlider = gradationSlider;
                m_MarkerFillGradientControlSet.gradientStopsCombo = gradientStopsCombo;
                m_MarkerFillGradientControlSet.gradientPositionSpin = gradientPositionSpin;
                m_MarkerFillGradientControlSet.gradientColorButton = gradientColorButton;
                m_MarkerFillGradientControlSet.gradientColorPicker = gradientColorPicker;
                m_MarkerFillGradientControlSet.gradientTransparancySlider = gradientTransparancySlider;
                m_MarkerFillGradientControlSet.gradientTransparancySpin = gradientTransparancySpin;
                m_MarkerFillGradientControlSet.gradientAddStop = gradientAddStop;
                m_MarkerFillGradientControlSet.gradientDeleteStop = gradientDeleteStop;
            }
            // Marker outline tab: the same nine assignments, into the marker outline helper.
            if (tabItem.Id == "IDC_MarkerOutlineGradationTabItem")
            {
                m_MarkerOutlineGradientControlSet.gradationSlider = gradationSlider;
                m_MarkerOutlineGradientControlSet.gradientStopsCombo = gradientStopsCombo;
                m_MarkerOutlineGradientControlSet.gradientPositionSpin = gradientPositionSpin;
                m_MarkerOutlineGradientControlSet.gradientColorButton = gradientColorButton;
                m_MarkerOutlineGradientControlSet.gradientColorPicker = gradientColorPicker;
                m_MarkerOutlineGradientControlSet.gradientTransparancySlider = gradientTransparancySlider;
                m_MarkerOutlineGradientControlSet.gradientTransparancySpin = gradientTransparancySpin;
                m_MarkerOutlineGradientControlSet.gradientAddStop = gradientAddStop;
                m_MarkerOutlineGradientControlSet.gradientDeleteStop = gradientDeleteStop;
            }
        }

        /// <summary>
        /// Fills the fill-image stretch and tile helpers and m_TileCheck using the same ids that
        /// OnInitialized uses. Here every lookup starts from this workspace's own Find rather than
        /// from tabItem, which is not read. The fields written here are the same ones OnInitialized
        /// writes when it searches within IDC_FillImageTabItem.
        /// </summary>
        void InitImageTabControls(TabItem tabItem)
        {
            // The parent Linear is found first because the four stretch spins are searched inside
            // it. If it is not found, the next line throws NullReferenceException.
            m_ImageOffsetRectControlSet.parent = Find("IDC_StretchWidgetSet", true) as Linear;
            // The four edge spins all later share offsetSpin_Commanding, which sends only the
            // parent to the actor manager.
            m_ImageOffsetRectControlSet.left = m_ImageOffsetRectControlSet.parent.Find("IDC_StretchLeft", true) as Spin;
            m_ImageOffsetRectControlSet.right = m_ImageOffsetRectControlSet.parent.Find("IDC_StretchRight", true) as Spin;
            m_ImageOffsetRectControlSet.top = m_ImageOffsetRectControlSet.parent.Find("IDC_StretchTop", true) as Spin;
            m_ImageOffsetRectControlSet.bottom = m_ImageOffsetRectControlSet.parent.Find("IDC_StretchBottom", true) as Spin;

            // The tile parent is found first for the same reason as the stretch parent. Its
            // fourteen children are all searched inside it.
            m_ImageTileControlSet.parent = Find("IDC_TileWidgetSet", true) as Linear;
            // The nine alignment buttons form the 3 by 3 grid that tileAlignButton_Commanding
            // treats as one single-choice group.
            m_ImageTileControlSet.alignLeftTop = m_ImageTileControlSet.parent.Find("IDC_TileLeftTop", true) as Button;
            m_ImageTileControlSet.alignTop = m_ImageTileControlSet.parent.Find("IDC_TileTop", true) as Button;
            m_ImageTileControlSet.alignRightTop = m_ImageTileControlSet.parent.Find("IDC_TileRightTop", true) as Button;
            m_ImageTileControlSet.alignLeft = m_ImageTileControlSet.parent.Find("IDC_TileLeft", true) as Button;
            m_ImageTileControlSet.alignCenter = m_ImageTileControlSet.parent.Find("IDC_TileCenter", true) as Button;
            m_ImageTileControlSet.alignRight = m_ImageTileControlSet.parent.Find("IDC_TileRight", true) as Button;
            m_ImageTileControlSet.alignLeftBottom = m_ImageTileControlSet.parent.Find("IDC_TileLeftBottom", true) as Button;
            m_ImageTileControlSet.alignBottom = m_ImageTileControlSet.parent.Find("IDC_TileBottom", true) as Button;
            m_ImageTileControlSet.alignRightBottom = m_ImageTileControlSet.parent.Find("IDC_TileRightBottom", true) as Button;
            // The offset and scale spins share tileSpin_Commanding. The symmetry combo has its own
            // handler.
            m_ImageTileControlSet.offsetX = m_ImageTileControlSet.parent.Find("IDC_TileOffsetX", true) as Spin;
            m_ImageTileControlSet.offsetY = m_ImageTileControlSet.parent.Find("IDC_TileOffsetY", true) as Spin;
            m_ImageTileControlSet.scaleX = m_ImageTileControlSet.parent.Find("IDC_TileScaleX", true) as Spin;
            m_ImageTileControlSet.scaleY = m_ImageTileControlSet.parent.Find("IDC_TileScaleY", true) as Spin;
            m_ImageTileControlSet.tileSymmetry = m_ImageTileControlSet.parent.Find("IDC_TileSymmetry", true) as Combo;

            // The tile style check chooses between the two parent sets, so it is stored beside
            // them.
            m_TileCheck = this.Find("IDC_ImageBrushTileStyle", true) as Check;
        }

        /// <summary>
        /// Runs cleanup once only. UnregisterEvent must run before the fields are cleared, because
        /// it reaches every control through those fields. base.Dispose is called on both the
        /// disposing and finalizer paths. disposed is set only after base.Dispose returns, so an
        /// exception from the base leaves the object able to retry.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A repeat call returns here and does not reach base.Dispose again.
            if (disposed) return;
            // Event removal and field clearing touch managed objects, so they happen only on the
            // disposing path.
            if (disposing)
            {
                // This must come before the nulling below. Once a field is null, UnregisterEvent
                // skips its group and those delegates stay attached to the controls.
                UnregisterEvent();

                // Clearing the helpers drops this workspace's references to the controls and to
                // the helper instances that the control delegates target.
                m_FillGradientControlSet = null;
                m_OutlineGradientControlSet = null;
                m_TextGradientControlSet = null;
                m_TextOutlineGradientControlSet = null;
                m_ImageOffsetRectControlSet = null;
                m_ImageTileControlSet = null;
                m_TileCheck = null;
                m_WaterMarkControlSet = null;
                m_MarkerFillGradientControlSet = null;
                m_MarkerOutlineGradientControlSet = null;
                m_MarkerImageOffsetRectControlSet = null;
                m_MarkerImageTileControlSet = null;
                m_MarkerTileCheck = null;
            }
            // The base class does its own cleanup after this class has detached its handlers.
            base.Dispose(disposing);
            disposed = true;
        }
        /// <summary>
        /// Removes each delegate that OnInitialized added. A new delegate built from the same
        /// instance and method of the same delegate type compares equal to the subscribed one, so
        /// -= removes it even though it is a different object. Each group is guarded by a null
        /// check on its helper, so disposing before Initialized has fired removes only the
        /// Initialized handler. Inside a group every control is dereferenced, so all of that
        /// helper's fields must have been found.
        /// </summary>
        private void UnregisterEvent()
        {
            // After this line OnInitialized no longer runs for this instance, even if Initialized
            // is raised again.
            this.Initialized -= new EventHandler(OnInitialized);
            if(m_FillGradientControlSet != null)
            {
                // The delegate type must be the same SelectionChangedEventHandler used when
                // subscribing, because delegates of different types never compare equal. The
                // gradient color button has no line here because nothing was subscribed to it.
                m_FillGradientControlSet.gradationSlider.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(m_FillGradientControlSet.gradationSlider_SelectionChanged);
                m_FillGradientControlSet.gradientStopsCombo.Commanding -= new EventHandler(m_FillGradientControlSet.gradientStopsCombo_Commanding);
                m_FillGradientControlSet.gradientPositionSpin.Commanding -= new EventHandler(m_FillGradientControlSet.gradientPositionSpin_Commanding);
                m_FillGradientControlSet.gradientColorPicker.CurrentColorChanged -= new EventHandler(m_FillGradientControlSet.gradientColorPicker_CurrentColorChanged);	
                m_FillGradientControlSet.gradientTransparancySlider.Commanding -= new EventHandler(m_FillGradientControlSet.gradientTransparancySlider_Commanding);
                m_FillGradientControlSet.gradientTransparancySpin.Commanding -= new EventHandler(m_FillGradientControlSet.gradientTransparancySpin_Commanding);
                m_FillGradientControlSet.gradientAddStop.Commanding -= new EventHandler(m_FillGradientControlSet.gradientAddStopButton_Commanding);
                m_FillGradientControlSet.gradientDeleteStop.Commanding -= new EventHandler(m_FillGradientControlSet.gradientDeleteStopButton_Commanding);
            }
            // Outline gradient group. The eight removals mirror the eight subscriptions made for
            // this helper.
            if (m_OutlineGradientControlSet != null)
            {
                m_OutlineGradientControlSet.gradationSlider.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(m_OutlineGradientControlSet.gradationSlider_SelectionChanged);
                m_OutlineGradientControlSet.gradientStopsCombo.Commanding -= new EventHandler(m_OutlineGradientControlSet.gradientStopsCombo_Commanding);
                m_OutlineGradientControlSet.gradientPositionSpin.Commanding -= new EventHandler(m_OutlineGradientControlSet.gradientPositionSpin_Commanding);
                m_OutlineGradientControlSet.gradientColorPicker.CurrentColorChanged -= new EventHandler(m_OutlineGradientControlSet.gradientColorPicker_CurrentColorChanged);
                m_OutlineGradientControlSet.gradientTransparancySlider.Commanding -= new EventHandler(m_OutlineGradientControlSet.gradientTransparancySlider_Commanding);
                m_OutlineGradientControlSet.gradientTransparancySpin.Commanding -= new EventHandler(m_OutlineGradientControlSet.gradientTransparancySpin_Commanding);
                m_OutlineGradientControlSet.gradientAddStop.Commanding -= new EventHandler(m_OutlineGradientControlSet.gradientAddStopButton_Commanding);
                m_OutlineGradientControlSet.gradientDeleteStop.Commanding -= new EventHandler(m_OutlineGradientControlSet.gradientDeleteStopButton_Commanding);
            }
            // Text gradient group.
            if(m_TextGradientControlSet != null)
            {
                m_TextGradientControlSet.gradationSlider.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(m_TextGradientControlSet.gradationSlider_SelectionChanged);
                m_TextGradientControlSet.gradientStopsCombo.Commanding -= new EventHandler(m_TextGradientControlSet.gradientStopsCombo_Commanding);
                m_TextGradientControlSet.gradientPositionSpin.Commanding -= new EventHandler(m_TextGradientControlSet.gradientPositionSpin_Commanding);
                m_TextGradientControlSet.gradientColorPicker.CurrentColorChanged -= new EventHandler(m_TextGradientControlSet.gradientColorPicker_CurrentColorChanged);
                m_TextGradientControlSet.gradientTransparancySlider.Commanding -= new EventHandler(m_TextGradientControlSet.gradientTransparancySlider_Commanding);
                m_TextGradientControlSet.gradientTransparancySpin.Commanding -= new EventHandler(m_TextGradientControlSet.gradientTransparancySpin_Commanding);
                m_TextGradientControlSet.gradientAddStop.Commanding -= new EventHandler(m_TextGradientControlSet.gradientAddStopButton_Commanding);
                m_TextGradientControlSet.gradientDeleteStop.Commanding -= new EventHandler(m_TextGradientControlSet.gradientDeleteStopButton_Commanding);
            }
            // Text outline gradient group.
            if(m_TextOutlineGradientControlSet != null)
            {
                m_TextOutlineGradientControlSet.gradationSlider.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(m_TextOutlineGradientControlSet.gradationSlider_SelectionChanged);
                m_TextOutlineGradientControlSet.gradientStopsCombo.Commanding -= new EventHandler(m_TextOutlineGradientControlSet.gradientStopsCombo_Commanding);
                m_TextOutlineGradientControlSet.gradientPositionSpin.Commanding -= new EventHandler(m_TextOutlineGradientControlSet.gradientPositionSpin_Commanding);
                m_TextOutlineGradientControlSet.gradientColorPicker.CurrentColorChanged -= new EventHandler(m_TextOutlineGradientControlSet.gradientColorPicker_CurrentColorChanged);
                m_TextOutlineGradientControlSet.gradientTransparancySlider.Commanding -= new EventHandler(m_TextOutlineGradientControlSet.gradientTransparancySlider_Commanding);
                m_TextOutlineGradientControlSet.gradientTransparancySpin.Commanding -= new EventHandler(m_TextOutlineGradientControlSet.gradientTransparancySpin_Commanding);
                m_TextOutlineGradientControlSet.gradientAddStop.Commanding -= new EventHandler(m_TextOutlineGradientControlSet.gradientAddStopButton_Commanding);
                m_TextOutlineGradientControlSet.gradientDeleteStop.Commanding -= new EventHandler(m_TextOutlineGradientControlSet.gradientDeleteStopButton_Commanding);
            }
            // All four spins were subscribed to the same helper method, so each spin needs its own
            // removal.
            if(m_ImageOffsetRectControlSet != null)
            {
                m_ImageOffsetRectControlSet.left.Commanding -= new EventHandler(m_ImageOffsetRectControlSet.offsetSpin_Commanding);
                m_ImageOffsetRectControlSet.right.Commanding -= new EventHandler(m_ImageOffsetRectControlSet.offsetSpin_Commanding);
                m_ImageOffsetRectControlSet.top.Commanding -= new EventHandler(m_ImageOffsetRectControlSet.offsetSpin_Commanding);
                m_ImageOffsetRectControlSet.bottom.Commanding -= new EventHandler(m_ImageOffsetRectControlSet.offsetSpin_Commanding);
            }
            // The nine alignment buttons share tileAlignButton_Commanding. The four spins share
            // tileSpin_Commanding. The combo has its own handler.
            if(m_ImageTileControlSet != null)
            {
                m_ImageTileControlSet.alignLeftTop.Commanding -= new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
                m_ImageTileControlSet.alignTop.Commanding -= new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
                m_ImageTileControlSet.alignRightTop.Commanding -= new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
                m_ImageTileControlSet.alignLeft.Commanding -= new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
                m_ImageTileControlSet.alignCenter.Commanding -= new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
                m_ImageTileControlSet.alignRight.Commanding -= new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
                m_ImageTileControlSet.alignLeftBottom.Commanding -= new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
                m_ImageTileControlSet.alignBottom.Commanding -= new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
                m_ImageTileControlSet.alignRightBottom.Commanding -= new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
                m_ImageTileControlSet.offsetX.Commanding -= new EventHandler(m_ImageTileControlSet.tileSpin_Commanding);
                m_ImageTileControlSet.offsetY.Commanding -= new EventHandler(m_ImageTileControlSet.tileSpin_Commanding);
                m_ImageTileControlSet.scaleX.Commanding -= new EventHandler(m_ImageTileControlSet.tileSpin_Commanding);
                m_ImageTileControlSet.scaleY.Commanding -= new EventHandler(m_ImageTileControlSet.tileSpin_Commanding);
                m_ImageTileControlSet.tileSymmetry.Commanding -= new EventHandler(m_ImageTileControlSet.tileSymmetryCombo_Commanding);
            }
            // The tile checks are held directly, not inside a helper, and their handlers are
            // methods of this workspace. Removing them therefore uses this instance as the
            // delegate target.
            if(m_TileCheck != null)
            {
                m_TileCheck.Commanding -= new EventHandler(m_TileCheck_Commanding);
            }
            // Text image stretch spins, mirroring the fill image group.
            if(m_TextImageOffsetRectControlSet != null)
            {
                m_TextImageOffsetRectControlSet.left.Commanding -= new EventHandler(m_TextImageOffsetRectControlSet.offsetSpin_Commanding);
                m_TextImageOffsetRectControlSet.right.Commanding -= new EventHandler(m_TextImageOffsetRectControlSet.offsetSpin_Commanding);
                m_TextImageOffsetRectControlSet.top.Commanding -= new EventHandler(m_TextImageOffsetRectControlSet.offsetSpin_Commanding);
                m_TextImageOffsetRectControlSet.bottom.Commanding -= new EventHandler(m_TextImageOffsetRectControlSet.offsetSpin_Commanding);
            }
            // Text image tile widgets, mirroring the fill image group.
            if(m_TextImageTileControlSet != null)
            {
                m_TextImageTileControlSet.alignLeftTop.Commanding -= new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
                m_TextImageTileControlSet.alignTop.Commanding -= new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
                m_TextImageTileControlSet.alignRightTop.Commanding -= new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
                m_TextImageTileControlSet.alignLeft.Commanding -= new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
                m_TextImageTileControlSet.alignCenter.Commanding -= new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
                m_TextImageTileControlSet.alignRight.Commanding -= new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
                m_TextImageTileControlSet.alignLeftBottom.Commanding -= new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
                m_TextImageTileControlSet.alignBottom.Commanding -= new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
                m_TextImageTileControlSet.alignRightBottom.Commanding -= new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
                m_TextImageTileControlSet.offsetX.Commanding -= new EventHandler(m_TextImageTileControlSet.tileSpin_Commanding);
                m_TextImageTileControlSet.offsetY.Commanding -= new EventHandler(m_TextImageTileControlSet.tileSpin_Commanding);
                m_TextImageTileControlSet.scaleX.Commanding -= new EventHandler(m_TextImageTileControlSet.tileSpin_Commanding);
                m_TextImageTileControlSet.scaleY.Commanding -= new EventHandler(m_TextImageTileControlSet.tileSpin_Commanding);
                m_TextImageTileControlSet.tileSymmetry.Commanding -= new EventHandler(m_TextImageTileControlSet.tileSymmetryCombo_Commanding);
            }
            // The text tile check's handler is private to this class, and the removal must name
            // that same method.
            if(m_TextTileCheck != null)
            {
                m_TextTileCheck.Commanding -= new EventHandler(m_TextTileCheck_Commanding);
            }

            // All five watermark controls were subscribed to one helper method, so each is removed
            // separately.
            if(m_WaterMarkControlSet != null)
            {
                m_WaterMarkControlSet.brightnessSlider.Commanding -= new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);
                m_WaterMarkControlSet.brightnessSpin.Commanding -= new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);
                m_WaterMarkControlSet.contrastSlider.Commanding -= new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);
                m_WaterMarkControlSet.contrastSpin.Commanding -= new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);
                m_WaterMarkControlSet.watermarkEffect.Commanding -= new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);
            }

            // Marker fill gradient group.
            if(m_MarkerFillGradientControlSet != null)
            {
                m_MarkerFillGradientControlSet.gradationSlider.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(m_MarkerFillGradientControlSet.gradationSlider_SelectionChanged);
                m_MarkerFillGradientControlSet.gradientStopsCombo.Commanding -= new EventHandler(m_MarkerFillGradientControlSet.gradientStopsCombo_Commanding);
                m_MarkerFillGradientControlSet.gradientPositionSpin.Commanding -= new EventHandler(m_MarkerFillGradientControlSet.gradientPositionSpin_Commanding);
                m_MarkerFillGradientControlSet.gradientColorPicker.CurrentColorChanged -= new EventHandler(m_MarkerFillGradientControlSet.gradientColorPicker_CurrentColorChanged);	
                m_MarkerFillGradientControlSet.gradientTransparancySlider.Commanding -= new EventHandler(m_MarkerFillGradientControlSet.gradientTransparancySlider_Commanding);
                m_MarkerFillGradientControlSet.gradientTransparancySpin.Commanding -= new EventHandler(m_MarkerFillGradientControlSet.gradientTransparancySpin_Commanding);
                m_MarkerFillGradientControlSet.gradientAddStop.Commanding -= new EventHandler(m_MarkerFillGradientControlSet.gradientAddStopButton_Commanding);
                m_MarkerFillGradientControlSet.gradientDeleteStop.Commanding -= new EventHandler(m_MarkerFillGradientControlSet.gradientDeleteStopButton_Commanding);
            }
            // Marker outline gradient group.
            if (m_MarkerOutlineGradientControlSet != null)
            {
                m_MarkerOutlineGradientControlSet.gradationSlider.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(m_MarkerOutlineGradientControlSet.gradationSlider_SelectionChanged);
                m_MarkerOutlineGradientControlSet.gradientStopsCombo.Commanding -= new EventHandler(m_MarkerOutlineGradientControlSet.gradientStopsCombo_Commanding);
                m_MarkerOutlineGradientControlSet.gradientPositionSpin.Commanding -= new EventHandler(m_MarkerOutlineGradientControlSet.gradientPositionSpin_Commanding);
                m_MarkerOutlineGradientControlSet.gradientColorPicker.CurrentColorChanged -= new EventHandler(m_MarkerOutlineGradientControlSet.gradientColorPicker_CurrentColorChanged);
                m_MarkerOutlineGradientControlSet.gradientTransparancySlider.Commanding -= new EventHandler(m_MarkerOutlineGradientControlSet.gradientTransparancySlider_Commanding);
                m_MarkerOutlineGradientControlSet.gradientTransparancySpin.Commanding -= new EventHandler(m_MarkerOutlineGradientControlSet.gradientTransparancySpin_Commanding);
                m_MarkerOutlineGradientControlSet.gradientAddStop.Commanding -= new EventHandler(m_MarkerOutlineGradientControlSet.gradientAddStopButton_Commanding);
                m_MarkerOutlineGradientControlSet.gradientDeleteStop.Commanding -= new EventHandler(m_MarkerOutlineGradientControlSet.gradientDeleteStopButton_Commanding);
            }
            // Marker image stretch spins.
            if (m_MarkerImageOffsetRectControlSet != null)
            {
                m_MarkerImageOffsetRectControlSet.left.Commanding -= new EventHandler(m_MarkerImageOffsetRectControlSet.offsetSpin_Commanding);
                m_MarkerImageOffsetRectControlSet.right.Commanding -= new EventHandler(m_MarkerImageOffsetRectControlSet.offsetSpin_Commanding);
                m_MarkerImageOffsetRectControlSet.top.Commanding -= new EventHandler(m_MarkerImageOffsetRectControlSet.offsetSpin_Commanding);
                m_MarkerImageOffsetRectControlSet.bottom.Commanding -= new EventHandler(m_MarkerImageOffsetRectControlSet.offsetSpin_Commanding);
            }
            // Marker image tile widgets.
            if (m_MarkerImageTileControlSet != null)
            {
                m_MarkerImageTileControlSet.alignLeftTop.Commanding -= new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
                m_MarkerImageTileControlSet.alignTop.Commanding -= new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
                m_MarkerImageTileControlSet.alignRightTop.Commanding -= new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
                m_MarkerImageTileControlSet.alignLeft.Commanding -= new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
                m_MarkerImageTileControlSet.alignCenter.Commanding -= new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
                m_MarkerImageTileControlSet.alignRight.Commanding -= new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
                m_MarkerImageTileControlSet.alignLeftBottom.Commanding -= new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
                m_MarkerImageTileControlSet.alignBottom.Commanding -= new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
                m_MarkerImageTileControlSet.alignRightBottom.Commanding -= new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
                m_MarkerImageTileControlSet.offsetX.Commanding -= new EventHandler(m_MarkerImageTileControlSet.tileSpin_Commanding);
                m_MarkerImageTileControlSet.offsetY.Commanding -= new EventHandler(m_MarkerImageTileControlSet.tileSpin_Commanding);
                m_MarkerImageTileControlSet.scaleX.Commanding -= new EventHandler(m_MarkerImageTileControlSet.tileSpin_Commanding);
                m_MarkerImageTileControlSet.scaleY.Commanding -= new EventHandler(m_MarkerImageTileControlSet.tileSpin_Commanding);
                m_MarkerImageTileControlSet.tileSymmetry.Commanding -= new EventHandler(m_MarkerImageTileControlSet.tileSymmetryCombo_Commanding);
            }
            // Marker tile check, the last subscription made by OnInitialized.
            if (m_MarkerTileCheck != null)
            {
                m_MarkerTileCheck.Commanding -= new EventHandler(m_MarkerTileCheck_Commanding);
            }
        }

        /// <summary>
        /// Builds and wires everything in a fixed order. It creates the helpers, binds the gradient
        /// tabs through InitGradationControls, finds the watermark and image-tab controls, and only
        /// then attaches handlers. Attaching comes last because every += dereferences a control
        /// field. An id that is not found leaves a null, and the first subscription on it throws
        /// NullReferenceException, which ends the wiring at that point.
        /// </summary>
        void OnInitialized(object sender, EventArgs e)
        {
            // The helpers must exist before InitGradationControls runs, because it assigns into
            // their fields without creating them. The three tile check fields are not created
            // here; they receive the Check controls found below.
            m_FillGradientControlSet = new GradientControlSet();
            m_OutlineGradientControlSet = new GradientControlSet();
            m_TextGradientControlSet = new GradientControlSet();
            m_TextOutlineGradientControlSet = new GradientControlSet();
            m_ImageOffsetRectControlSet = new OffsetRectControlSet();
            m_ImageTileControlSet = new TileControlSet();
            m_TextImageOffsetRectControlSet = new OffsetRectControlSet();
            m_TextImageTileControlSet = new TileControlSet();
            m_WaterMarkControlSet = new WaterMarkControlSet();
            m_MarkerFillGradientControlSet = new GradientControlSet();
            m_MarkerOutlineGradientControlSet = new GradientControlSet();
            m_MarkerImageOffsetRectControlSet = new OffsetRectControlSet();
            m_MarkerImageTileControlSet = new TileControlSet();

            // Each gradient tab is found from the workspace root and then searched internally. The
            // order of these calls does not matter, because each one fills a different helper.
            TabItem IDC_TextGradationTabItem = Find("IDC_TextGradationTabItem", true) as TabItem;
            InitGradationControls(IDC_TextGradationTabItem);

            // Text outline tab, bound to m_TextOutlineGradientControlSet by its Id.
            TabItem IDC_TextOutlineGradationTabItem = Find("IDC_TextOutlineGradationTabItem", true) as TabItem;
            InitGradationControls(IDC_TextOutlineGradationTabItem);
            
            // Fill and outline tabs are bound after the text tabs. Each call touches only its own
            // helper.
            TabItem IDC_FillGradationTabItem = Find("IDC_FillGradationTabItem", true) as TabItem;
            InitGradationControls(IDC_FillGradationTabItem);

            TabItem IDC_OutlineGradationTabItem = Find("IDC_OutlineGradationTabItem", true) as TabItem;
            InitGradationControls(IDC_OutlineGradationTabItem);

            // The image tabs are only looked up here. Their widget sets are searched inside them
            // further down, which keeps the three tabs' identically named controls apart.
            TabItem IDC_FillImageTabItem = Find("IDC_FillImageTabItem", true) as TabItem;

            TabItem IDC_TextFillImageTabItem = Find("IDC_TextFillImageTabItem", true) as TabItem;


            // The marker gradient tabs go through the same Id-matched path as the other four.
            TabItem IDC_MarkerFillGradationTabItem = Find("IDC_MarkerFillGradationTabItem", true) as TabItem;
            InitGradationControls(IDC_MarkerFillGradationTabItem);
            TabItem IDC_MarkerOutlineGradationTabItem = Find("IDC_MarkerOutlineGradationTabItem", true) as TabItem;
            InitGradationControls(IDC_MarkerOutlineGradationTabItem);
            // The marker image tab is used below as the search root for the third stretch and tile
            // pair.
            TabItem IDC_MarkerFillImageTabItem = Find("IDC_MarkerFillImageTabItem", true) as TabItem;

            // The watermark controls are searched inside the picture handler panel rather than a
            // tab. If the panel is not found, the next line throws.
            Panel IDC_PictureHandler = Find("IDC_PictureHandler", true) as Panel;
            // Brightness and contrast each have a slider and a spin. The watermark handler reads
            // only the two sliders.
            m_WaterMarkControlSet.brightnessSlider = IDC_PictureHandler.Find("IDC_BrightnessSlider", true) as Slider;
            m_WaterMarkControlSet.brightnessSpin = IDC_PictureHandler.Find("IDC_BrightnessSpin", true) as Spin;
            m_WaterMarkControlSet.contrastSlider = IDC_PictureHandler.Find("IDC_ContrastSlider", true) as Slider;
            m_WaterMarkControlSet.contrastSpin = IDC_PictureHandler.Find("IDC_ContrastSpin", true) as Spin;
            // The watermark check is written by the handler and also raises into it. The handler
            // ignores that event unless the sender implements ITalretecNumberEditable.
            m_WaterMarkControlSet.watermarkEffect = IDC_PictureHandler.Find("IDC_WaterMark", true) as Check;

            // Fill image tab: the stretch spins come from IDC_StretchWidgetSet and the tile
            // widgets from IDC_TileWidgetSet, both found inside IDC_FillImageTabItem. These two
            // parent Linear objects are what the handlers later pass to ActorManager.Run.
            m_ImageOffsetRectControlSet.parent = IDC_FillImageTabItem.Find("IDC_StretchWidgetSet", true) as Linear;
            m_ImageOffsetRectControlSet.left = m_ImageOffsetRectControlSet.parent.Find("IDC_StretchLeft", true) as Spin;
            m_ImageOffsetRectControlSet.right = m_ImageOffsetRectControlSet.parent.Find("IDC_StretchRight", true) as Spin;
            m_ImageOffsetRectControlSet.top = m_ImageOffsetRectControlSet.parent.Find("IDC_StretchTop", true) as Spin;
            m_ImageOffsetRectControlSet.bottom = m_ImageOffsetRectControlSet.parent.Find("IDC_StretchBottom", true) as Spin;

            // Tile widgets for the fill image tab, found within that tab's own tile widget set.
            m_ImageTileControlSet.parent = IDC_FillImageTabItem.Find("IDC_TileWidgetSet", true) as Linear;
            m_ImageTileControlSet.alignLeftTop = m_ImageTileControlSet.parent.Find("IDC_TileLeftTop", true) as Button;
            m_ImageTileControlSet.alignTop = m_ImageTileControlSet.parent.Find("IDC_TileTop", true) as Button;
            m_ImageTileControlSet.alignRightTop = m_ImageTileControlSet.parent.Find("IDC_TileRightTop", true) as Button;
            m_ImageTileControlSet.alignLeft = m_ImageTileControlSet.parent.Find("IDC_TileLeft", true) as Button;
            m_ImageTileControlSet.alignCenter = m_ImageTileControlSet.parent.Find("IDC_TileCenter", true) as Button;
            m_ImageTileControlSet.alignRight = m_ImageTileControlSet.parent.Find("IDC_TileRight", true) as Button;
            m_ImageTileControlSet.alignLeftBottom = m_ImageTileControlSet.parent.Find("IDC_TileLeftBottom", true) as Button;
            m_ImageTileControlSet.alignBottom = m_ImageTileControlSet.parent.Find("IDC_TileBottom", true) as Button;
            m_ImageTileControlSet.alignRightBottom = m_ImageTileControlSet.parent.Find("IDC_TileRightBottom", true) as Button;
            m_ImageTileControlSet.offsetX = m_ImageTileControlSet.parent.Find("IDC_TileOffsetX", true) as Spin;
            m_ImageTileControlSet.offsetY = m_ImageTileControlSet.parent.Find("IDC_TileOffsetY", true) as Spin;
            m_ImageTileControlSet.scaleX = m_ImageTileControlSet.parent.Find("IDC_TileScaleX", true) as Spin;
            m_ImageTileControlSet.scaleY = m_ImageTileControlSet.parent.Find("IDC_TileScaleY", true) as Spin;
            m_ImageTileControlSet.tileSymmetry = m_ImageTileControlSet.parent.Find("IDC_TileSymmetry", true) as Combo;

            // The tile style check is searched within the same tab, so each tab's check drives
            // only its own pair of widget sets.
            m_TileCheck = IDC_FillImageTabItem.Find("IDC_ImageBrushTileStyle", true) as Check;

           

            // Text fill image tab: the same ids as the fill image tab, searched inside
            // IDC_TextFillImageTabItem, filling the text helpers.
            m_TextImageOffsetRectControlSet.parent = IDC_TextFillImageTabItem.Find("IDC_StretchWidgetSet", true) as Linear;
            m_TextImageOffsetRectControlSet.left = m_TextImageOffsetRectControlSet.parent.Find("IDC_StretchLeft", true) as Spin;
            m_TextImageOffsetRectControlSet.right = m_TextImageOffsetRectControlSet.parent.Find("IDC_StretchRight", true) as Spin;
            m_TextImageOffsetRectControlSet.top = m_TextImageOffsetRectControlSet.parent.Find("IDC_StretchTop", true) as Spin;
            m_TextImageOffsetRectControlSet.bottom = m_TextImageOffsetRectControlSet.parent.Find("IDC_StretchBottom", true) as Spin;

            // Tile widgets for the text fill image tab.
            m_TextImageTileControlSet.parent = IDC_TextFillImageTabItem.Find("IDC_TileWidgetSet", true) as Linear;
            m_TextImageTileControlSet.alignLeftTop = m_TextImageTileControlSet.parent.Find("IDC_TileLeftTop", true) as Button;
            m_TextImageTileControlSet.alignTop = m_TextImageTileControlSet.parent.Find("IDC_TileTop", true) as Button;
            m_TextImageTileControlSet.alignRightTop = m_TextImageTileControlSet.parent.Find("IDC_TileRightTop", true) as Button;
            m_TextImageTileControlSet.alignLeft = m_TextImageTileControlSet.parent.Find("IDC_TileLeft", true) as Button;
            m_TextImageTileControlSet.alignCenter = m_TextImageTileControlSet.parent.Find("IDC_TileCenter", true) as Button;
            m_TextImageTileControlSet.alignRight = m_TextImageTileControlSet.parent.Find("IDC_TileRight", true) as Button;
            m_TextImageTileControlSet.alignLeftBottom = m_TextImageTileControlSet.parent.Find("IDC_TileLeftBottom", true) as Button;
            m_TextImageTileControlSet.alignBottom = m_TextImageTileControlSet.parent.Find("IDC_TileBottom", true) as Button;
            m_TextImageTileControlSet.alignRightBottom = m_TextImageTileControlSet.parent.Find("IDC_TileRightBottom", true) as Button;
            m_TextImageTileControlSet.offsetX = m_TextImageTileControlSet.parent.Find("IDC_TileOffsetX", true) as Spin;
            m_TextImageTileControlSet.offsetY = m_TextImageTileControlSet.parent.Find("IDC_TileOffsetY", true) as Spin;
            m_TextImageTileControlSet.scaleX = m_TextImageTileControlSet.parent.Find("IDC_TileScaleX", true) as Spin;
            m_TextImageTileControlSet.scaleY = m_TextImageTileControlSet.parent.Find("IDC_TileScaleY", true) as Spin;
            m_TextImageTileControlSet.tileSymmetry = m_TextImageTileControlSet.parent.Find("IDC_TileSymmetry", true) as Combo;

            // The text tab's own tile style check.
            m_TextTileCheck = IDC_TextFillImageTabItem.Find("IDC_ImageBrushTileStyle", true) as Check;

            // Marker fill image tab: the same ids again, searched inside
            // IDC_MarkerFillImageTabItem.
            m_MarkerImageOffsetRectControlSet.parent = IDC_MarkerFillImageTabItem.Find("IDC_StretchWidgetSet", true) as Linear;
            m_MarkerImageOffsetRectControlSet.left = m_MarkerImageOffsetRectControlSet.parent.Find("IDC_StretchLeft", true) as Spin;
            m_MarkerImageOffsetRectControlSet.right = m_MarkerImageOffsetRectControlSet.parent.Find("IDC_StretchRight", true) as Spin;
            m_MarkerImageOffsetRectControlSet.top = m_MarkerImageOffsetRectControlSet.parent.Find("IDC_StretchTop", true) as Spin;
            m_MarkerImageOffsetRectControlSet.bottom = m_MarkerImageOffsetRectControlSet.parent.Find("IDC_StretchBottom", true) as Spin;

            // Tile widgets for the marker fill image tab.
            m_MarkerImageTileControlSet.parent = IDC_MarkerFillImageTabItem.Find("IDC_TileWidgetSet", true) as Linear;
            m_MarkerImageTileControlSet.alignLeftTop = m_MarkerImageTileControlSet.parent.Find("IDC_TileLeftTop", true) as Button;
            m_MarkerImageTileControlSet.alignTop = m_MarkerImageTileControlSet.parent.Find("IDC_TileTop", true) as Button;
            m_MarkerImageTileControlSet.alignRightTop = m_MarkerImageTileControlSet.parent.Find("IDC_TileRightTop", true) as Button;
            m_MarkerImageTileControlSet.alignLeft = m_MarkerImageTileControlSet.parent.Find("IDC_TileLeft", true) as Button;
            m_MarkerImageTileControlSet.alignCenter = m_MarkerImageTileControlSet.parent.Find("IDC_TileCenter", true) as Button;
            m_MarkerImageTileControlSet.alignRight = m_MarkerImageTileControlSet.parent.Find("IDC_TileRight", true) as Button;
            m_MarkerImageTileControlSet.alignLeftBottom = m_MarkerImageTileControlSet.parent.Find("IDC_TileLeftBottom", true) as Button;
            m_MarkerImageTileControlSet.alignBottom = m_MarkerImageTileControlSet.parent.Find("IDC_TileBottom", true) as Button;
            m_MarkerImageTileControlSet.alignRightBottom = m_MarkerImageTileControlSet.parent.Find("IDC_TileRightBottom", true) as Button;
            m_MarkerImageTileControlSet.offsetX = m_MarkerImageTileControlSet.parent.Find("IDC_TileOffsetX", true) as Spin;
            m_MarkerImageTileControlSet.offsetY = m_MarkerImageTileControlSet.parent.Find("IDC_TileOffsetY", true) as Spin;
            m_MarkerImageTileControlSet.scaleX = m_MarkerImageTileControlSet.parent.Find("IDC_TileScaleX", true) as Spin;
            m_MarkerImageTileControlSet.scaleY = m_MarkerImageTileControlSet.parent.Find("IDC_TileScaleY", true) as Spin;
            m_MarkerImageTileControlSet.tileSymmetry = m_MarkerImageTileControlSet.parent.Find("IDC_TileSymmetry", true) as Combo;

            // The marker tab's own tile style check. This is the last lookup before the handlers
            // are attached.
            m_MarkerTileCheck = IDC_MarkerFillImageTabItem.Find("IDC_ImageBrushTileStyle", true) as Check;

            // Each gradient helper subscribes its own methods, so an event from one tab's controls
            // only touches that helper's slider and stops. The color picker raises
            // CurrentColorChanged rather than Commanding, and the color button gets no handler.
            m_FillGradientControlSet.gradationSlider.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(m_FillGradientControlSet.gradationSlider_SelectionChanged);
            m_FillGradientControlSet.gradientStopsCombo.Commanding += new EventHandler(m_FillGradientControlSet.gradientStopsCombo_Commanding);
            m_FillGradientControlSet.gradientPositionSpin.Commanding += new EventHandler(m_FillGradientControlSet.gradientPositionSpin_Commanding);
            m_FillGradientControlSet.gradientColorPicker.CurrentColorChanged += new EventHandler(m_FillGradientControlSet.gradientColorPicker_CurrentColorChanged);
            m_FillGradientControlSet.gradientTransparancySlider.Commanding += new EventHandler(m_FillGradientControlSet.gradientTransparancySlider_Commanding);
            m_FillGradientControlSet.gradientTransparancySpin.Commanding += new EventHandler(m_FillGradientControlSet.gradientTransparancySpin_Commanding);
            m_FillGradientControlSet.gradientAddStop.Commanding += new EventHandler(m_FillGradientControlSet.gradientAddStopButton_Commanding);
            m_FillGradientControlSet.gradientDeleteStop.Commanding += new EventHandler(m_FillGradientControlSet.gradientDeleteStopButton_Commanding);

            // Outline gradient handlers, bound to the outline helper instance.
            m_OutlineGradientControlSet.gradationSlider.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(m_OutlineGradientControlSet.gradationSlider_SelectionChanged);
            m_OutlineGradientControlSet.gradientStopsCombo.Commanding += new EventHandler(m_OutlineGradientControlSet.gradientStopsCombo_Commanding);
            m_OutlineGradientControlSet.gradientPositionSpin.Commanding += new EventHandler(m_OutlineGradientControlSet.gradientPositionSpin_Commanding);
            m_OutlineGradientControlSet.gradientColorPicker.CurrentColorChanged += new EventHandler(m_OutlineGradientControlSet.gradientColorPicker_CurrentColorChanged);
            m_OutlineGradientControlSet.gradientTransparancySlider.Commanding += new EventHandler(m_OutlineGradientControlSet.gradientTransparancySlider_Commanding);
            m_OutlineGradientControlSet.gradientTransparancySpin.Commanding += new EventHandler(m_OutlineGradientControlSet.gradientTransparancySpin_Commanding);
            m_OutlineGradientControlSet.gradientAddStop.Commanding += new EventHandler(m_OutlineGradientControlSet.gradientAddStopButton_Commanding);
            m_OutlineGradientControlSet.gradientDeleteStop.Commanding += new EventHandler(m_OutlineGradientControlSet.gradientDeleteStopButton_Commanding);

            // Text gradient handlers.
            m_TextGradientControlSet.gradationSlider.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(m_TextGradientControlSet.gradationSlider_SelectionChanged);
            m_TextGradientControlSet.gradientStopsCombo.Commanding += new EventHandler(m_TextGradientControlSet.gradientStopsCombo_Commanding);
            m_TextGradientControlSet.gradientPositionSpin.Commanding += new EventHandler(m_TextGradientControlSet.gradientPositionSpin_Commanding);
            m_TextGradientControlSet.gradientColorPicker.CurrentColorChanged += new EventHandler(m_TextGradientControlSet.gradientColorPicker_CurrentColorChanged);
            m_TextGradientControlSet.gradientTransparancySlider.Commanding += new EventHandler(m_TextGradientControlSet.gradientTransparancySlider_Commanding);
            m_TextGradientControlSet.gradientTransparancySpin.Commanding += new EventHandler(m_TextGradientControlSet.gradientTransparancySpin_Commanding);
            m_TextGradientControlSet.gradientAddStop.Commanding += new EventHandler(m_TextGradientControlSet.gradientAddStopButton_Commanding);
            m_TextGradientControlSet.gradientDeleteStop.Commanding += new EventHandler(m_TextGradientControlSet.gradientDeleteStopButton_Commanding);

            // Text outline gradient handlers.
            m_TextOutlineGradientControlSet.gradationSlider.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(m_TextOutlineGradientControlSet.gradationSlider_SelectionChanged);
            m_TextOutlineGradientControlSet.gradientStopsCombo.Commanding += new EventHandler(m_TextOutlineGradientControlSet.gradientStopsCombo_Commanding);
            m_TextOutlineGradientControlSet.gradientPositionSpin.Commanding += new EventHandler(m_TextOutlineGradientControlSet.gradientPositionSpin_Commanding);
            m_TextOutlineGradientControlSet.gradientColorPicker.CurrentColorChanged += new EventHandler(m_TextOutlineGradientControlSet.gradientColorPicker_CurrentColorChanged);
            m_TextOutlineGradientControlSet.gradientTransparancySlider.Commanding += new EventHandler(m_TextOutlineGradientControlSet.gradientTransparancySlider_Commanding);
            m_TextOutlineGradientControlSet.gradientTransparancySpin.Commanding += new EventHandler(m_TextOutlineGradientControlSet.gradientTransparancySpin_Commanding);
            m_TextOutlineGradientControlSet.gradientAddStop.Commanding += new EventHandler(m_TextOutlineGradientControlSet.gradientAddStopButton_Commanding);
            m_TextOutlineGradientControlSet.gradientDeleteStop.Commanding += new EventHandler(m_TextOutlineGradientControlSet.gradientDeleteStopButton_Commanding);

            // All four stretch spins run the same handler, which sends the whole parent set to the
            // actor manager.
            m_ImageOffsetRectControlSet.left.Commanding += new EventHandler(m_ImageOffsetRectControlSet.offsetSpin_Commanding);
            m_ImageOffsetRectControlSet.right.Commanding += new EventHandler(m_ImageOffsetRectControlSet.offsetSpin_Commanding);
            m_ImageOffsetRectControlSet.top.Commanding += new EventHandler(m_ImageOffsetRectControlSet.offsetSpin_Commanding);
            m_ImageOffsetRectControlSet.bottom.Commanding += new EventHandler(m_ImageOffsetRectControlSet.offsetSpin_Commanding);
            // All nine alignment buttons share tileAlignButton_Commanding, and the four spins
            // share tileSpin_Commanding. These handlers tell the controls apart only through
            // sender, or not at all.
            m_ImageTileControlSet.alignLeftTop.Commanding += new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
            m_ImageTileControlSet.alignTop.Commanding += new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
            m_ImageTileControlSet.alignRightTop.Commanding += new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
            m_ImageTileControlSet.alignLeft.Commanding += new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
            m_ImageTileControlSet.alignCenter.Commanding += new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
            m_ImageTileControlSet.alignRight.Commanding += new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
            m_ImageTileControlSet.alignLeftBottom.Commanding += new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
            m_ImageTileControlSet.alignBottom.Commanding += new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
            m_ImageTileControlSet.alignRightBottom.Commanding += new EventHandler(m_ImageTileControlSet.tileAlignButton_Commanding);
            m_ImageTileControlSet.offsetX.Commanding += new EventHandler(m_ImageTileControlSet.tileSpin_Commanding);
            m_ImageTileControlSet.offsetY.Commanding += new EventHandler(m_ImageTileControlSet.tileSpin_Commanding);
            m_ImageTileControlSet.scaleX.Commanding += new EventHandler(m_ImageTileControlSet.tileSpin_Commanding);
            m_ImageTileControlSet.scaleY.Commanding += new EventHandler(m_ImageTileControlSet.tileSpin_Commanding);
            m_ImageTileControlSet.tileSymmetry.Commanding += new EventHandler(m_ImageTileControlSet.tileSymmetryCombo_Commanding);

            // m_TileCheck's handler lives on the workspace rather than on a helper, because it
            // chooses between two helpers.
            m_TileCheck.Commanding += new EventHandler(m_TileCheck_Commanding);

            // Text image stretch spins, bound to the text offset helper.
            m_TextImageOffsetRectControlSet.left.Commanding += new EventHandler(m_TextImageOffsetRectControlSet.offsetSpin_Commanding);
            m_TextImageOffsetRectControlSet.right.Commanding += new EventHandler(m_TextImageOffsetRectControlSet.offsetSpin_Commanding);
            m_TextImageOffsetRectControlSet.top.Commanding += new EventHandler(m_TextImageOffsetRectControlSet.offsetSpin_Commanding);
            m_TextImageOffsetRectControlSet.bottom.Commanding += new EventHandler(m_TextImageOffsetRectControlSet.offsetSpin_Commanding);
            // Text image tile widgets, bound to the text tile helper.
            m_TextImageTileControlSet.alignLeftTop.Commanding += new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
            m_TextImageTileControlSet.alignTop.Commanding += new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
            m_TextImageTileControlSet.alignRightTop.Commanding += new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
            m_TextImageTileControlSet.alignLeft.Commanding += new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
            m_TextImageTileControlSet.alignCenter.Commanding += new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
            m_TextImageTileControlSet.alignRight.Commanding += new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
            m_TextImageTileControlSet.alignLeftBottom.Commanding += new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
            m_TextImageTileControlSet.alignBottom.Commanding += new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
            m_TextImageTileControlSet.alignRightBottom.Commanding += new EventHandler(m_TextImageTileControlSet.tileAlignButton_Commanding);
            m_TextImageTileControlSet.offsetX.Commanding += new EventHandler(m_TextImageTileControlSet.tileSpin_Commanding);
            m_TextImageTileControlSet.offsetY.Commanding += new EventHandler(m_TextImageTileControlSet.tileSpin_Commanding);
            m_TextImageTileControlSet.scaleX.Commanding += new EventHandler(m_TextImageTileControlSet.tileSpin_Commanding);
            m_TextImageTileControlSet.scaleY.Commanding += new EventHandler(m_TextImageTileControlSet.tileSpin_Commanding);
            m_TextImageTileControlSet.tileSymmetry.Commanding += new EventHandler(m_TextImageTileControlSet.tileSymmetryCombo_Commanding);


            // The text tile check's handler chooses between the text stretch and tile sets.
            m_TextTileCheck.Commanding += new EventHandler(m_TextTileCheck_Commanding);

            // The sliders, spins and check all raise into one handler, which filters the events by
            // sender type.
            m_WaterMarkControlSet.brightnessSlider.Commanding += new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);
            m_WaterMarkControlSet.brightnessSpin.Commanding += new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);
            m_WaterMarkControlSet.contrastSlider.Commanding += new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);
            m_WaterMarkControlSet.contrastSpin.Commanding += new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);
            m_WaterMarkControlSet.watermarkEffect.Commanding += new EventHandler(m_WaterMarkControlSet.waterMarkControlSet_Commanding);

            // Marker fill gradient handlers.
            m_MarkerFillGradientControlSet.gradationSlider.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(m_MarkerFillGradientControlSet.gradationSlider_SelectionChanged);
            m_MarkerFillGradientControlSet.gradientStopsCombo.Commanding += new EventHandler(m_MarkerFillGradientControlSet.gradientStopsCombo_Commanding);
            m_MarkerFillGradientControlSet.gradientPositionSpin.Commanding += new EventHandler(m_MarkerFillGradientControlSet.gradientPositionSpin_Commanding);
            m_MarkerFillGradientControlSet.gradientColorPicker.CurrentColorChanged += new EventHandler(m_MarkerFillGradientControlSet.gradientColorPicker_CurrentColorChanged);
            m_MarkerFillGradientControlSet.gradientTransparancySlider.Commanding += new EventHandler(m_MarkerFillGradientControlSet.gradientTransparancySlider_Commanding);
            m_MarkerFillGradientControlSet.gradientTransparancySpin.Commanding += new EventHandler(m_MarkerFillGradientControlSet.gradientTransparancySpin_Commanding);
            m_MarkerFillGradientControlSet.gradientAddStop.Commanding += new EventHandler(m_MarkerFillGradientControlSet.gradientAddStopButton_Commanding);
            m_MarkerFillGradientControlSet.gradientDeleteStop.Commanding += new EventHandler(m_MarkerFillGradientControlSet.gradientDeleteStopButton_Commanding);

            // Marker outline gradient handlers.
            m_MarkerOutlineGradientControlSet.gradationSlider.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(m_MarkerOutlineGradientControlSet.gradationSlider_SelectionChanged);
            m_MarkerOutlineGradientControlSet.gradientStopsCombo.Commanding += new EventHandler(m_MarkerOutlineGradientControlSet.gradientStopsCombo_Commanding);
            m_MarkerOutlineGradientControlSet.gradientPositionSpin.Commanding += new EventHandler(m_MarkerOutlineGradientControlSet.gradientPositionSpin_Commanding);
            m_MarkerOutlineGradientControlSet.gradientColorPicker.CurrentColorChanged += new EventHandler(m_MarkerOutlineGradientControlSet.gradientColorPicker_CurrentColorChanged);
            m_MarkerOutlineGradientControlSet.gradientTransparancySlider.Commanding += new EventHandler(m_MarkerOutlineGradientControlSet.gradientTransparancySlider_Commanding);
            m_MarkerOutlineGradientControlSet.gradientTransparancySpin.Commanding += new EventHandler(m_MarkerOutlineGradientControlSet.gradientTransparancySpin_Commanding);
            m_MarkerOutlineGradientControlSet.gradientAddStop.Commanding += new EventHandler(m_MarkerOutlineGradientControlSet.gradientAddStopButton_Commanding);
            m_MarkerOutlineGradientControlSet.gradientDeleteStop.Commanding += new EventHandler(m_MarkerOutlineGradientControlSet.gradientDeleteStopButton_Commanding);

            // Marker image stretch spins.
            m_MarkerImageOffsetRectControlSet.left.Commanding += new EventHandler(m_MarkerImageOffsetRectControlSet.offsetSpin_Commanding);
            m_MarkerImageOffsetRectControlSet.right.Commanding += new EventHandler(m_MarkerImageOffsetRectControlSet.offsetSpin_Commanding);
            m_MarkerImageOffsetRectControlSet.top.Commanding += new EventHandler(m_MarkerImageOffsetRectControlSet.offsetSpin_Commanding);
            m_MarkerImageOffsetRectControlSet.bottom.Commanding += new EventHandler(m_MarkerImageOffsetRectControlSet.offsetSpin_Commanding);
            // Marker image tile widgets.
            m_MarkerImageTileControlSet.alignLeftTop.Commanding += new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
            m_MarkerImageTileControlSet.alignTop.Commanding += new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
            m_MarkerImageTileControlSet.alignRightTop.Commanding += new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
            m_MarkerImageTileControlSet.alignLeft.Commanding += new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
            m_MarkerImageTileControlSet.alignCenter.Commanding += new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
            m_MarkerImageTileControlSet.alignRight.Commanding += new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
            m_MarkerImageTileControlSet.alignLeftBottom.Commanding += new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
            m_MarkerImageTileControlSet.alignBottom.Commanding += new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
            m_MarkerImageTileControlSet.alignRightBottom.Commanding += new EventHandler(m_MarkerImageTileControlSet.tileAlignButton_Commanding);
            m_MarkerImageTileControlSet.offsetX.Commanding += new EventHandler(m_MarkerImageTileControlSet.tileSpin_Commanding);
            m_MarkerImageTileControlSet.offsetY.Commanding += new EventHandler(m_MarkerImageTileControlSet.tileSpin_Commanding);
            m_MarkerImageTileControlSet.scaleX.Commanding += new EventHandler(m_MarkerImageTileControlSet.tileSpin_Commanding);
            m_MarkerImageTileControlSet.scaleY.Commanding += new EventHandler(m_MarkerImageTileControlSet.tileSpin_Commanding);
            m_MarkerImageTileControlSet.tileSymmetry.Commanding += new EventHandler(m_MarkerImageTileControlSet.tileSymmetryCombo_Commanding);

            // Marker tile check. After this line every helper's controls are live.
            m_MarkerTileCheck.Commanding += new EventHandler(m_MarkerTileCheck_Commanding);
        }

        /// <summary>
        /// Runs the tile widget set when the check is on and the stretch widget set otherwise, so
        /// only the active layout goes to ActorManager.Run. Any IsChecked value other than true
        /// takes the stretch branch. When Run reports true, focus returns to the main view. The
        /// text and marker variants below ignore Run's result and never move focus.
        /// </summary>
        public void m_TileCheck_Commanding(object sender, System.EventArgs e)
        {
            bool ret = false;
            // Example: a checked box runs m_ImageTileControlSet.parent, and an unchecked one runs
            // m_ImageOffsetRectControlSet.parent.
            if (m_TileCheck.IsChecked == true) ret = HclDlgApp.ActorManager.Run(m_ImageTileControlSet.parent);
            else ret = HclDlgApp.ActorManager.Run(m_ImageOffsetRectControlSet.parent);
            // Focus moves only after a Run that returned true.
            if (ret == true) HclApp.Instance.Current.SetFocusMainView();
        }

        /// <summary>
        /// Text tab version of the tile check handler. It runs the chosen set and discards Run's
        /// result.
        /// </summary>
        private void m_TextTileCheck_Commanding(object sender, System.EventArgs e)
        {
            if (m_TextTileCheck.IsChecked == true) HclDlgApp.ActorManager.Run(m_TextImageTileControlSet.parent);
            else HclDlgApp.ActorManager.Run(m_TextImageOffsetRectControlSet.parent);
        }

        /// <summary>
        /// Marker tab version of the tile check handler, with the same choice of set and no focus
        /// change.
        /// </summary>
        private void m_MarkerTileCheck_Commanding(object sender, System.EventArgs e)
        {
            if (m_MarkerTileCheck.IsChecked == true) HclDlgApp.ActorManager.Run(m_MarkerImageTileControlSet.parent);
            else HclDlgApp.ActorManager.Run(m_MarkerImageOffsetRectControlSet.parent);
        }

        /// <summary>
        /// Groups the brightness and contrast controls with the watermark check, so that the check
        /// can follow the slider values.
        /// </summary>
        public class WaterMarkControlSet
        {
            /// <summary>
            /// The brightness slider's value is compared against the preset. The spin is only
            /// subscribed, not read.
            /// </summary>
            public Slider brightnessSlider;
            public Spin brightnessSpin;

            /// <summary>
            /// The contrast slider's value is compared against the preset.
            /// </summary>
            public Slider contrastSlider;
            public Spin contrastSpin;

            /// <summary>
            /// Written by the handler whenever a number editor raises Commanding.
            /// </summary>
            public Check watermarkEffect;

            /// <summary>
            /// Reacts only when the sender implements ITalretecNumberEditable. For those senders it
            /// sets the check exactly when both sliders sit on the preset pair. The spins are not
            /// read, so the result follows the slider values at the moment of the event.
            /// </summary>
            public void waterMarkControlSet_Commanding(object sender, System.EventArgs e)
            {
                if (sender is ITalretecNumberEditable)
                {

                    // Example: brightness 70 with contrast -50 checks the box, while brightness 70
                    // with contrast -49 clears it. The test is exact equality, so a value close to
                    // the preset still counts as off.
                    if (brightnessSlider.Value == 70 && contrastSlider.Value == -50) watermarkEffect.IsChecked = true;
                    else watermarkEffect.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Holds one tab's four stretch spins and their Linear parent. The handler passes the
        /// parent set, not the spin that changed, to ActorManager.Run.
        /// </summary>
        public class OffsetRectControlSet
        {
            /// <summary>
            /// parent is the object sent to the actor manager, and the four spins are searched
            /// inside it.
            /// </summary>
            public Linear parent;
            public Spin left;
            public Spin right;
            public Spin top;
            public Spin bottom;

            /// <summary>
            /// Shared by all four edge spins. Run's result is discarded, and focus is left
            /// unchanged.
            /// </summary>
            public void offsetSpin_Commanding(object sender, System.EventArgs e)
            {
                HclDlgApp.ActorManager.Run(parent);
            }
        }

        /// <summary>
        /// Holds one tab's tile widgets and their Linear parent. All three handlers pass that
        /// parent to ActorManager.Run.
        /// </summary>
        public class TileControlSet
        {
            /// <summary>
            /// The tile set's parent is run by every handler in this class.
            /// </summary>
            public Linear parent;
            public Button alignLeftTop;
            public Button alignTop;
            public Button alignRightTop;
            public Button alignLeft;
            public Button alignCenter;
            public Button alignRight;
            public Button alignLeftBottom;
            public Button alignBottom;
            public Button alignRightBottom;
            /// <summary>
            /// The offset and scale spins share tileSpin_Commanding.
            /// </summary>
            public Spin offsetX;
            public Spin offsetY;
            public Spin scaleX;
            public Spin scaleY;
            /// <summary>
            /// The symmetry combo runs the parent and restores focus on success.
            /// </summary>
            public Combo tileSymmetry;

            /// <summary>
            /// Makes the nine alignment buttons behave as one single-choice group: all are cleared,
            /// then the sender is checked. sender must be a Talretec Button, because otherwise the
            /// as-cast yields null and the assignment throws. Focus returns to the main view only
            /// when Run returns true.
            /// </summary>
            public void tileAlignButton_Commanding(object sender, System.EventArgs e)
            {
                // Every button is cleared before the sender is checked, so exactly one button
                // stays checked, including when the sender was already checked.
                alignLeftTop.IsChecked = false;
                alignTop.IsChecked = false;
                alignRightTop.IsChecked = false;
                alignLeft.IsChecked = false;
                alignCenter.IsChecked = false;
                alignRight.IsChecked = false;
                alignLeftBottom.IsChecked = false;
                alignBottom.IsChecked = false;
                alignRightBottom.IsChecked = false;

                (sender as Talretec.Controls.Widgets.Button).IsChecked = true;

                // The parent Linear is run after the checked state is set, so the new alignment is
                // already visible on the buttons when the actor runs.
                if (HclDlgApp.ActorManager.Run(parent) == true) HclApp.Instance.Current.SetFocusMainView();
            }

            /// <summary>
            /// For a Spin sender, clears IsFocusToMain on the parent's command before the parent is
            /// run. The align and symmetry handlers instead call SetFocusMainView themselves after
            /// a successful Run.
            /// </summary>
            public void tileSpin_Commanding(object sender, System.EventArgs e)
            {
                // The null checks guard only the flag change. Run is called with parent either
                // way. A non-null CommandRef must be an HclCommand, or the as-cast yields null and
                // the assignment throws.
                if (sender is Spin)
                    if (parent != null && parent.CommandRef != null)
                        (parent.CommandRef as HclCommand).IsFocusToMain = false;

                // Run's result is not checked here, so this handler never moves focus itself.
                HclDlgApp.ActorManager.Run(parent);
            }

            /// <summary>
            /// Runs the parent after a symmetry change and restores main-view focus when Run
            /// reports true.
            /// </summary>
            public void tileSymmetryCombo_Commanding(object sender, System.EventArgs e)
            {
                if (HclDlgApp.ActorManager.Run(parent) == true) HclApp.Instance.Current.SetFocusMainView();
            }
        }

        /// <summary>
        /// One tab's gradient editor. The GradationSlider holds the stop array, and the combo's
        /// SelectedIndex names the stop being edited. The remaining controls show or edit that
        /// stop's offset, color and alpha. Edits update the slider's array first and then call
        /// ActorManager.Run on the slider.
        /// </summary>
        public class GradientControlSet
        {
            /// <summary>
            /// Holds the stop array that GetGradientStops returns and is the object passed to
            /// ActorManager.Run.
            /// </summary>
            public GradationSlider gradationSlider;
            /// <summary>
            /// Its SelectedIndex is the stop index every edit handler uses, so it must point at an
            /// existing stop.
            /// </summary>
            public Combo gradientStopsCombo;
            public Spin gradientPositionSpin;
            /// <summary>
            /// Written only by UpdateControls. No event is subscribed on it.
            /// </summary>
            public ColorButton gradientColorButton;
            public ColorPicker gradientColorPicker;
            public Slider gradientTransparancySlider;
            public Spin gradientTransparancySpin;
            public Button gradientAddStop;
            public Button gradientDeleteStop;

            /// <summary>
            /// Copies one stop into the editing controls. stopIndex must lie within the stop array;
            /// -1, or a value at or past its length, throws IndexOutOfRangeException.
            /// </summary>
            private void UpdateControls(int stopIndex)
            {
                // The stop is read from the slider's current array, so the controls show whatever
                // the slider holds right now.
                GradientStopData data = gradationSlider.GetGradientStops()[stopIndex];
                // Offsets are stored as fractions and shown as percentages. For example, an offset
                // of 0.25 shows as 25.
                gradientPositionSpin.Value = data.Offset * 100.0;
                gradientColorButton.ColorInfo = data.ColorInfo;
                gradientColorPicker.CurrentColor = data.ColorInfo;
                // Alpha is shown on the slider first.
                gradientTransparancySlider.Value = data.Alpha;
                // The spin copies the slider rather than data.Alpha, so both controls show the
                // value the slider ends up holding.
                gradientTransparancySpin.Value = gradientTransparancySlider.Value;
            }
            /// <summary>
            /// Slider to combo: the selected stop index goes into the combo first, then the fields
            /// are refreshed for the same index.
            /// </summary>
            public void gradationSlider_SelectionChanged(object sender, System.Windows.RoutedEventArgs e)
            {
                // GetSelectedGradientStopIndex is read once here and again on the next line.
                gradientStopsCombo.SelectedIndex = gradationSlider.GetSelectedGradientStopIndex();
                UpdateControls(gradationSlider.GetSelectedGradientStopIndex());
            }

            /// <summary>
            /// Combo to slider, the reverse of the handler above. No actor is run, because
            /// selecting a stop changes no stop data.
            /// </summary>
            public void gradientStopsCombo_Commanding(object sender, System.EventArgs e)
            {
                // The slider's selection follows the combo before the fields are refreshed.
                gradationSlider.SetSelectedGradientStopIndex(gradientStopsCombo.SelectedIndex);
                // Focus returns to the main view before UpdateControls, rather than after a Run as
                // in the tile handlers.
                HclApp.Instance.Current.SetFocusMainView();
                UpdateControls(gradientStopsCombo.SelectedIndex);
            }

            /// <summary>
            /// Converts the spin's percentage back to a fraction and stores it in the stop that the
            /// combo has selected.
            /// </summary>
            public void gradientPositionSpin_Commanding(object sender, System.EventArgs e)
            {
                // The spin holds a percentage. Example: 40 becomes an offset of 0.4 below.
                double gradientPosition = gradientPositionSpin.Value;
                // The combo, not the slider, decides which stop is edited. An index of -1 throws
                // on the array access.
                int stopIndex = gradientStopsCombo.SelectedIndex;

                GradientStopData[] stops = gradationSlider.GetGradientStops();
                GradientStopData data = stops[stopIndex];
                // Writing data back into stops[stopIndex] keeps the array in step with the edit,
                // whether GradientStopData is a struct or a class.
                data.Offset = gradientPosition / 100.0;
                stops[stopIndex] = data;

                // For spin senders only, IsFocusToMain is cleared on the slider's command before
                // Run. A non-null CommandRef must be an HclCommand.
                if (sender is Spin)
                    if (gradationSlider.CommandRef != null)
                        (gradationSlider.CommandRef as HclCommand).IsFocusToMain = false;

                // The slider, which holds the edited stop array, is what the actor manager
                // receives.
                HclDlgApp.ActorManager.Run(gradationSlider);
            }

            /// <summary>
            /// Copies the picked color into the selected stop and runs the slider's actor. Offset
            /// and alpha keep their values. The color button is not updated here; it changes only
            /// through UpdateControls.
            /// </summary>
            public void gradientColorPicker_CurrentColorChanged(object sender, System.EventArgs e)
            {
                // The color is read from the picker's current value, not from the event arguments.
                ColorInfo colorInfo = gradientColorPicker.CurrentColor;
                int stopIndex = gradientStopsCombo.SelectedIndex;

                GradientStopData[] stops = gradationSlider.GetGradientStops();
                GradientStopData data = stops[stopIndex];
                data.ColorInfo = colorInfo;
                stops[stopIndex] = data;

                // Runs without any focus rule, unlike the spin handlers.
                HclDlgApp.ActorManager.Run(gradationSlider);
            }

            /// <summary>
            /// Writes the slider value into the selected stop's alpha and runs the actor. The
            /// transparency spin is not updated here; the two editors meet only through
            /// UpdateControls. The (byte) cast truncates toward zero, so 42.7 is stored as 42.
            /// </summary>
            public void gradientTransparancySlider_Commanding(object sender, System.EventArgs e)
            {
                double gradientTransparency = gradientTransparancySlider.Value;
                // Uses the same combo-selected index as the other edit handlers.
                int stopIndex = gradientStopsCombo.SelectedIndex;

                GradientStopData[] stops = gradationSlider.GetGradientStops();
                GradientStopData data = stops[stopIndex];
                // The slider runs from 0 to 100 (GradientStopActor divides by 100), so the value
                // fits the stop's byte alpha.
                data.Alpha = (byte)gradientTransparency;
                stops[stopIndex] = data;

                HclDlgApp.ActorManager.Run(gradationSlider);
            }

            /// <summary>
            /// The spin version of the transparency edit. It stores the same narrowed alpha and
            /// clears IsFocusToMain for spin senders before Run, like the position spin handler.
            /// </summary>
            public void gradientTransparancySpin_Commanding(object sender, System.EventArgs e)
            {
                // The value is read from the spin itself. The slider is left as it was until
                // UpdateControls runs again.
                double gradientTransparency = gradientTransparancySpin.Value;
                int stopIndex = gradientStopsCombo.SelectedIndex;

                GradientStopData[] stops = gradationSlider.GetGradientStops();
                GradientStopData data = stops[stopIndex];
                // Narrowed to the stop's byte alpha the same way as in the slider path, so both
                // editors write the same field.
                data.Alpha = (byte)gradientTransparency;
                stops[stopIndex] = data;

                if (sender is Spin)
                    if (gradationSlider.CommandRef != null)
                        (gradationSlider.CommandRef as HclCommand).IsFocusToMain = false;

                HclDlgApp.ActorManager.Run(gradationSlider);
            }

            /// <summary>
            /// Adds a stop through the slider and runs the actor, but only for Button senders. The
            /// combo and the field controls are not refreshed here.
            /// </summary>
            public void gradientAddStopButton_Commanding(object sender, System.EventArgs e)
            {
                if (sender is Button)
                {
                    // Where the new stop goes and what values it takes are decided inside
                    // AddGradientStop.
                    gradationSlider.AddGradientStop();
                    HclDlgApp.ActorManager.Run(gradationSlider);
                }
            }

            /// <summary>
            /// Removes a stop through the slider and runs the actor, but only for Button senders.
            /// The combo's index is not adjusted here.
            /// </summary>
            public void gradientDeleteStopButton_Commanding(object sender, System.EventArgs e)
            {
                if (sender is Button)
                {
                    // Which stop is removed is decided inside RemoveGradientStop.
                    gradationSlider.RemoveGradientStop();
                    HclDlgApp.ActorManager.Run(gradationSlider);
                }
            }
        }
        

        /// <summary>
        /// Refreshes only while the workspace is shown. Any other visibility, a null frame, or a
        /// null UI helper returns before base.Update, so in those cases the controls keep their
        /// current values.
        /// </summary>
        public override void Update(int flag)
        {
            if (this.Visibility == Talretec.Foundation.Interface.AttrType.Visibility.Show)
            {
                // The current frame supplies the UI helper whose cache is reset.
                HclFrame sheetFrame = HclApp.Instance.Current;
                if (sheetFrame == null)
                    return;

                HclAppModule.UIHelper uiHelper = sheetFrame.GetUIHelper();
                if (uiHelper == null)
                    return;

                // The cache reset comes before base.Update, so the base refresh runs only after
                // the cached parameter set is cleared.
                uiHelper.ResetCachedParameterSet();

                base.Update(flag);
            }
        }
    }
}
