/*
 * Adapts a spin combo, a numeric field that also holds an item list, to the command interface.
 * Values cross the interface in caller units and are converted to display units: character values
 * through Ratio and CHARACTER_CONST, percentages by a power of ten from Precision. SpinInit should
 * come before SetRange and SetPos, since both depend on the unit and precision it sets. A SetRange
 * call records a flag in Properties.Data3 that makes later SetPos calls clamp to the range.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Hwp.XControl
{
    public class SpinComboHelper : WidgetHelper
    {
        private SpinCombo m_SpinCombo;

        public SpinComboHelper(SpinCombo combo): base(combo)
        {
            this.m_SpinCombo = combo;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "GetControlType")
            {
                result.SetInt(1, 4, 5);
            }
            else if (method == "SpinInit")
            {
                int talretecUnitType = args.GetInt(1);
                int precision = args.GetInt(2);
                int talretecFlag = args.GetInt(3);

                // An Angle unit is kept as it is, and any other unit is replaced by the converted
                // caller unit.
                if (this.m_SpinCombo.Unit != UnitType.Angle)
                {
                    this.m_SpinCombo.Unit = SpinUnitConverter.ToUnitType(talretecUnitType);
                }

                // A precision of 1 is raised to 2, and 0 becomes 1 for measured units other than
                // none, pixel, percentage and angle. Other values pass unchanged.
                if (precision == 1)
                {
                    precision = 2;
                }
                else if (precision == 0 && this.m_SpinCombo.Unit != UnitType.None && this.m_SpinCombo.Unit != UnitType.Pixel && this.m_SpinCombo.Unit != UnitType.Percentage && this.m_SpinCombo.Unit != UnitType.Angle)
                {
                    precision = 1;
                }

                this.m_SpinCombo.Precision = precision;
                this.m_SpinCombo.HasUnitCh = (talretecFlag & Native.FLAG_SUPPORT_CHARACTER) != 0;
            }
            else if (method == "GetUnit")
            {
                result.SetInt(1, 4, SpinUnitConverter.ToNativeUnitType(this.m_SpinCombo.Unit));
            }
            else if (method == "SetRange")
            {
                // The bounds arrive as integers and are scaled down for percentages: with
                // precision 2, 0 and 10000 become 0 and 100. The current value is then pulled
                // inside the new range.
                double min = args.GetInt(1);
                double max = args.GetInt(2);

                SpinRangeValidator.Validate(this.m_SpinCombo.BaseUnit, this.m_SpinCombo.Precision, ref min, ref max);

                this.m_SpinCombo.Min = min * this.PrecisionValueForPercentage();
                this.m_SpinCombo.Max = max * this.PrecisionValueForPercentage();

                if (this.m_SpinCombo.Cur < this.m_SpinCombo.Min)
                {
                    this.m_SpinCombo.Cur = this.m_SpinCombo.Min;
                }
                else if (this.m_SpinCombo.Cur > this.m_SpinCombo.Max)
                {
                    this.m_SpinCombo.Cur = this.m_SpinCombo.Max;
                }
                this.UserHasSetRange();
            }
            else if (method == "SetPos")
            {
                double pos = args.GetDouble(1);
                bool bRab = args.GetInt(2) != 0;

                // Example: a percentage at precision 2 turns 2500 into 25. A character value is
                // multiplied by Ratio over CHARACTER_CONST, and a Ratio of 0 leaves it untouched.
                if (this.m_SpinCombo.Unit == UnitType.Character && this.m_SpinCombo.Ratio != 0)
                {
                    pos *= (double)this.m_SpinCombo.Ratio / (double)Native.CHARACTER_CONST;
                }
                else if (this.m_SpinCombo.Unit == UnitType.Percentage && this.m_SpinCombo.Precision > 0 && pos != 0.0)
                {
                    pos *= this.PrecisionValueForPercentage();
                }

                // Clamping happens only after a SetRange call and when the second argument is
                // zero. A nonzero second argument lets the value leave the range.
                if (!bRab && this.DidUserSetRange())
                {
                    if (pos < this.m_SpinCombo.Min)
                    {
                        pos = this.m_SpinCombo.Min;
                    }
                    else if (pos > this.m_SpinCombo.Max)
                    {
                        pos = this.m_SpinCombo.Max;
                    }
                }

                this.m_SpinCombo.Cur = pos;
            }
            else if (method == "GetPos")
            {
                if (this.m_SpinCombo.IsDontCare)
                {
                    result.SetInt(1, 4, 0);
                }
                else
                {
                    result.SetInt(1, 4, 1);

                    double pos = this.m_SpinCombo.CurValue;
                    double num;
                    // Text that parses as zero forces a reply of 0 even if CurValue differs. Any
                    // other value is clamped to Min and Max whether or not a range was set.
                    bool wasTextValueZero = !string.IsNullOrEmpty(this.m_SpinCombo.Text) && double.TryParse(this.m_SpinCombo.Text, out num) && num == 0.0;

                    if (pos == 0.0 || wasTextValueZero)
                    {
                        pos = 0.0;
                    }
                    else if (pos > this.m_SpinCombo.Max)
                    {
                        pos = this.m_SpinCombo.Max;
                    }
                    else if (pos < this.m_SpinCombo.Min)
                    {
                        pos = this.m_SpinCombo.Min;
                    }

                    // The reply undoes the SetPos conversion, so 25 at percentage precision 2 goes
                    // back as 2500.
                    if (this.m_SpinCombo.Unit == UnitType.Character && this.m_SpinCombo.Ratio != 0)
                    {
                        result.SetDouble(2, 11, pos * (double)Native.CHARACTER_CONST / (double)this.m_SpinCombo.Ratio);
                    }
                    else if (this.m_SpinCombo.Unit == UnitType.Percentage && this.m_SpinCombo.Precision > 0 && pos != 0.0)
                    {
                        result.SetDouble(2, 11, pos / this.PrecisionValueForPercentage());
                    }
                    else
                    {
                        result.SetDouble(2, 11, pos);
                    }
                }
            }
            else if (method == "SetSel")
            {
                int selStart = args.GetInt(1);
                int selEnd = args.GetInt(2);
            }
            else if (method == "SetDpi")
            {
                this.m_SpinCombo.BaseUnit = args.GetDouble(1);
            }
            else if (method == "GetDpi")
            {
                result.SetDouble(1, 11, this.m_SpinCombo.BaseUnit);
            }
            else if (method == "SetRatio")
            {
                int ratio = args.GetInt(1);
                this.m_SpinCombo.Ratio = ratio;
            }
            else if (method == "SetWindowText")
            {
                double value;
                // Unparsable text is ignored. Parsing here and the GetWindowText reply both use
                // the current culture.
                if (double.TryParse(args.GetString(1), out value))
                {
                    this.m_SpinCombo.Cur = value;
                }
            }
            else if (method == "GetWindowText")
            {
                result.SetString(1, this.m_SpinCombo.Cur.ToString());
            }
            else if (method == "IsFocused")
            {
                // Focus is read from the native implementation, not from the widget.
                result.SetInt(1, 4, this.m_SpinCombo.GetNativeImpl().IsFocused ? 1 : 0);
            }
            else if (method == "SetDontcare")
            {
                int val = args.GetInt(1);
                this.m_SpinCombo.IsDontCare = (val != 0);
            }
            else if (method == "SetDontcarePos")
            {
                double default_val = args.GetDouble(1);
                this.m_SpinCombo.SetDontCareValue(default_val);
            }
            else if (method == "IsDontcare")
            {
                result.SetInt(1, 4, this.m_SpinCombo.IsDontCare ? 1 : 0);
            }
            else if (!(method == "Deltapos"))
            {
                // Deltapos is caught by the test above and returns true with no change. The
                // remaining names are tested from here.
                if (method == "InsertItem")
                {
                    int index = args.GetInt(1);
                    // Slot 2 is optional and becomes null when missing, before the text goes
                    // through Utility.GetNumericText.
                    string text = args.ItemExist(2) ? args.GetString(2) : null;
                    int data = args.GetInt(3);
                    int image = args.GetInt(4);
                    Image img = this.GetImage(image);
                    text = Utility.GetNumericText(text);

                    // An empty list or a negative index appends. An index past the end is lowered
                    // to the item count, which also inserts at the end.
                    if (this.m_SpinCombo.ItemsCount == 0 || index < 0)
                    {
                        this.m_SpinCombo.AddItem(new ItemData(text, img, data));
                    }
                    else
                    {
                        if (index > this.m_SpinCombo.ItemsCount)
                        {
                            index = this.m_SpinCombo.ItemsCount;
                        }
                        this.m_SpinCombo.InsertItem(index, new ItemData(text, img, data));
                    }

                    result.SetInt(1, 4, 1);
                }
                else if (method == "IsError")
                {
                    // A don't-care field never reports an error.
                    if (!this.m_SpinCombo.IsDontCare && Utility.IsSpinValueError(this.m_SpinCombo))
                    {
                        result.SetInt(1, 4, 1);
                    }
                    else
                    {
                        result.SetInt(1, 4, 0);
                    }
                }
                else
                {
                    return base.Invoke(method, ref args, ref result);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns 10 to the minus Precision for percentages, found by dividing 1 by 10 Precision
        /// times, so precision 2 gives 0.01. Every other unit, or a precision of 0, gives 1.
        /// </summary>
        private double PrecisionValueForPercentage()
        {
            double precision = 1.0;

            if (m_SpinCombo.Unit == UnitType.Percentage && m_SpinCombo.Precision > 0)
            {
                for (int i = 0; i < this.m_SpinCombo.Precision; i++)
                {
                    precision /= 10.0;
                }
            }

            return precision;
        }

        /// <summary>
        /// Data3 in the shared Properties holds the range flag, and null there means no range was
        /// ever set.
        /// </summary>
        private void UserHasSetRange()
        {
            this.Properties.Data3 = true;
        }

        private bool DidUserSetRange()
        {
            return this.Properties.Data3 != null && (bool)this.Properties.Data3;
        }
    }
}
