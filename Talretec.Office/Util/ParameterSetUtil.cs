using BriraTor;
using Talretec.Controls.Widgets;
using Talretec.Util;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Converts the colour widgets' values (ColorInfo, ColorScheme) to and from the engines'
    /// colour parameter sets. The conversions callers chain are extensions as well.
    /// </summary>
    /// <remarks>
    /// A colour set holds its kind (ColorTypeItem), its value (ColorValueItem: 0x00BBGGRR for
    /// RGB, the ColorSchemeStyle for a scheme place) and optionally an array of effect sets
    /// (ColorEffectListItem), each with an effect type and value. A scheme set holds one colour
    /// set per ColorSchemeStyle at ColorSchemeFirstItem + style (its first item is the scheme's name).
    /// </remarks>
    public static class ParameterSetUtil
    {
        public const int ColorSetId = 0xA000;
        public const int ColorEffectSetId = 0xA010;
        public const int ColorSchemeSetId = 0xA020;

        public const int ColorTypeItem = 0xA001;
        public const int ColorValueItem = 0xA002;
        public const int ColorEffectListItem = 0xA003;

        public const int ColorEffectTypeItem = 0xA001;
        public const int ColorEffectValueItem = 0xA002;

        public const int ColorSchemeFirstItem = 0xA002;

        /// <summary>
        /// Kinds of colour in a colour set.
        /// </summary>
        public enum ColorType
        {
            Rgb = 0,
            Scheme = 1,
            System = 2,
            Auto = 3,
        }

        /// <summary>
        /// The colour set of colorInfo; a null colorInfo gives the automatic colour.
        /// </summary>
        public static TalretecParameterSet ToColorParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet colorSet = new TalretecParameterSet(ColorSetId);

            if (colorInfo == null)
            {
                colorSet.SetUInt(ColorTypeItem, Def.PIT_UI1, (int)ColorType.Auto);
                colorSet.SetUInt(ColorValueItem, Def.PIT_UI4, 0);
                return colorSet;
            }

            if (colorInfo.Type == ColorInfoType.ColorSchemeStyle)
            {
                colorSet.SetUInt(ColorTypeItem, Def.PIT_UI1, (int)ColorType.Scheme);
                colorSet.SetUInt(ColorValueItem, Def.PIT_UI4, (int)colorInfo.ColorSchemeStyle);
            }
            else
            {
                colorSet.SetUInt(ColorTypeItem, Def.PIT_UI1, (int)ColorType.Rgb);
                colorSet.SetUInt(ColorValueItem, Def.PIT_UI4, (int)ColorUtil.ConvertFromColorToUInt32(colorInfo.ArgbValue));
            }

            if (colorInfo.ColorEffect != null)
            {
                int count = colorInfo.ColorEffect.Count;
                using (TalretecParameterArray effects = new TalretecParameterArray(count))
                {
                    for (int i = 0; i < count; i++)
                    {
                        ColorEffect.ColorEffectitem item = colorInfo.ColorEffect[i];
                        using (TalretecParameterSet effectSet = new TalretecParameterSet(ColorEffectSetId))
                        {
                            effectSet.SetUInt(ColorEffectTypeItem, Def.PIT_UI4, (int)item.Type);
                            effectSet.SetFloat(ColorEffectValueItem, Def.PIT_F, item.Value);
                            effects.SetItemSet(i, effectSet);
                        }
                    }

                    colorSet.SetItemArray(ColorEffectListItem, effects);
                }
            }

            return colorSet;
        }

        /// <summary>
        /// The ColorInfo of a colour set; null for a null set, an automatic colour or an unknown kind.
        /// </summary>
        public static ColorInfo ToColorInfo(this TalretecParameterSet colorSet)
        {
            if (colorSet == null || !colorSet.ItemExist(ColorTypeItem))
            {
                return null;
            }

            ColorEffect colorEffect = null;
            if (colorSet.ItemExist(ColorEffectListItem))
            {
                using (TalretecParameterArray effects = colorSet.GetItemArray(ColorEffectListItem))
                {
                    int count = effects == null ? 0 : effects.GetCount();
                    if (count > 0)
                    {
                        colorEffect = new ColorEffect();
                        for (int i = 0; i < count; i++)
                        {
                            using (TalretecParameterSet effectSet = effects.GetItemSet(i))
                            {
                                if (effectSet != null)
                                {
                                    colorEffect.Add((ColorEffectType)effectSet.GetUInt(ColorEffectTypeItem), effectSet.GetFloat(ColorEffectValueItem));
                                }
                            }
                        }
                    }
                }
            }

            uint value = (uint)colorSet.GetUInt(ColorValueItem);
            switch ((ColorType)colorSet.GetUInt(ColorTypeItem))
            {
                case ColorType.Rgb:
                    return new ColorInfo(ColorUtil.ConvertFromUInt32ToColor(value), null, colorEffect);
                case ColorType.Scheme:
                case ColorType.System:
                    return new ColorInfo((ColorSchemeStyle)(int)value, null, colorEffect);
            }

            return null;
        }

        /// <summary>
        /// The ColorScheme of a scheme set: one colour per place that the set holds; null for a
        /// null set.
        /// </summary>
        public static ColorScheme ToColorScheme(this TalretecParameterSet colorSchemeSet)
        {
            if (colorSchemeSet == null)
            {
                return null;
            }

            ColorScheme colorScheme = new ColorScheme();
            for (ColorSchemeStyle style = ColorSchemeStyle.dk1; style <= ColorSchemeStyle.folHlink; style++)
            {
                int itemId = ColorSchemeFirstItem + (int)style;
                if (!colorSchemeSet.ItemExist(itemId))
                {
                    continue;
                }

                using (TalretecParameterSet colorSet = colorSchemeSet.GetItemSet(itemId))
                {
                    ColorInfo colorInfo = ToColorInfo(colorSet);
                    if (colorInfo != null && colorInfo.Type == ColorInfoType.Argb)
                    {
                        colorScheme[style] = colorInfo.ArgbValue;
                    }
                }
            }

            return colorScheme;
        }

        /// <summary>
        /// The scheme set of a ColorScheme (each place as an RGB colour set); null for a null scheme.
        /// </summary>
        public static TalretecParameterSet ToColorSchemeParameterSet(this ColorScheme colorScheme)
        {
            if (colorScheme == null)
            {
                return null;
            }

            TalretecParameterSet colorSchemeSet = new TalretecParameterSet(ColorSchemeSetId);
            for (ColorSchemeStyle style = ColorSchemeStyle.dk1; style <= ColorSchemeStyle.folHlink; style++)
            {
                using (TalretecParameterSet colorSet = ToColorParameterSet(new ColorInfo(colorScheme[style])))
                {
                    colorSchemeSet.SetItemSet(ColorSchemeFirstItem + (int)style, colorSet);
                }
            }

            return colorSchemeSet;
        }
    }
}
