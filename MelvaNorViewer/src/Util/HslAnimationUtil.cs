/*
 * Turns animation settings into what the option controls show: resource keys and icons for a
 * direction, and list positions for the text unit, font size, property value and path type. Every
 * member except the constructor is static, and there are no fields, so calls share no state and
 * can come in any order. The two direction lookups take the same enum and the same exit flag and
 * return a string key and an Image. The two path-type lookups work as a pair:
 * GetPathTypeImageString picks an option group for an animation ID, and GetPathTypeSelectIndex
 * gives that ID's position inside the group. The three parameter-set readers each check that their
 * item exists before reading it, and return -1 when no listed value matches.
 */
using System;
using Talretec.Base.Type;
using Talretec.Controls;

using Hsl.Define;
using Talretec.Office.Util;
using BriraTor;


namespace Hsl.Util
{
    /// <summary>
    /// Maps animation settings (direction, text unit, font size, property value, path type) to
    /// resource keys, icons and list positions for the animation option controls.
    /// </summary>
    public sealed class HslAnimationUtil
    {
        /// <summary>
        /// Returns a string resource key for a direction. With bDisAppear set, the eight linear
        /// directions are mirrored, so an exit moving LeftToRight is labelled "MoveLeft", not
        /// "MoveRight". Unlisted values fall back to IDS_DirectionNone.
        /// </summary>
        public static string GetDirectionResourceString(HslAnimationDef.HslDirection dir, Boolean bDisAppear)
        {
            // This starting value is the result for any unmatched direction. The switch has no
            // default branch, so a value that hits no case returns it unchanged.
            string resourceKey = "IDS_DirectionNone";
            switch (dir)
            {
                // None assigns the key the variable already holds. The case makes the mapping
                // explicit but does not change the result.
                case HslAnimationDef.HslDirection.eAnimationDirection_None:
                    {
                        resourceKey = "IDS_DirectionNone";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_LeftToRight:
                    {
                        // Exit effects report the opposite side, so the true and false branches
                        // swap keys against RightToLeft below.
                        if (bDisAppear)
                            resourceKey = "IDS_MoveLeft";
                        else
                            resourceKey = "IDS_MoveRight";
                        break;
                    }

                // Each pair of opposite directions uses the same two keys in reverse order. An
                // exit moving RightToLeft gets IDS_MoveRight, which is the entrance key of
                // LeftToRight.
                case HslAnimationDef.HslDirection.eAnimationDirection_RightToLeft:
                    {
                        if (bDisAppear)
                            resourceKey = "IDS_MoveRight";
                        else
                            resourceKey = "IDS_MoveLeft";
                        break;
                    }
                // This is the vertical pair. An entrance moving TopToBottom is labelled
                // IDS_MoveDown, while an exit moving the same way is labelled IDS_MoveUp.
                case HslAnimationDef.HslDirection.eAnimationDirection_TopToBottom:
                    {
                        if (bDisAppear)
                            resourceKey = "IDS_MoveUp";
                        else
                            resourceKey = "IDS_MoveDown";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_BottomToTop:
                    {
                        if (bDisAppear)
                            resourceKey = "IDS_MoveDown";
                        else
                            resourceKey = "IDS_MoveUp";
                        break;
                    }
                // This is the first diagonal pair, matched with RightBottomToLeftTop. An entrance
                // gives IDS_MoveLowerRight; an exit gives IDS_MoveUpperLeft, which is the entrance
                // key of RightBottomToLeftTop.
                case HslAnimationDef.HslDirection.eAnimationDirection_LeftTopToRightBottom:
                    {
                        if (bDisAppear)
                            resourceKey = "IDS_MoveUpperLeft";
                        else
                            resourceKey = "IDS_MoveLowerRight";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_RightBottomToLeftTop:
                    {
                        if (bDisAppear)
                            resourceKey = "IDS_MoveLowerRight";
                        else
                            resourceKey = "IDS_MoveUpperLeft";
                        break;
                    }
                // This is the second diagonal pair, matched with LeftBottomToRightTop. An entrance
                // gives IDS_MoveLowerLeft and an exit gives IDS_MoveUpperRight.
                case HslAnimationDef.HslDirection.eAnimationDirection_RightTopToLeftBottom:
                    {
                        if (bDisAppear)
                            resourceKey = "IDS_MoveUpperRight";
                        else
                            resourceKey = "IDS_MoveLowerLeft";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_LeftBottomToRightTop:
                    {
                        if (bDisAppear)
                            resourceKey = "IDS_MoveLowerLeft";
                        else
                            resourceKey = "IDS_MoveUpperRight";
                        break;
                    }
                // From here on, each case has a fixed key, except Center and Bottom, which pick a
                // separate "_2" key for exits.
                case HslAnimationDef.HslDirection.eAnimationDirection_OutToIn:
                    {
                        // OutToIn and In both yield "Inside" keys, but different ones: OutToIn
                        // gives the plain key and In gives the "_2" key. Out and InToOut split the
                        // "Outside" keys the same way.
                        resourceKey = "IDS_Animation_Propertie_Inside";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_InToOut:
                    {
                        resourceKey = "IDS_Animation_Propertie_Outside";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Width:
                    {
                        resourceKey = "IDS_Animation_Propertie_Horizontal";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Length:
                    {
                        resourceKey = "IDS_Animation_Propertie_Vertical";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_In:
                    {
                        resourceKey = "IDS_Animation_Propertie_Inside_2";
                        break;
                    }
                // Only this case and Bottom look at bDisAppear outside the eight linear
                // directions. An exit from Center gets the "_2" variant of the screen-center key.
                case HslAnimationDef.HslDirection.eAnimationDirection_Center:
                    {
                        if (bDisAppear)
                            resourceKey = "IDS_Animation_Propertie_InFromScreenCenter_2";
                        else
                            resourceKey = "IDS_Animation_Propertie_InFromScreenCenter";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_InLittle:
                    {
                        resourceKey = "IDS_Animation_Propertie_SlightlyInside";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Out:
                    {
                        resourceKey = "IDS_Animation_Propertie_Outside_2";
                        break;
                    }
                // An exit toward Bottom gets IDS_Animation_Propertie_OutsideBottomScreen_2. An
                // entrance gets the key without the suffix.
                case HslAnimationDef.HslDirection.eAnimationDirection_Bottom:
                    {
                        if (bDisAppear)
                            resourceKey = "IDS_Animation_Propertie_OutsideBottomScreen_2";
                        else
                            resourceKey = "IDS_Animation_Propertie_OutsideBottomScreen";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_OutLittle:
                    {
                        resourceKey = "IDS_Animation_Propertie_SlightlyOutside";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_ToAside:
                    {
                        resourceKey = "IDS_Animation_Propertie_Side";
                        break;
                    }
                // Each clock case keeps the number from its enum name in its key, so Clock8 maps
                // to IDS_Animation_Propertie_Clock_8.
                case HslAnimationDef.HslDirection.eAnimationDirection_Clock1:
                    {
                        resourceKey = "IDS_Animation_Propertie_Clock_1";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Clock2:
                    {
                        resourceKey = "IDS_Animation_Propertie_Clock_2";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Clock3:
                    {
                        resourceKey = "IDS_Animation_Propertie_Clock_3";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Clock4:
                    {
                        resourceKey = "IDS_Animation_Propertie_Clock_4";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Clock8:
                    {
                        resourceKey = "IDS_Animation_Propertie_Clock_8";
                        break;
                    }
            }
            // Every branch assigns a non-empty literal, and the starting value is one too. The
            // result is therefore never null or empty.
            return resourceKey;
        }

        /// <summary>
        /// Image counterpart of GetDirectionResourceString. It mirrors the same eight linear
        /// directions on bDisAppear but, unlike the string version, has no None case.
        /// </summary>
        public static Image GetDirectionResourceImage(HslAnimationDef.HslDirection dir, Boolean bDisAppear)
        {
            // Stays empty for None and for any unlisted direction, so GetImage is then asked for
            // an empty key.
            string resourceKey = "";
            // The cases match those of GetDirectionResourceString except None. The eight linear
            // directions swap icons on bDisAppear in the same way.
            switch (dir)
            {

                // An exit moving LeftToRight gets the "_left.png" icon, matching the IDS_MoveLeft
                // label the string version returns for the same input.
                case HslAnimationDef.HslDirection.eAnimationDirection_LeftToRight:
                    {
                        if (bDisAppear)
                            resourceKey = "transition_setting_direction_left.png";
                        else
                            resourceKey = "transition_setting_direction_right.png";
                        break;
                    }

                case HslAnimationDef.HslDirection.eAnimationDirection_RightToLeft:
                    {
                        if (bDisAppear)
                            resourceKey = "transition_setting_direction_right.png";
                        else
                            resourceKey = "transition_setting_direction_left.png";
                        break;
                    }
                // This is the vertical pair. An entrance moving TopToBottom shows the "_down.png"
                // icon, and an exit moving the same way shows "_up.png".
                case HslAnimationDef.HslDirection.eAnimationDirection_TopToBottom:
                    {
                        if (bDisAppear)
                            resourceKey = "transition_setting_direction_up.png";
                        else
                            resourceKey = "transition_setting_direction_down.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_BottomToTop:
                    {
                        if (bDisAppear)
                            resourceKey = "transition_setting_direction_down.png";
                        else
                            resourceKey = "transition_setting_direction_up.png";
                        break;
                    }
                // Diagonal icons put the horizontal side first, so the IDS_MoveUpperLeft label
                // pairs with "left_up.png". An entrance moving LeftTopToRightBottom gets
                // "right_down.png".
                case HslAnimationDef.HslDirection.eAnimationDirection_LeftTopToRightBottom:
                    {
                        if (bDisAppear)
                            resourceKey = "transition_setting_direction_left_up.png";
                        else
                            resourceKey = "transition_setting_direction_right_down.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_RightBottomToLeftTop:
                    {
                        if (bDisAppear)
                            resourceKey = "transition_setting_direction_right_down.png";
                        else
                            resourceKey = "transition_setting_direction_left_up.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_RightTopToLeftBottom:
                    {
                        if (bDisAppear)
                            resourceKey = "transition_setting_direction_right_up.png";
                        else
                            resourceKey = "transition_setting_direction_left_down.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_LeftBottomToRightTop:
                    {
                        if (bDisAppear)
                            resourceKey = "transition_setting_direction_left_down.png";
                        else
                            resourceKey = "transition_setting_direction_right_up.png";
                        break;
                    }
                // The eight linear directions, OutToIn and InToOut use "transition_setting_"
                // icons. Every case from Width on uses "animation_setting_" icons.
                case HslAnimationDef.HslDirection.eAnimationDirection_OutToIn:
                    {
                        resourceKey = "transition_setting_direction_in.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_InToOut:
                    {
                        resourceKey = "transition_setting_direction_out.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Width:
                    {
                        resourceKey = "animation_setting_direction_horizontal.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Length:
                    {
                        resourceKey = "animation_setting_direction_vertical.png";
                        break;
                    }
                // In and InLittle use "inside_1" and "inside_2". Out and OutLittle use "outside_1"
                // and "outside_2" in the same way.
                case HslAnimationDef.HslDirection.eAnimationDirection_In:
                    {
                        resourceKey = "animation_setting_direction_inside_1.png";
                        break;
                    }
                // Center and Bottom ignore bDisAppear here, although the string version uses it
                // for them.
                case HslAnimationDef.HslDirection.eAnimationDirection_Center:
                    {
                        resourceKey = "animation_setting_direction_inside_center.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_InLittle:
                    {
                        resourceKey = "animation_setting_direction_inside_2.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Out:
                    {
                        resourceKey = "animation_setting_direction_outside_1.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Bottom:
                    {
                        resourceKey = "animation_setting_direction_outside_down.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_OutLittle:
                    {
                        resourceKey = "animation_setting_direction_outside_2.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_ToAside:
                    {
                        resourceKey = "animation_setting_direction_side.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Clock1:
                    {
                        resourceKey = "animation_setting_direction_rib_1.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Clock2:
                    {
                        resourceKey = "animation_setting_direction_rib_2.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Clock3:
                    {
                        resourceKey = "animation_setting_direction_rib_3.png";
                        break;
                    }
                case HslAnimationDef.HslDirection.eAnimationDirection_Clock4:
                    {
                        resourceKey = "animation_setting_direction_rib_4.png";
                        break;
                    }
                // Clock8 uses the "rib_5" icon; the icon numbers do not follow the clock numbers.
                case HslAnimationDef.HslDirection.eAnimationDirection_Clock8:
                    {
                        resourceKey = "animation_setting_direction_rib_5.png";
                        break;
                    }
            }
            // The key goes straight to the shared image manager. This method does not check the
            // Image that comes back.
            return HslApp.ImageManager.GetImage(resourceKey);
        }

        /// <summary>
        /// Converts the text animation unit into a list position: All 0, Word 1, Char 2. Returns -1
        /// when the item is absent or holds any other unit.
        /// </summary>
        public static int GetSquenceSelectIndex(TalretecParameterSet effectSet)
        {
            // -1 stays the result when the item is missing, so callers can tell "no value" apart
            // from the first position, 0.
            int ret = -1;
            // Item 28683 is read as a uint and cast to TextAnimationUnit, so an out-of-range value
            // falls through the switch and leaves -1.
            if (effectSet.ItemExist(28683))
            {
                // GetUInt is called only after ItemExist succeeds, so a missing item is never
                // read.
                HslAnimationDef.TextAnimationUnit unit = (HslAnimationDef.TextAnimationUnit)effectSet.GetUInt(28683);
                // A stored value equal to textAnimationUnitWord gives 1; textAnimationUnitChar
                // gives 2.
                switch (unit)
                {
                    case HslAnimationDef.TextAnimationUnit.textAnimationUnitAll:
                        ret = 0;
                        break;
                    case HslAnimationDef.TextAnimationUnit.textAnimationUnitWord:
                        ret = 1;
                        break;
                    case HslAnimationDef.TextAnimationUnit.textAnimationUnitChar:
                        ret = 2;
                        break;
                }
            }
            // The result is one of -1, 0, 1 or 2.
            return ret;
        }

        /// <summary>
        /// Maps the font size value in item 28678 to a list position: 25 gives 0, 50 gives 1, 150
        /// gives 2, 400 gives 3. Any other value gives -1.
        /// </summary>
        public static int GetFontSizeSelectIndex(TalretecParameterSet effectSet)
        {
            // -1 covers both a missing item and an unlisted size, so the caller cannot tell the
            // two apart.
            int ret = -1;
            // The font size item is read as a float. The text unit above is read with GetUInt.
            if (effectSet.ItemExist(28678))
            {
                // The tests run in ascending order, and a match stops the chain. A stored 150
                // fails the 25 and 50 tests and gives 2.
                float y = effectSet.GetFloat(28678);
                // Exact float equality, so a stored 49.9 matches no entry and yields -1 instead of
                // the nearest position.
                if (y == 25)
                {
                    ret = 0;
                }
                else if (y == 50)
                {
                    ret = 1;
                }
                else if (y == 150)
                {
                    ret = 2;
                }
                else if (y == 400)
                {
                    ret = 3;
                }

            }
            // The result is one of -1, 0, 1, 2 or 3.
            return ret;
        }

        /// <summary>
        /// Maps the value in item 28687 to a list position: 25 gives 0, 50 gives 1, 75 gives 2, 100
        /// gives 3. Any other value, or a missing item, gives -1.
        /// </summary>
        public static int GetPropertySelectIndex(TalretecParameterSet effectSet)
        {
            // This uses the same pattern as GetFontSizeSelectIndex. Positions 0 and 1 also stand
            // for 25 and 50, but positions 2 and 3 stand for 75 and 100.
            int ret = -1;
            // The initial 18 is overwritten before any comparison and never affects the result.
            float y = 18;
            // The float is read only after ItemExist confirms the item, as in the other readers.
            if (effectSet.ItemExist(28687))
            {
                // A stored 75 fails the 25 and 50 tests and gives 2. A stored 80 matches nothing
                // and leaves -1.
                y = effectSet.GetFloat(28687);
                if (y == 25)
                {
                    ret = 0;
                }
                else if (y == 50)
                {
                    ret = 1;
                }
                else if (y == 75)
                {
                    ret = 2;
                }
                else if (y == 100)
                {
                    ret = 3;
                }

            }
            // The result is one of -1, 0, 1, 2 or 3.
            return ret;
        }

        /// <summary>
        /// Groups animation IDs into option-image resource keys (shapes, repeat, turn, line, arc).
        /// Returns null for any ID not listed.
        /// </summary>
        public static string GetPathTypeImageString(int animationID)
        {
            // Unknown IDs leave null here. The direction lookups instead fall back to a key or an
            // empty string.
            string resourceKey = null;
            switch (animationID)
            {
                // The shapes group has ten IDs. GetPathTypeSelectIndex places them at positions 0
                // to 9, one each, in an order that differs from the ID order: 18 is first and 16
                // is last.
                case 13:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 24:
                case 25:
                    resourceKey = "IDD_AnimationOptionShapes";
                    break;

                // The repeat group has three IDs. GetPathTypeSelectIndex gives 101 position 0, 100
                // position 1 and 102 position 2.
                case 100:
                case 101:
                case 102:
                    resourceKey = "IDD_AnimationOptionRepeat";
                    break;

                // In the turn group, GetPathTypeSelectIndex gives 122, 125, 139 and 127 the
                // positions 0 to 3.
                case 122:
                case 125:
                case 127:
                case 139:
                    resourceKey = "IDD_AnimationOptionTurn";
                    break;

                // In the line group, 123, 138, 133 and 140 take positions 0 to 3 in
                // GetPathTypeSelectIndex.
                case 123:
                case 133:
                case 138:
                case 140:
                    resourceKey = "IDD_AnimationOptionLine";
                    break;

                // In the arc group, 124, 134, 129 and 141 take positions 0 to 3. An ID added to
                // any group here needs a matching position there.
                case 124:
                case 129:
                case 134:
                case 141:
                    resourceKey = "IDD_AnimationOptionArc";
                    break;
            }
            // The result is one of the five group keys, or null.
            return resourceKey;
        }

        /// <summary>
        /// Position of an animation ID inside the option list chosen by GetPathTypeImageString. For
        /// example, 18, 101, 122, 123 and 124 are each the first entry of their own group.
        /// Positions restart at 0 in every group.
        /// </summary>
        public static int GetPathTypeSelectIndex(int animationID)
        {
            // -1 is the result for any ID outside the five groups.
            int ret = -1;
            switch (animationID)
            {
                // Each position lists at most one ID from each group. That way every ID's position
                // is unique within the group GetPathTypeImageString gives it.
                case 18:
                case 101:
                case 122:
                case 123:
                case 124:
                    ret = 0;
                    break;

                // Position 1 holds 13 from shapes, 100 from repeat, 125 from turn, 134 from arc
                // and 138 from line.
                case 13:
                case 100:
                case 125:
                case 134:
                case 138:
                    ret = 1;
                    break;

                // Position 2 is the last one the repeat group uses, through 102.
                case 21:
                case 102:
                case 129:
                case 133:
                case 139:
                    ret = 2;
                    break;

                // Only four IDs are listed here, because the repeat group has no fourth entry.
                case 19:
                case 127:
                case 140:
                case 141:
                    ret = 3;
                    break;

                // IDs 24, 25, 17, 22, 20 and 16 belong only to the shapes group, which has more
                // entries, so they take positions 4 to 9.
                case 24:
                    ret = 4;
                    break;

                case 25:
                    ret = 5;
                    break;

                case 17:
                    ret = 6;
                    break;

                case 22:
                    ret = 7;
                    break;

                case 20:
                    ret = 8;
                    break;

                case 16:
                    ret = 9;
                    break;

                // These IDs, like every other unlisted ID, deliberately return -1.
                case 14:
                // Every ID in this list also gets null from GetPathTypeImageString, so both
                // lookups agree that it belongs to no group.
                case 15:
                case 23:
                case 126:
                case 128:
                case 130:
                case 131:
                case 132:
                case 135:
                case 136:
                case 137:
                default:
                    break;

            }
            // The result is -1 or a position from 0 to 9, and only shapes IDs reach positions
            // above 3.
            return ret;
        }

        /// <summary>
        /// An instance has no fields and the public methods are all static, so constructing one
        /// gives access to nothing the static calls do not.
        /// </summary>
        public HslAnimationUtil()
        {
        }
    }
}
