/*
 * Converts between the UI's ColorInfo and the engine's HPARAMSET_COLOR parameter sets, and runs a
 * command's actor on a parameter set. RGB colors travel as an int with red in the low byte, green
 * in the middle byte and blue in the third byte. GetColor and ToColorParameterSet pack values that
 * way, and both ToColorInfo overloads unpack it. Color effects travel as a list of effect sets
 * whose type is offset by COLOR_EFFECT_FIRST_PARAM. ShowDialog is separate from the color code: it
 * hands a set to the actor created for a command and returns the set it gets back.
 */
using BriraTor;
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;
using Hword.Actor;

namespace Hword.Util
{
    /// <summary>
    /// 매개변수 셋 사용 유틸리티
    /// </summary>
    public static class HwordParameterSetUtil
    {
        /// <summary>
        /// 색정보를 color long 형으로 가져옴
        /// </summary>
        /// <param name="colorInfo"></param>
        /// <returns></returns>
        public static uint GetColor(ColorInfo colorInfo)
        {
            // Non-ARGB colors return this default unchanged. For ARGB the value is replaced whole,
            // so alpha is dropped: R 0x12, G 0x34, B 0x56 gives 0x00563412.
            uint color = 0xFF000000;
            if (colorInfo.Type == ColorInfoType.Argb)
            {
                int r = colorInfo.ArgbValue.R | colorInfo.ArgbValue.G << 8 | colorInfo.ArgbValue.B << 16;
                color = (uint)r;
            }
            return color;
        }
        /// <summary>
        /// 자동 색을 나타내는 ColorParamSet 을 생성하여 줌
        /// </summary>
        /// <returns></returns>
        public static TalretecParameterSet ToAutoColorParameterSet()
        {
            // Auto color carries the value 0; the overload below stores a caller-given value under
            // the same auto type.
            TalretecParameterSet dlgset = new TalretecParameterSet((int)HwordDefine.Param.HPARAMSET_COLOR);
            dlgset.SetUInt((int)HwordDefine.Param.HPARAM_ColorType, Def.PIT_UI1, (int)HwordDefine.ColorType.ColorTypeAuto);
            dlgset.SetUInt((int)HwordDefine.Param.HPARAM_ColorValue, Def.PIT_UI1, 0x0);
            return dlgset;
        }

        public static TalretecParameterSet ToAutoColorParameterSet(int color)
        {
            TalretecParameterSet dlgset = new TalretecParameterSet((int)HwordDefine.Param.HPARAMSET_COLOR);
            dlgset.SetUInt((int)HwordDefine.Param.HPARAM_ColorType, Def.PIT_UI1, (int)HwordDefine.ColorType.ColorTypeAuto);
            dlgset.SetUInt((int)HwordDefine.Param.HPARAM_ColorValue, Def.PIT_UI1, color);
            return dlgset;
        }
        /// <summary>
        /// ColorInfo 를 ColorParameterSet 으로 변환하여줌
        /// </summary>
        /// <param name="colorInfo"></param>
        /// <returns></returns>
        public static TalretecParameterSet ToColorParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet dlgSet = new TalretecParameterSet((int)HwordDefine.Param.HPARAMSET_COLOR);

            // A null ColorInfo becomes the same auto set that ToAutoColorParameterSet() builds,
            // and ToColorInfo(TalretecParameterSet) turns that set back into null.
            if (colorInfo == null)
            {
                dlgSet.SetUInt((int)HwordDefine.Param.HPARAM_ColorType, Def.PIT_UI1, (int)HwordDefine.ColorType.ColorTypeAuto);
                dlgSet.SetUInt((int)HwordDefine.Param.HPARAM_ColorValue, Def.PIT_UI1, 0x0);
                return dlgSet;
            }

