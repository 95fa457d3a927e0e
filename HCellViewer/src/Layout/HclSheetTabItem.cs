/*
 * Defines a sheet tab control whose caption, selection state and brushes are dependency properties
 * that its template can bind to. Each setter writes only when the value really changes, and
 * brushes are compared by colour. TabColor also sets IsSettedDarkTabColor from the colour's
 * brightness and opacity. IsActivated and IsSelected keep each other consistent: activating a tab
 * selects it and deselecting it deactivates it. After the template is applied, the PART_Caption
 * text block is kept so SetFlowDirection can set its language and reading direction from the
 * current culture.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Hcl.Layout
{
    public sealed class HclSheetTabItem : ContentControl, IDisposable
    {
        #region private data
        /// <summary>
        /// Caption TextBlock from the template, found in OnApplyTemplate or lazily in
        /// SetFlowDirection; it stays null when the template has no TextBlock named PART_Caption.
        /// </summary>
        private TextBlock partCaption;

        private bool disposed = false;
        #endregion

        #region public data

        // Caption
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(HclSheetTabItem), new PropertyMetadata(null));

        // IsActivated
        public static readonly DependencyProperty IsActivatedProperty =
            DependencyProperty.Register("IsActivated", typeof(bool), typeof(HclSheetTabItem),
            new PropertyMetadata(false));

        // IsSelected
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(HclSheetTabItem),
            new PropertyMetadata(false));

        // CaptionColor
        public static readonly DependencyProperty CaptionColorProperty =
            DependencyProperty.Register("CaptionColor", typeof(SolidColorBrush), typeof(HclSheetTabItem),
            new PropertyMetadata(null));

        // TabColor
        public static readonly DependencyProperty TabColorProperty =
            DependencyProperty.Register("TabColor", typeof(SolidColorBrush), typeof(HclSheetTabItem),
            new PropertyMetadata(null));

        // TabBorderColor
        public static readonly DependencyProperty TabBorderColorProperty =
            DependencyProperty.Register("TabBorderColor", typeof(SolidColorBrush), typeof(HclSheetTabItem),
            new PropertyMetadata(null));

        // BottomBorderColor
        public static readonly DependencyProperty BottomBorderColorProperty =
            DependencyProperty.Register("BottomBorderColor", typeof(SolidColorBrush), typeof(HclSheetTabItem),
            new PropertyMetadata(null));

        // TopBorderColor
        public static readonly DependencyProperty TopBorderColorProperty =
            DependencyProperty.Register("TopBorderColor", typeof(SolidColorBrush), typeof(HclSheetTabItem),
            new PropertyMetadata(null));

        // IsSettedDarkTabColor
        public static readonly DependencyProperty IsSettedDarkTabColorProperty =
            DependencyProperty.Register("IsSettedDarkTabColor", typeof(bool?), typeof(HclSheetTabItem),
            new PropertyMetadata(null));
        #endregion

        #region public property
        /// <summary>
        /// Reads and writes the attached Panel.ZIndex, which orders this tab only among its
        /// siblings in a Panel.
        /// </summary>
        public int ZIndex
        {
            get
            {
                return Panel.GetZIndex(this);
            }
            set
            {
                Panel.SetZIndex(this, value);
            }
        }

        /// <summary>
        /// A plain CLR property, so unlike the others it raises no change notification for
        /// bindings; the constructor sets it to false.
        /// </summary>
        public bool IsSheetAutoColor
        {
            get;
            set;
        }

        public string Caption
        {
            get
            {
                return (string)GetValue(CaptionProperty);
            }
            set
            {
                // Strings compare by value here, so assigning an equal caption writes nothing.
                if (!Object.Equals((string)GetValue(CaptionProperty), value))
                {
                    SetValue(CaptionProperty, value);
                }
            }
        }


        public SolidColorBrush TabBorderColor
        {
            get
            {
                return (SolidColorBrush)GetValue(TabBorderColorProperty);
            }
            set
            {
                if (this.NeedsChangeColor((SolidColorBrush)GetValue(TabBorderColorProperty), value))
                {
                    SetValue(TabBorderColorProperty, value);
                }
            }
        }

        public SolidColorBrush BottomBorderColor
        {
            get
            {
                return (SolidColorBrush)GetValue(BottomBorderColorProperty);
            }
            set
            {
                if (this.NeedsChangeColor((SolidColorBrush)GetValue(BottomBorderColorProperty), value))
                {
                    SetValue(BottomBorderColorProperty, value);
                }
            }
        }

        public SolidColorBrush TopBorderColor
        {
            get
            {
                return (SolidColorBrush)GetValue(TopBorderColorProperty);
            }
            set
            {
                if (this.NeedsChangeColor((SolidColorBrush)GetValue(TopBorderColorProperty), value))
                {
                    SetValue(TopBorderColorProperty, value);
                }
            }
        }

        public bool IsActivated
        {
            get
            {
                return (bool)GetValue(IsActivatedProperty);
            }
            set
            {
                // Activating also selects the tab. The chain stops after one step, because
                // IsSelected touches IsActivated only when it is set to false.
                if ((bool)GetValue(IsActivatedProperty) != value)
                {
                    SetValue(IsActivatedProperty, value);
                }
                if (value)
                    this.IsSelected = true;
            }
        }

        public bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }
            set
            {
                if ((bool)GetValue(IsSelectedProperty) != value)
                {
                    SetValue(IsSelectedProperty, value);
                }
                // Deselecting also deactivates, so through these setters an activated tab stays
                // selected; IsActivated set to false does not touch IsSelected, which ends the
                // chain.
                if (!value)
                    this.IsActivated = false;
            }
        }

        public SolidColorBrush CaptionColor
        {
            get
            {
                return (SolidColorBrush)GetValue(CaptionColorProperty);
            }
            set
            {
                if (this.NeedsChangeColor((SolidColorBrush)GetValue(CaptionColorProperty), value))
                {
                    SetValue(CaptionColorProperty, value);
                }
            }
        }

        public SolidColorBrush TabColor
        {
            get
            {
                return (SolidColorBrush)GetValue(TabColorProperty);
            }
            set
            {
                if (this.NeedsChangeColor((SolidColorBrush)GetValue(TabColorProperty), value))
                {
                    SetValue(TabColorProperty, value);
                }
                // A null brush leaves IsSettedDarkTabColor at its last value. The dark flag is
                // recomputed even when the colour is unchanged.
                if (value == null)
                    return;
                Color color = value.Color;
                // R+G+B below 384 means the average channel is under 128, and ScA above 0.5 means
                // the colour is more than half opaque. For example, opaque 100,100,100 gives 84
                // and counts as dark; 200,100,100 gives -16 and does not; black with alpha 100 has
                // ScA of about 0.39 and does not.
                if ((384 - (int)color.R - (int)color.G - (int)color.B) > 0 && color.ScA > 0.5)
                {
                    this.IsSettedDarkTabColor = true;
                }
                else
                {
                    this.IsSettedDarkTabColor = false;
                }

            }
        }

        /// <summary>
        /// Null until a non-null TabColor is first assigned; after that, true for a dark, mostly
        /// opaque tab colour and false otherwise.
        /// </summary>
        public bool? IsSettedDarkTabColor
        {
            get
            {
                return (bool?)GetValue(IsSettedDarkTabColorProperty);
            }
            set
            {
                if (!Object.Equals((bool?)GetValue(IsSettedDarkTabColorProperty), value))
                {
                    SetValue(IsSettedDarkTabColorProperty, value);
                }

            }
        }

        #endregion


        #region public method
        /// <summary>
        /// Points the default style key at this type so that the theme style keyed by
        /// HclSheetTabItem, along with its template, applies.
        /// </summary>
        static HclSheetTabItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HclSheetTabItem),
                new FrameworkPropertyMetadata(typeof(HclSheetTabItem)));
        }

        /// <summary>
        /// The index is stored in TabIndex, the keyboard tab-order property, and the caption goes
        /// through the Caption setter's equality check.
        /// </summary>
        public HclSheetTabItem(int index, string caption)
            : base()
        {
            this.TabIndex = index;
            this.Caption = caption;
            this.IsSheetAutoColor = false;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Clears the template part reference, the caption text and the caption, tab and top-border
        /// brushes through their setters; the disposed flag makes later calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.partCaption != null)
                    {
                        this.partCaption = null;
                    }
                    if (Caption != null)
                    {
                        this.Caption = null;
                    }
                    if (this.CaptionColor != null)
                    {
                        this.CaptionColor = null;
                    }
                    if (this.TabColor != null)
                    {
                        this.TabColor = null;
                    }
                    if (this.TopBorderColor != null)
                    {
                        this.TopBorderColor = null;
                    }
                }
                disposed = true;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // partCaption
            this.partCaption = Template.FindName("PART_Caption", this) as TextBlock;

        }

        /// <summary>
        /// Sets the caption's language to the current culture and picks its direction from the tag:
        /// ar-SA gives RightToLeft and en-US gives LeftToRight. Each property is written only when
        /// it differs, and nothing happens if no PART_Caption TextBlock is found.
        /// </summary>
        public void SetFlowDirection()
        {
            if (this.partCaption == null)
            {
                this.partCaption = Template.FindName("PART_Caption", this) as TextBlock;
            }

            if (this.partCaption != null)
            {
                string localTag = CultureInfo.CurrentCulture.IetfLanguageTag;
                if (!Object.Equals(this.partCaption.Language.IetfLanguageTag, localTag))
                    this.partCaption.Language = XmlLanguage.GetLanguage(localTag);
                if (localTag.ToLower().StartsWith("ar"))
                {
                    if (this.partCaption.FlowDirection != FlowDirection.RightToLeft)
                        this.partCaption.FlowDirection = FlowDirection.RightToLeft;
                }
                else
                {
                    if (this.partCaption.FlowDirection != FlowDirection.LeftToRight)
                        this.partCaption.FlowDirection = FlowDirection.LeftToRight;
                }
            }
        }

        /// <summary>
        /// 두 SolidColorBrush 가 다를 경우 true를 반환하는 메서드
        /// </summary>
        private bool NeedsChangeColor(SolidColorBrush color1, SolidColorBrush color2)
        {
            // Two nulls count as equal and a single null counts as different. Otherwise only the
            // Color values are compared, so two separate brushes of the same colour match and
            // brush opacity is ignored.
            if (color1 == null || color2 == null)
                return !Object.Equals(color1, color2);
            return color1.Color != color2.Color;
        }

        #endregion
    }
}
