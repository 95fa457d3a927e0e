/*
 * Adapts a spin field to the command interface, converting values between caller units and display
 * units. Characters convert through Ratio and CHARACTER_CONST, and percentages by a power of ten.
 * SpinInit sets the unit and precision that SetRange, SetPos and GetPos rely on, and SetRange sets
 * the Data3 flag that enables clamping. A Data2 flag in the shared Properties decides whether
 * GetPos reads CurValue or Cur.
 */
using System;
using System.Windows;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hwp.XControl {
    public class SpinHelper : WidgetHelper {
        private Spin m_Spin;

        public SpinHelper(Spin spin)
            : base(spin) {
            m_Spin = spin;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result) {
            if (method == "GetControlType") {
                result.SetInt(1, 4, 5);
            } else if (method == "SpinInit") {
                int unitType = args.GetInt(1);
                int prec = args.GetInt(2);
                int spinFlags = args.GetInt(3);
                // Angle units stay as they are. Precision 1 becomes 2, and 0 becomes 1 for
                // measured units other than none, pixel, percentage and angle.
                if (m_Spin.Unit != UnitType.Angle) {
                    m_Spin.Unit = SpinUnitConverter.ToUnitType(unitType);
                }

                if (prec == 1) {
                    prec = 2;
                } else if (prec == 0 && m_Spin.Unit != UnitType.None && 
                                        m_Spin.Unit != UnitType.Pixel && 
                                        m_Spin.Unit != UnitType.Percentage &&
                                        m_Spin.Unit != UnitType.Angle) {
                    prec = 1;
                }

                m_Spin.Precision = prec;
                m_Spin.HasUnitCh = (spinFlags & Native.FLAG_SUPPORT_CHARACTER) != 0;
            } else if (method == "GetUnit") {
                result.SetInt(1, 4, SpinUnitConverter.ToNativeUnitType(m_Spin.Unit));
            } else if (method == "SetAccel") {
            } else if (method == "SetRange") {
                // Integer bounds are validated and scaled for percentages, so precision 2 maps
                // 10000 to 100. Cur is moved inside the new range, and the call then turns on
                // clamping for SetPos.
                double min = args.GetInt(1);
                double max = args.GetInt(2);

                SpinRangeValidator.Validate(m_Spin.BaseUnit, m_Spin.Precision, ref min, ref max);

                m_Spin.Min = min * PrecisionValueForPercentage();
                m_Spin.Max = max * PrecisionValueForPercentage();

                if (m_Spin.Cur < m_Spin.Min) {
                    m_Spin.Cur = m_Spin.Min;
                } else if (m_Spin.Cur > m_Spin.Max) {
                    m_Spin.Cur = m_Spin.Max;
                }

                UserHasSetRange();
            } else if (method == "SetPos") {
                double pos = args.GetDouble(1);
                bool bRab = args.GetInt(2) != 0;
                // Example: a percentage value of 2500 at precision 2 becomes 25, and a character
                // value is scaled by Ratio over CHARACTER_CONST. A nonzero second argument skips
                // the clamp below.
                if (m_Spin.Unit == UnitType.Character && m_Spin.Ratio != 0) {
                    pos *= (double)m_Spin.Ratio / (double)Native.CHARACTER_CONST;
                } else if (m_Spin.Unit == UnitType.Percentage && m_Spin.Precision > 0 && pos != 0) {
                    pos *= PrecisionValueForPercentage();
                }

                if (!bRab && DidUserSetRange()) {
                    if (pos < m_Spin.Min) {
                        pos = m_Spin.Min;
                    } else if (pos > m_Spin.Max) {
                        pos = m_Spin.Max;
                    }
                }
                m_Spin.Cur = pos;
            } else if (method == "GetPos" || method == "GetCurrentPos") {
                if (m_Spin.IsDontCare) {
                    result.SetInt(1, 4, 0);
                } else {
                    result.SetInt(1, 4, 1);
                    // GetCurrentPos, or a Data2 flag set to true, reads CurValue; otherwise Cur is
                    // used. A zero value is never clamped, and nothing is clamped before SetRange.
                    double pos = (IsTextChanged() || method == "GetCurrentPos") ? m_Spin.CurValue : m_Spin.Cur;
                    if (DidUserSetRange() && pos != 0) {
                        if (pos > m_Spin.Max) {
                            pos = m_Spin.Max;
                        } else if (pos < m_Spin.Min) {
                            pos = m_Spin.Min;
                        }
                    }

                    // The reply reverses the SetPos conversion, so 25 at percentage precision 2
                    // comes back as 2500.
                    if (m_Spin.Unit == UnitType.Character && m_Spin.Ratio != 0) {
                        result.SetDouble(2, 11, pos * (double)Native.CHARACTER_CONST / (double)m_Spin.Ratio);
                    } else if (m_Spin.Unit == UnitType.Percentage && m_Spin.Precision > 0 && pos != 0.0) {
                        result.SetDouble(2, 11, pos / PrecisionValueForPercentage());
                    } else {
                        result.SetDouble(2, 11, pos);
                    }
                }
            } else if (method == "SetSel") {
                int selStart = args.GetInt(1);
                int selEnd = args.GetInt(2);
                // A -1 at either end selects everything. Otherwise the selection starts at
                // selStart and spans selEnd - selStart characters, so 2 and 5 select three.
                if (selStart == -1 || selEnd == -1) {
                    m_Spin.SelectAll();
                } else {
                    m_Spin.Select(selStart, selEnd - selStart);
                }
            } else if (method == "SetDpi") {
                m_Spin.BaseUnit = args.GetDouble(1);
            } else if (method == "GetDpi") {
                result.SetDouble(1, 11, m_Spin.BaseUnit);
            } else if (method == "SetRatio") {
                int ratio = args.GetInt(1);
                m_Spin.Ratio = ratio;
            } else if (method == "SetWindowText") {
                // Text that is not a number is ignored.
                double parsed;
                if (Double.TryParse(args.GetString(1), out parsed)) {
                    m_Spin.Cur = parsed;
                }
            } else if (method == "GetWindowText") {
                // Cur is formatted with the current culture, the same culture TryParse uses when
                // setting the text.
                result.SetString(1, m_Spin.Cur.ToString());
            } else if (method == "IsFocused") {
                // Focus is read from the native implementation, not from the widget.
                result.SetInt(1, 4, (m_Spin.GetNativeImpl().IsFocused ? 1 : 0));
            } else if (method == "SetDontcare") {
                int val = args.GetInt(1);
                m_Spin.IsDontCare = (val != 0);
            } else if (method == "SetDontcarePos") {
                double dPos = args.GetDouble(1);
                m_Spin.SetDontCareValue(dPos);
            } else if (method == "IsDontcare") {
                result.SetInt(1, 4, (m_Spin.IsDontCare ? 1 : 0));
            } else if (method == "Deltapos") {
                SpinImpl spinImpl = m_Spin.GetNativeImpl() as SpinImpl;
                // A positive argument steps up once, and zero or a negative value steps down once.
                if (args.GetInt(1) > 0)
                {
                    spinImpl.IncreaseValue();
                }
                else
                {
                    spinImpl.DecreaseValue();
                }
            } else if (method == "IsError") {
                // A don't-care field never reports an error.
                if (!m_Spin.IsDontCare && Utility.IsSpinValueError(m_Spin)) {
                    result.SetInt(1, 4, 1);
                } else {
                    result.SetInt(1, 4, 0);
                }
            } else {
                return base.Invoke(method, ref args, ref result);
            }

            return true;
        }

        /// <summary>
        /// Divides 1 by 10 once per precision digit for percentages, so precision 2 gives 0.01.
        /// Other units and precision 0 give 1.
        /// </summary>
        private double PrecisionValueForPercentage() {
            double precision = 1.0;
            if (m_Spin.Unit == UnitType.Percentage && m_Spin.Precision > 0) {
                for (int i = 0; i < m_Spin.Precision; i++) {
                    precision /= 10;
                }
            }

            return precision;
        }

        /// <summary>
        /// Data2 and Data3 in the shared Properties are flags, and null reads as false.
        /// </summary>
        private bool IsTextChanged() {
            return Properties.Data2 != null && (bool)Properties.Data2;
        }

        private void UserHasSetRange() {
            Properties.Data3 = true;
        }

        private bool DidUserSetRange() {
            return Properties.Data3 != null && (bool)Properties.Data3;
        }
    }
}