            // Only scheme and ARGB colors get a type and a value; for any other ColorInfoType
            // neither item is written, though the effects below still are.
            switch (colorInfo.Type)
            {
                case ColorInfoType.ColorSchemeStyle:
                    dlgSet.SetUInt((int)HwordDefine.Param.HPARAM_ColorType, Def.PIT_UI1, (int)HwordDefine.ColorType.ColorTypeScheme);
                    dlgSet.SetUInt((int)HwordDefine.Param.HPARAM_ColorValue, Def.PIT_UI1, (int)colorInfo.ColorSchemeStyle);
                    break;
                case ColorInfoType.Argb:
                {
                    // Same low-byte-red packing as GetColor, so ToColorInfo(uint) and the RGB
                    // branch of ToColorInfo(TalretecParameterSet) can read it back.
                    int r = colorInfo.ArgbValue.R | colorInfo.ArgbValue.G << 8 | colorInfo.ArgbValue.B << 16;
                    dlgSet.SetUInt((int)HwordDefine.Param.HPARAM_ColorType, Def.PIT_UI1, (int)HwordDefine.ColorType.ColorTypeRGB);
                    dlgSet.SetUInt((int)HwordDefine.Param.HPARAM_ColorValue, Def.PIT_UI1, r);
                }
                break;
            }

            // An empty effect list still attaches a zero-length array, while a null list attaches
            // nothing.
            if (colorInfo.ColorEffect != null)
            {
                int nCount = colorInfo.ColorEffect.Count;
                TalretecParameterArray arrayEffect = new TalretecParameterArray(nCount);
                {
                    for (int i = 0; i < nCount; i++)
                    {
                        TalretecParameterSet dlgColorEffect = new TalretecParameterSet((int)HwordDefine.Param.HPARAMSET_COLOR_EFFECT);
                        {
                            if (dlgColorEffect != null)
                            {
                                ColorEffect.ColorEffectitem item = colorInfo.ColorEffect[i];
                                // Effect types are stored offset by COLOR_EFFECT_FIRST_PARAM;
                                // ToColorInfo(TalretecParameterSet) subtracts the same offset, so the
                                // two must change together.
                                dlgColorEffect.SetUInt((int)HwordDefine.Param.HPARAM_ColorEffectType, Def.PIT_UI4, (int)(item.Type + (int)HwordDefine.ColorEffectparam.COLOR_EFFECT_FIRST_PARAM));
                                dlgColorEffect.SetFloat((int)HwordDefine.Param.HPARAM_ColorEffectValue, Def.PIT_F, item.Value);

                                arrayEffect.SetItemSet(i, dlgColorEffect);
                                // Each effect set is disposed right after it is stored in the
                                // array, and the array right after it is stored in dlgSet, so
                                // neither may be used afterwards.
                                dlgColorEffect.Dispose();
                                dlgColorEffect = null;
                            }
                        }
                    }
                    dlgSet.SetItemArray((int)HwordDefine.Param.HPARAM_ColorEffectList, arrayEffect);
                    arrayEffect.Dispose();
                    arrayEffect = null;
                }
            }

        

            return dlgSet;
        }
        
        /// <summary>
        /// GetColor로 구해진 색을 ColorInfo 객체로 변환하여 줌.
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static ColorInfo ToColorInfo(uint color)
        {
            // RGB로 넘어오므로 BGR로 swap
            uint rgb = (((color & 0x000000FF) << 16) | (color & 0x0000FF00) | ((color & 0x00FF0000) >> 16));
            // Inverse of GetColor: swapping the outer bytes of 0x00563412 gives 0x123456, which
            // yields red 0x12, green 0x34 and blue 0x56; the top byte is ignored.
            int red = (int)(rgb & 0x00FF0000) >> 16;
            int green = (int)(rgb & 0x0000FF00) >> 8;
            int blue = (int)(rgb & 0x000000FF);

            return new ColorInfo(System.Windows.Media.Color.FromRgb((Byte)red, (Byte)green, (Byte)blue));
        }

