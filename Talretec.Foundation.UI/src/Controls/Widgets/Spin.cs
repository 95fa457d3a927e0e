/*
 * Builds on first use a DockPanel with an optional icon and caption on the left, two repeat
 * buttons on the right and a TextBox filling the rest, and keeps the number in cur between min and
 * max. Typed text goes through TryParse, which reads a leading number and an optional unit suffix
 * and converts between length units through points. Arrow keys and the buttons step the value by
 * Increase. All input ends in Commit, which clamps through Cur and runs OnCommanding only when the
 * value changed or a mixed value was replaced. ShowValue writes the formatted value back and does
 * nothing until the panel exists, so GetImpl shows it once the panel is built.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A number box with up and down buttons. The value is shown with its unit ("12.5 pt");
    /// typing a value in another length unit converts it unless IsFixedUnit. A committed change
    /// runs the command and raises Commanding.
    /// </summary>
    public class Spin : CommandingWidget, ITalretecRangeable
    {
        private DockPanel impl;
        private System.Windows.Controls.Image partLabelImage;
        private TextBlock partCaption;
        private TextBox partEdit;
        /// <summary>
        /// The defaults leave the value unbounded; setting Min or Max later does not clamp a cur
        /// that is already stored.
        /// </summary>
        private double min = double.MinValue;
        private double max = double.MaxValue;
        private double cur;
        private double increase = 1;
        private int precision;
        private UnitType unit = UnitType.None;
        private bool isDontCare;
        private Image labelImage;
        private bool disposed;

        public Spin(Engine engine)
            : base(engine)
        {
        }

        #region Properties

        public string Caption
        {
            get { GetImpl(); return this.partCaption.Text; }
            set
            {
                GetImpl();
                this.partCaption.Text = value ?? string.Empty;
                this.partCaption.Visibility = string.IsNullOrEmpty(value) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                // The caption also becomes AutomationInfo, including an empty or null one.
                AutomationInfo = value;
            }
        }

        public Image LabelImage
        {
            get { return this.labelImage; }
            set
            {
                this.labelImage = value;
                GetImpl();
                this.partLabelImage.Source = value != null ? value.Source : null;
                this.partLabelImage.Visibility = value != null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }

        public double Min
        {
            get { return this.min; }
            set { this.min = value; }
        }

        public double Max
        {
            get { return this.max; }
            set { this.max = value; }
        }

        /// <summary>
        /// The value in Unit, kept within Min and Max.
        /// </summary>
        public double Cur
        {
            get { return this.cur; }
            set
            {
                // A value outside the range is clamped, so with Min 0 and Max 100, setting 150
                // stores 100.
                this.cur = Math.Max(this.min, Math.Min(this.max, value));
                this.isDontCare = false;
                ShowValue();
            }
        }

        public double CurValue
        {
            get { return this.Cur; }
            set { this.Cur = value; }
        }

        public double Value
        {
            get { return this.Cur; }
            set { this.Cur = value; }
        }

        /// <summary>
        /// Set when the value is mixed (several objects with different values); the box is then empty.
        /// </summary>
        public bool IsDontCare
        {
            get { return this.isDontCare; }
            set { this.isDontCare = value; ShowValue(); }
        }

        public double Increase
        {
            get { return this.increase; }
            set { this.increase = value; }
        }

        /// <summary>
        /// The number of decimals shown.
        /// </summary>
        public int Precision
        {
            get { return this.precision; }
            // A negative precision is stored as 0, which shows whole numbers.
            set { this.precision = Math.Max(0, value); ShowValue(); }
        }

        public UnitType Unit
        {
            get { return this.unit; }
            set { this.unit = value; ShowValue(); }
        }

        /// <summary>
        /// The value the engine's numbers are counted in, per one Unit step (kept for the updaters).
        /// </summary>
        public double BaseUnit { get; set; }

        /// <summary>
        /// The factor between the shown value and the engine value.
        /// </summary>
        public double Ratio { get; set; }

        /// <summary>
        /// The unit given in the UX XML is replaced by the user's default length unit.
        /// </summary>
        public bool ConvertDefaultUnit { get; set; }

        public bool IsShapePrecision { get; set; }

        public bool HasUnitCh { get; set; }

        public bool HasUnitTwip { get; set; }

        public bool HasUnitLine { get; set; }

        /// <summary>
        /// A typed unit other than Unit is refused instead of converted.
        /// </summary>
        public bool IsFixedUnit { get; set; }

        public bool OnlyInteger { get; set; }

        public bool EditVisibility
        {
            get { GetImpl(); return this.partEdit.Visibility == System.Windows.Visibility.Visible; }
            set { GetImpl(); this.partEdit.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
        }

        #endregion

        /// <summary>
        /// The text of the box changed.
        /// </summary>
        public event TextChangedEventHandler TextChanged
        {
            add { GetImpl(); this.partEdit.TextChanged += value; }
            remove { GetImpl(); this.partEdit.TextChanged -= value; }
        }

        public event RoutedEventHandler ButtonUpClicked;

        public event RoutedEventHandler ButtonDownClicked;

        #region Methods

        public void SelectAll()
        {
            GetImpl();
            this.partEdit.SelectAll();
        }

        public void Select(int start, int length)
        {
            GetImpl();
            this.partEdit.Select(start, length);
        }

        /// <summary>
        /// Keeps value for the arrows but shows the box empty, as for mixed values.
        /// </summary>
        public void SetDontCareValue(double value)
        {
            // The value is clamped and stored directly, and the IsDontCare setter then empties the
            // box through ShowValue.
            this.cur = Math.Max(this.min, Math.Min(this.max, value));
            this.IsDontCare = true;
        }

        /// <summary>
        /// A length unit becomes the user's default length unit; other units stay.
        /// </summary>
        public UnitType DefaultUnit(UnitType unit)
        {
            // Only a length unit is replaced, and only when the engine default is itself a length
            // unit, so Percentage or Angle stay as given.
            return PointsPerUnit(unit) > 0 && PointsPerUnit(this.Engine.DefaultUnit) > 0 ? this.Engine.DefaultUnit : unit;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            // The handlers were attached only when the panel was built, so nothing is detached if
            // it never was.
            if (disposing && this.impl != null)
            {
                this.partEdit.KeyDown -= partEdit_KeyDown;
                this.partEdit.LostKeyboardFocus -= partEdit_LostKeyboardFocus;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// Sets the value from user input and runs the command when it changed.
        /// </summary>
        protected void Commit(double value)
        {
            double before = this.cur;
            bool wasDontCare = this.isDontCare;
            // OnlyInteger rounds with Math.Round's default to-even rule, so 2.5 becomes 2 and 3.5
            // becomes 4.
            this.Cur = this.OnlyInteger ? Math.Round(value) : value;
            // A value that clamps to the old one returns here, but a box showing a mixed value
            // still commits even when the number is the same.
            if (this.IsEventLock || (before == this.cur && !wasDontCare)) return;

            // The panel comes from CreatePanel, so OldValue is recorded only when a subclass
            // supplies a SpinComboImpl.
            Talretec.Controls.Native.SpinComboImpl spinCombo = this.impl as Talretec.Controls.Native.SpinComboImpl;
            if (spinCombo != null)
            {
                spinCombo.OldValue = before;
            }

            OnCommanding();
        }

        /// <summary>
        /// Reads "12.5", "12.5pt" or "1 in"; a value in another length unit is converted to Unit.
        /// Returns false for text that is no number or has a unit that cannot be taken.
        /// </summary>
        protected bool TryParse(string text, out double value)
        {
            value = 0;
            text = (text ?? string.Empty).Trim();
            int end = 0;
            while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '.' || text[end] == '-' || text[end] == '+')) end++;
            if (double.TryParse(text.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture, out value) == false) return false;

            string suffix = text.Substring(end).Trim();
            // The suffix of Unit itself is compared case-sensitively here; another spelling such
            // as "PT" is handled by UnitFromSuffix below.
            if (suffix.Length == 0 || suffix == UnitSuffix(this.unit)) return true;

            UnitType typed = UnitFromSuffix(suffix);
            // Conversion needs a length unit on both sides, so "50%" in a point box, or any suffix
            // when Unit is None, is refused.
            if (typed == UnitType.None || this.IsFixedUnit || PointsPerUnit(typed) <= 0 || PointsPerUnit(this.unit) <= 0) return false;
            // With Unit Point, "1 in" gives 1 * 72 / 1 = 72.
            value = value * PointsPerUnit(typed) / PointsPerUnit(this.unit);
            return true;
        }

        protected void ShowValue()
        {
            if (this.impl == null) return;
            // With cur 12.5, precision 1 and Unit Point the box shows "12.5 pt", and a unit with
            // no suffix shows the number alone.
            this.partEdit.Text = this.isDontCare ? string.Empty
                : (this.cur.ToString("F" + this.precision, CultureInfo.InvariantCulture) + (UnitSuffix(this.unit).Length > 0 ? " " + UnitSuffix(this.unit) : string.Empty));
        }

        /// <summary>
        /// The native panel the subclass draws with.
        /// </summary>
        protected virtual DockPanel CreatePanel()
        {
            // A subclass can return its own panel type; Commit checks for SpinComboImpl on the
            // result.
            return new Talretec.Controls.Native.SpinImpl();
        }

        /// <summary>
        /// The edit box, so that subclasses can add their own parts next to it.
        /// </summary>
        protected DockPanel GetImpl()
        {
            if (this.impl == null)
            {
                // The icon is fixed at 16 by 16 and stays collapsed until LabelImage is set.
                this.partLabelImage = new System.Windows.Controls.Image() { Width = 16, Height = 16, Visibility = System.Windows.Visibility.Collapsed, Margin = new Thickness(0, 0, 4, 0) };
                this.partCaption = new TextBlock() { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 4, 0), Visibility = System.Windows.Visibility.Collapsed };
                System.Windows.Controls.Primitives.RepeatButton up = new System.Windows.Controls.Primitives.RepeatButton() { Content = "\u25B2", FontSize = 6, Padding = new Thickness(0) };
                System.Windows.Controls.Primitives.RepeatButton down = new System.Windows.Controls.Primitives.RepeatButton() { Content = "\u25BC", FontSize = 6, Padding = new Thickness(0) };
                // Commit clamps cur plus Increase, and ButtonUpClicked is raised after it whether
                // or not the value changed.
                up.Click += (s, e) => { Commit(this.cur + this.increase); if (this.ButtonUpClicked != null) this.ButtonUpClicked(this, e); };
                down.Click += (s, e) => { Commit(this.cur - this.increase); if (this.ButtonDownClicked != null) this.ButtonDownClicked(this, e); };
                UniformGrid buttons = new UniformGrid() { Rows = 2, Width = 14 };
                buttons.Children.Add(up);
                buttons.Children.Add(down);
                this.partEdit = new TextBox() { VerticalContentAlignment = VerticalAlignment.Center };
                this.partEdit.KeyDown += partEdit_KeyDown;
                this.partEdit.LostKeyboardFocus += partEdit_LostKeyboardFocus;

                // Children are added in docking order: icon and caption on the left, buttons on
                // the right, and the edit box last so that LastChildFill stretches it.
                this.impl = CreatePanel();
                this.impl.LastChildFill = true;
                DockPanel.SetDock(this.partLabelImage, Dock.Left);
                DockPanel.SetDock(this.partCaption, Dock.Left);
                DockPanel.SetDock(buttons, Dock.Right);
                this.impl.Children.Add(this.partLabelImage);
                this.impl.Children.Add(this.partCaption);
                this.impl.Children.Add(buttons);
                this.impl.Children.Add(this.partEdit);
                // Values set before the panel existed were not shown, because ShowValue returns
                // while impl is null, so they are shown here.
                ShowValue();
            }
            return this.impl;
        }

        #endregion

        #region Private

        private void partEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the typed text; Up and Down step the value and are marked handled so
            // the caret does not move.
            if (e.Key == Key.Enter) CommitText();
            else if (e.Key == Key.Up) { Commit(this.cur + this.increase); e.Handled = true; }
            else if (e.Key == Key.Down) { Commit(this.cur - this.increase); e.Handled = true; }
        }

        private void partEdit_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            CommitText();
        }

        /// <summary>
        /// Text that cannot be read puts the current value back.
        /// </summary>
        private void CommitText()
        {
            double value;
            // A mixed value left empty is not committed, so leaving the box does not overwrite the
            // differing values.
            if (this.isDontCare && this.partEdit.Text.Length == 0) return;
            // Text that cannot be read is replaced by the formatted current value.
            if (TryParse(this.partEdit.Text, out value)) Commit(value);
            else ShowValue();
        }

        /// <summary>
        /// Points per one unit, and 0 for units that are no length; for example Centimeter is 72 /
        /// 2.54, about 28.35.
        /// </summary>
        private static double PointsPerUnit(UnitType unit)
        {
            switch (unit)
            {
                case UnitType.Point: return 1;
                case UnitType.Inch: return 72;
                case UnitType.Centimeter: return 72 / 2.54;
                case UnitType.Milimeter: return 72 / 25.4;
                case UnitType.Pica: return 12;
                case UnitType.Pixel: return 0.75;
                case UnitType.Twip: return 1.0 / 20;
                default: return 0;
            }
        }

        private static string UnitSuffix(UnitType unit)
        {
            switch (unit)
            {
                case UnitType.Point: return "pt";
                case UnitType.Inch: return "in";
                case UnitType.Centimeter: return "cm";
                case UnitType.Milimeter: return "mm";
                case UnitType.Pica: return "pc";
                case UnitType.Pixel: return "px";
                case UnitType.Twip: return "twip";
                case UnitType.Percentage: return "%";
                case UnitType.Angle: return "\u00B0";
                case UnitType.Second: return "s";
                case UnitType.Character: return "ch";
                case UnitType.Line: return "line";
                default: return string.Empty;
            }
        }

        private UnitType UnitFromSuffix(string suffix)
        {
            foreach (UnitType candidate in Enum.GetValues(typeof(UnitType)))
            {
                // The character, twip and line units are accepted only when their Has flag is set.
                if (candidate == UnitType.Character && !this.HasUnitCh) continue;
                if (candidate == UnitType.Twip && !this.HasUnitTwip) continue;
                if (candidate == UnitType.Line && !this.HasUnitLine) continue;
                // The match ignores case, so "CM" finds Centimeter, and the first matching member
                // in enum order wins.
                if (UnitSuffix(candidate).Length > 0 && string.Equals(UnitSuffix(candidate), suffix, StringComparison.OrdinalIgnoreCase)) return candidate;
            }
            return UnitType.None;
        }

        #endregion
    }
}