        /// <summary>
        /// ColorParameterSet을 ColorInfo로 전환
        /// </summary>
        /// <param name="colorSet"></param>
        /// <returns></returns>
        public static ColorInfo ToColorInfo(TalretecParameterSet colorSet)
        {
            if (colorSet == null)
                return null;

            ColorEffect colorEffect = null;

            // Effects are read first so that whichever color branch runs can attach them; each
            // type has COLOR_EFFECT_FIRST_PARAM subtracted, mirroring ToColorParameterSet.
            if (colorSet.ItemExist((int)HwordDefine.Param.HPARAM_ColorEffectList))
            {
                TalretecParameterArray arrayEffect = colorSet.GetItemArray((int)HwordDefine.Param.HPARAM_ColorEffectList);
                if (arrayEffect != null && arrayEffect.GetCount() > 0)
                {
                    int nCount = arrayEffect.GetCount();
                    colorEffect = new ColorEffect();
                    for (int i = 0; i < nCount; i++)
                    {
                        TalretecParameterSet dlgColorEffectSet = arrayEffect.GetItemSet(i);
                        if (dlgColorEffectSet != null)
                        {
                            int type = dlgColorEffectSet.GetUInt((int)HwordDefine.Param.HPARAM_ColorEffectType);
                            float value = dlgColorEffectSet.GetFloat((int)HwordDefine.Param.HPARAM_ColorEffectValue);
                            colorEffect.Add((ColorEffectType)(type - (int)HwordDefine.ColorEffectparam.COLOR_EFFECT_FIRST_PARAM), value);
                        }
                    }
                }
            }

            int flag   = colorSet.GetInt((int)HwordDefine.Param.HPARAM_ColorType);
            uint color = (uint)colorSet.GetUInt((int)HwordDefine.Param.HPARAM_ColorValue);

            // RGB unpacks the same way as ToColorInfo(uint), and the scheme and system types both
            // become a ColorSchemeStyle built from the raw value. Auto and any other type return
            // null, dropping any effects read above.
            switch ((HwordDefine.ColorType)flag)
            {
                case HwordDefine.ColorType.ColorTypeRGB:
                {
                    // BGR로 넘어오므로 RGB로 swap
                    uint rgb = (((color & 0x000000FF) << 16) | (color & 0x0000FF00) | ((color & 0x00FF0000) >> 16));
                    int r = (int)(rgb & 0x00FF0000) >> 16;
                    int g = (int)(rgb & 0x0000FF00) >> 8;
                    int b = (int)(rgb & 0x000000FF);

                    return new ColorInfo(System.Windows.Media.Color.FromRgb((Byte)r, (Byte)g, (Byte)b), null, colorEffect);
                }
                case HwordDefine.ColorType.ColorTypeScheme:
                {
                    return new ColorInfo((ColorSchemeStyle)(int)color, null, colorEffect);
                }
                case HwordDefine.ColorType.ColorTypeSystem:
                {
                    return new ColorInfo((ColorSchemeStyle)(int)color, null, colorEffect);
                }
            }

            return null;
        }

        /// <summary>
        /// 매개변수 셋을 보내
        /// 해당 다이얼로그를 열어주고 다이얼로그 결과 매개변수 셋을 받아서 리턴합니다.
        /// 결과 매개변수 셋이 없거나 null이면 다이얼로그에서 취소하였거나 실패를 의미함
        /// </summary>
        /// <param name="dlgSet"></param>
        /// <returns></returns>
        public static TalretecParameterSet ShowDialog(Command command, TalretecParameterSet dlgSet)
        {
            // Returns null on null input, when the actor's Init fails, or when Modify returns 0.
            // If no IHwordActor is created, or the command is not an HwordCommand, dlgSet comes
            // back unchanged without any actor running.
            if (command == null || dlgSet == null)
                return null;

            IHwordActor actor = HwordApp.ActorManager.Create(command, null) as IHwordActor;
            if (actor != null)
            {
                var hwordCommand = command as HwordCommand;
                if (hwordCommand != null)
                {
                    if (actor.Init(hwordCommand) == false)
                    {
                        return null;
                    }
                    // Modify takes the set by ref, so the set returned may be a different object
                    // from the one passed in.
                    int res = actor.Modify(ref dlgSet);
                    if (res == 0)
                    {
                        return null;
                    }
                }
            }

            return dlgSet;
        }
    }
}
