/*
 * Holds the numeric transition ids and the tables that turn transition, theme-show skin and
 * attribute values into string resource keys. Plain ids run from 0 to 24, Random is 100, and the
 * extended ids start after 4096. The three static dictionaries are built once, when the class is
 * first used, and are looked up by int key. A value missing from a table has no key, so an indexer
 * lookup for it throws KeyNotFoundException while TryGetValue returns false. AttributeSubType and
 * ThemeShowSkinType name the keys used by the attribute and skin tables.
 */
using BriraTor;
using System.Collections.Generic;
using Hsl.Define;

namespace Hsl.Define
{
    /// <summary>
    /// It has no access modifier, so it is internal to its assembly; it carries only constants,
    /// static tables and nested enums.
    /// </summary>
    class HslTransitionDef
    {
        /// <summary>
        /// 0 means no transition; all three tables map key 0 to the same resource key, IDS_None.
        /// </summary>
        public const int NoTransition = 0;
        /// <summary>
        /// Ids 1 to 24 have no gaps, and each of them has an entry in transitionListMap.
        /// </summary>
        public const int Transition_Push = 1;
        /// <summary>
        /// Constant names and resource keys differ in places: Transition_Moveout maps to the SLIDE
        /// key and Transition_Sliden to SLIDEIN. Go by the table, not the name.
        /// </summary>
        public const int Transition_Moveout = 2;
        public const int Transition_Sliden = 3;
        public const int Transition_Wipeout = 4;
        public const int Transition_Step = 5;
        public const int Transition_Mosaic = 6;
        public const int Transition_Vsplit = 7;
        public const int Transition_Hsplit = 8;
        public const int Transition_Fourboxwipe = 9;
        public const int Transition_Wave = 10;
        /// <summary>
        /// Likewise, Transition_Raidar (11) maps to the CLOCKWIPE key, Transition_Step (5) to
        /// BOXWIPE and Transition_Iris (20) to CIRCULAR.
        /// </summary>
        public const int Transition_Raidar = 11;
        public const int Transition_Dissolve = 12;
        public const int Transition_Fadein = 13;
        public const int Transition_Scatter = 14;
        public const int Transition_Cut = 15;
        public const int Transition_CutToBlack = 16;
        public const int Transition_Thread = 17;
        public const int Transition_Blinds = 18;
        public const int Transition_Brush = 19;
        public const int Transition_Iris = 20;
        public const int Transition_Diamond = 21;
        public const int Transition_Clockwise = 22;
        public const int Transition_Vtype = 23;
        public const int Transition_Square = 24;
        /// <summary>
        /// Marks the start of the extended range rather than naming a transition: transitionListMap
        /// has no entry for 4096, and extended ids begin at 4097.
        /// </summary>
        public const int Transition_ExtType_Start = 4096;
        public const int Transition_Spray = 4097;
        public const int Transition_Scale = 4098;
        public const int Transition_ScaleRotate = 4099;
        public const int Transition_Pivot = 4100;
        public const int Transition_Open = 4101;
        public const int Transition_Flip = 4102;
        public const int Transition_TileFlip = 4103;
        public const int Transition_Cube = 4104;
        public const int Transition_Reflection = 4105;
        public const int Transition_Swap = 4106;
        public const int Transition_Doorway = 4107;
        public const int Transition_RevolvingDoor = 4108;
        public const int Transition_Explosion = 4109;
        public const int Transition_Helix = 4110;
        public const int Transition_PageRoll = 4111;
        public const int Transition_PageFlip = 4112;
        public const int Transition_FilmEffect = 4113;
        public const int Transition_Curtain = 4114;
        /// <summary>
        /// Transition_Character (4115) has no entry in transitionListMap, so it has no display key.
        /// </summary>
        public const int Transition_Character = 4115;
        public const int Transition_FadeColor = 4116;
        /// <summary>
        /// No constant is declared for 4118; the ids jump from 4117 to 4119.
        /// </summary>
        public const int Transition_ThemeBirthday = 4117;
        public const int Transition_ThemePetal = 4119;
        public const int Transition_ThemeBubble = 4120;
        public const int Transition_ThemeFallenleaves = 4121;
        public const int Transition_ThemeSnow = 4122;
        public const int Transition_ThemeMusic = 4123;
        public const int Transition_ThemeArt = 4124;
        public const int Transition_ThemeSnowFlake = 4125;
        public const int Transition_ThemeSmoke = 4126;
        public const int Transition_ThemeFlame = 4127;
        public const int Transition_Golddust = 4128;
        public const int Transition_WrinklePaper = 4129;
        public const int Transition_Crash = 4130;
        public const int Transition_CheckerBoard = 4131;
        public const int Transition_VaultDoor = 4132;
        public const int Transition_Demolish = 4133;
        public const int Transition_Sphere = 4134;
        public const int Transition_Shutter = 4135;
        public const int Transition_Gallery = 4136;
        /// <summary>
        /// Transition_Flopone, Transition_Floptwo and Transition_Bookcase (4137 to 4139) are not in
        /// transitionListMap.
        /// </summary>
        public const int Transition_Flopone = 4137;
        public const int Transition_Floptwo = 4138;
        public const int Transition_Bookcase = 4139;
        /// <summary>
        /// Transition_CounterClockwise reuses the attribute key IDS_Transition_Attribute_Ccw, the
        /// same string that attributeListMap gives rot_ccw.
        /// </summary>
        public const int Transition_CounterClockwise = 4140;
        public const int Transition_Appear = 4141;
        public const int Transition_Ripple = 4142;
        public const int Transition_Vortex = 4143;
        /// <summary>
        /// Transition_Fallover and Transition_Drape (4144 and 4145) are also absent from
        /// transitionListMap.
        /// </summary>
        public const int Transition_Fallover = 4144;
        public const int Transition_Drape = 4145;
        /// <summary>
        /// Random sits at 100, outside both the 0 to 24 block and the range from 4096, and it has
        /// its own key in the table.
        /// </summary>
        public const int Transition_Random = 100;

        /// <summary>
        /// Built once by the static initializer through Add calls, so a duplicate key here would
        /// throw a TypeInitializationException when the class is first used. Entries follow the
        /// order in which the constants are declared, skipping the unmapped ones. The extended keys
        /// use numbered Basic, Active and Unusal schemes whose numbers do not follow id order:
        /// Spray (4097) maps to IDS_TransitionBasic19, Scale (4098) to IDS_TransitionBasic21 and
        /// ScaleRotate (4099) to IDS_TransitionBasic13.
        /// </summary>
        public static Dictionary<int, string> transitionListMap = new Dictionary<int, string>()
        {
            {NoTransition,"IDS_None"},
            {Transition_Push,"IDS_TRANSITION_NAME_PUSH"},
            {Transition_Moveout,"IDS_TRANSITION_NAME_SLIDE"},
            {Transition_Sliden,"IDS_TRANSITION_NAME_SLIDEIN"},
            {Transition_Wipeout,"IDS_TRANSITION_NAME_WIPE"},
            {Transition_Step,"IDS_TRANSITION_NAME_BOXWIPE"},
            {Transition_Mosaic,"IDS_TRANSITION_NAME_MOSAIC"},
            {Transition_Vsplit,"IDS_TRANSITION_NAME_VERTICALSPLIT"},
            {Transition_Hsplit,"IDS_TRANSITION_NAME_HORZSPLIT"},
            {Transition_Fourboxwipe,"IDS_TRANSITION_NAME_FOURBOXWIPE"},
            {Transition_Wave,"IDS_TRANSITION_NAME_WAVE"},
            {Transition_Raidar,"IDS_TRANSITION_NAME_CLOCKWIPE"},
            {Transition_Dissolve,"IDS_TRANSITION_NAME_DISSOLVE"},
            {Transition_Fadein,"IDS_TRANSITION_NAME_FADEIN"},
            {Transition_Scatter,"IDS_TRANSITION_NAME_SCATTER"},
            {Transition_Cut,"IDS_TRANSITION_NAME_CUT"},
            {Transition_CutToBlack,"IDS_TRANSITION_NAME_CUTTOBACK"},
            {Transition_Thread,"IDS_TRANSITION_NAME_THREAD"},
            {Transition_Blinds,"IDS_TRANSITION_NAME_BLINDS"},
            {Transition_Brush,"IDS_TRANSITION_NAME_BRUSH"},
            {Transition_Iris,"IDS_TRANSITION_NAME_CIRCULAR"},
            {Transition_Diamond,"IDS_TRANSITION_NAME_DIAMOND"},
            {Transition_Clockwise,"IDS_TRANSITION_NAME_CLOCKWISE"},
            {Transition_Vtype,"IDS_TRANSITION_NAME_VTYPE"},
            {Transition_Square,"IDS_TRANSITION_NAME_SQUARE"},
            {Transition_Spray,"IDS_TransitionBasic19"},
            {Transition_Scale,"IDS_TransitionBasic21"},
            {Transition_ScaleRotate,"IDS_TransitionBasic13"},
            {Transition_Pivot,"IDS_TransitionBasic14"},
            {Transition_Open,"IDS_TransitionActive11"},
            {Transition_Flip,"IDS_TransitionActive3"},
            {Transition_TileFlip,"IDS_TransitionActive5"},
            {Transition_Cube,"IDS_TransitionActive8"},
            {Transition_Reflection,"IDS_TransitionActive17"},
            {Transition_Swap,"IDS_TransitionActive16"},
            {Transition_Doorway,"IDS_TransitionActive15"},
            {Transition_RevolvingDoor,"IDS_TransitionActive10"},
            {Transition_Explosion,"IDS_TransitionActive18"},
            {Transition_Helix,"IDS_TransitionActive4"},
            {Transition_PageRoll,"IDS_TransitionActive12"},
            {Transition_PageFlip,"IDS_TransitionActive13"},
            {Transition_FilmEffect,"IDS_TransitionUnusal12"},
            {Transition_Curtain,"IDS_TransitionUnusal13"},
            {Transition_FadeColor,"IDS_TransitionBasic9"},
            {Transition_ThemeBirthday,"IDS_TransitionUnusal5"},
            {Transition_ThemePetal,"IDS_TransitionUnusal1"},
            {Transition_ThemeBubble,"IDS_TransitionUnusal2"},
            {Transition_ThemeFallenleaves,"IDS_TransitionUnusal3"},
            {Transition_ThemeSnow,"IDS_TransitionUnusal4"},
            {Transition_ThemeMusic,"IDS_TransitionUnusal6"},
            {Transition_ThemeArt,"IDS_TransitionUnusal7"},
            {Transition_ThemeSnowFlake,"IDS_TransitionUnusal8"},
            {Transition_ThemeSmoke,"IDS_TransitionUnusal9"},
            {Transition_ThemeFlame,"IDS_TransitionUnusal10"},
            {Transition_Golddust,"IDS_TransitionActive19"},
            {Transition_WrinklePaper,"IDS_TransitionActive14"},
            {Transition_Crash,"IDS_TransitionActive20"},
            {Transition_CheckerBoard,"IDS_TransitionActive6"},
            {Transition_VaultDoor,"IDS_TransitionUnusal14"},
            {Transition_Demolish,"IDS_TransitionActive21"},
            {Transition_Sphere,"IDS_TransitionActive9"},
            {Transition_Shutter,"IDS_TransitionUnusal11"},
            {Transition_Gallery,"IDS_TransitionActive23"},
            {Transition_CounterClockwise,"IDS_Transition_Attribute_Ccw"},
            {Transition_Appear,"IDS_TransitionBasic11"},
            {Transition_Ripple,"IDS_TransitionBasic20"},
            {Transition_Vortex,"IDS_TransitionActive22"},
            {Transition_Random,"IDS_TransitionBasic22"}
        };

        /// <summary>
        /// Keys 0 to 14 are written as literals but line up with ThemeShowSkinType values: 4 is
        /// SkinTypeSpring and maps to IDS_ThemeShowSeason1, and 14 is SkinTypeCustom and maps to
        /// IDS_ThemeShowCustom1. Every value from 0 to 14 has an entry; SkinTypeEnd (15) does not.
        /// A new skin type needs a matching literal key added here.
        /// </summary>
        public static Dictionary<int, string> themeShowSkinListMap = new Dictionary<int, string>()
        {
            {0,"IDS_None"},
            {1,"IDS_ThemeShowMedia1"},
            {2,"IDS_ThemeShowMedia2"},
            {3,"IDS_ThemeShowMedia3"},
            {4,"IDS_ThemeShowSeason1"},
            {5,"IDS_ThemeShowSeason2"},
            {6,"IDS_ThemeShowSeason3"},
            {7,"IDS_ThemeShowSeason4"},
            {8,"IDS_ThemeShowOther1"},
            {9,"IDS_ThemeShowOther2"},
            {10,"IDS_ThemeShowOther3"},
            {11,"IDS_ThemeShowOther4"},
            {12,"IDS_ThemeShowOther5"},
            {13,"IDS_ThemeShowOther6"},
            {14,"IDS_ThemeShowCustom1"}
        };

        /// <summary>
        /// Keys are AttributeSubType values cast to int, except att_none, which appears as the
        /// literal 0. Every value from 1 to 49 has an entry, and SubTypeEnd does not. A new enum
        /// member needs a matching entry here, or indexer lookups for it throw.
        /// </summary>
        public static Dictionary<int, string> attributeListMap = new Dictionary<int, string>()
        {
            {0,"IDS_None"},
            {(int)AttributeSubType.dir_left,"IDS_Transition_Attribute_Left"},
            {(int)AttributeSubType.dir_right,"IDS_Transition_Attribute_Right"},
            {(int)AttributeSubType.dir_up,"IDS_Transition_Attribute_Up"},
            {(int)AttributeSubType.dir_down,"IDS_Transition_Attribute_Down"},
            {(int)AttributeSubType.dir_leftdown,"IDS_Transition_Attribute_LeftDown"},
            {(int)AttributeSubType.dir_leftup,"IDS_Transition_Attribute_LeftUp"},
            {(int)AttributeSubType.dir_rightdown,"IDS_Transition_Attribute_RightDown"},
            {(int)AttributeSubType.dir_rightup,"IDS_Transition_Attribute_RightUp"},
            {(int)AttributeSubType.dir_in,"IDS_Transition_Attribute_In"},
            {(int)AttributeSubType.dir_out,"IDS_Transition_Attribute_Out"},
            {(int)AttributeSubType.ori_horz,"IDS_Transition_Attribute_Horizontal"},
            {(int)AttributeSubType.ori_vert,"IDS_Transition_Attribute_Vertical"},
            {(int)AttributeSubType.img_color,"IDS_Transition_Attribute_Color"},
            {(int)AttributeSubType.img_sepia,"IDS_Transition_Attribute_Sepia"},
            {(int)AttributeSubType.img_gray,"IDS_Transition_Attribute_Gray"},
            {(int)AttributeSubType.rot_cw,"IDS_Transition_Attribute_Cw"},
            {(int)AttributeSubType.rot_ccw,"IDS_Transition_Attribute_Ccw"},
            {(int)AttributeSubType.curtain_center_red,"IDS_Transition_Attribute_Curtain"},
            {(int)AttributeSubType.curtain_left_red,"IDS_Transition_Attribute_CurtainLeft"},
            {(int)AttributeSubType.curtain_down_red,"IDS_Transition_Attribute_Donchou"},
            {(int)AttributeSubType.curtain_center_purple,"IDS_Transition_Attribute_Curtain_Purple"},
            {(int)AttributeSubType.curtain_left_purple,"IDS_Transition_Attribute_Curtain_Purple_Left"},
            {(int)AttributeSubType.curtain_down_purple,"IDS_Transition_Attribute_Curtain_Purple_Down"},
            {(int)AttributeSubType.curtain_kabuki,"IDS_Transition_Attribute_Kabuki"},
            {(int)AttributeSubType.character_balloon,"IDS_Transition_Attribute_Balloon"},
            {(int)AttributeSubType.character_crab,"IDS_Transition_Attribute_Crab"},
            {(int)AttributeSubType.character_bird,"IDS_Transition_Attribute_Bird"},
            {(int)AttributeSubType.character_rikishi,"IDS_Transition_Attribute_Rikishi"},
            {(int)AttributeSubType.scaleup_cw,"IDS_Transition_Attribute_ScaleUp_Cw"},
            {(int)AttributeSubType.scaleup_out,"IDS_Transition_Attribute_ScaleUp_Out"},
            {(int)AttributeSubType.scaledown_in,"IDS_Transition_Attribute_ScaleDown_In"},
            {(int)AttributeSubType.scaleup_ccw,"IDS_Transition_Attribute_ScaleUp_Ccw"},
            {(int)AttributeSubType.pivotin_leftup,"IDS_Transition_Attribute_PovotIn_LeftUp"},
            {(int)AttributeSubType.pivotin_leftdown,"IDS_Transition_Attribute_PovotIn_LeftDown"},
            {(int)AttributeSubType.pivotin_rightup,"IDS_Transition_Attribute_PovotIn_RightUp"},
            {(int)AttributeSubType.pivotin_rightdown,"IDS_Transition_Attribute_PovotIn_RightDown"},
            {(int)AttributeSubType.pivotout_leftup,"IDS_Transition_Attribute_PovotOut_LeftUp"},
            {(int)AttributeSubType.pivotout_leftdown,"IDS_Transition_Attribute_PovotOut_LeftDown"},
            {(int)AttributeSubType.pivotout_rightup,"IDS_Transition_Attribute_PovotOut_RightUp"},
            {(int)AttributeSubType.pivotout_rightdown,"IDS_Transition_Attribute_PovotOut_RightDown"},
            {(int)AttributeSubType.soft_right,"IDS_Transition_Attribute_Appear_SoftRight"},
            {(int)AttributeSubType.soft_left,"IDS_Transition_Attribute_Appear_SoftLeft"},
            {(int)AttributeSubType.black_right,"IDS_Transition_Attribute_Appear_BlackRight"},
            {(int)AttributeSubType.black_left,"IDS_Transition_Attribute_Appear_BlackLeft"},
            {(int)AttributeSubType.ripple_center,"IDS_Transition_Attribute_Ripple_Center"},
            {(int)AttributeSubType.ripple_leftdown,"IDS_Transition_Attribute_Ripple_LeftDown"},
            {(int)AttributeSubType.ripple_rightdown,"IDS_Transition_Attribute_Ripple_RightDown"},
            {(int)AttributeSubType.ripple_rightup,"IDS_Transition_Attribute_Ripple_RightUp"},
            {(int)AttributeSubType.ripple_leftup,"IDS_Transition_Attribute_Ripple_LeftUp"},
        };

        /// <summary>
        /// Values are numbered explicitly from 0 to 49. SubTypeEnd takes the next value, 50, which
        /// equals the number of members before it, so adding a member just before it would raise
        /// SubTypeEnd by one.
        /// </summary>
        public enum AttributeSubType
        {
            att_none = 0,           // none
            dir_left = 1,           // left
            dir_right = 2,          // right
            dir_up = 3,             // up
            dir_down = 4,           // down
            dir_leftdown = 5,       // left-down
            dir_leftup = 6,         // left-up
            dir_rightdown = 7,      // right-down
            dir_rightup = 8,        // right-up
            dir_in = 9,             // in
            dir_out = 10,           // out
            ori_horz = 11,          // horizontal
            ori_vert = 12,          // vertical
            img_color = 13,         // color
            img_sepia = 14,         // sepia
            img_gray = 15,          // gray
            rot_cw = 16,            // clockwise
            rot_ccw = 17,           // counterclockwise
            /// <summary>
            /// The curtain values come in red and purple triples in the same order (center, left,
            /// down): 18 to 20 and 21 to 23.
            /// </summary>
            curtain_center_red = 18,        // curtain
            curtain_left_red = 19,          // right-left curtain
            curtain_down_red = 20,          // donchou curtain
            curtain_center_purple = 21,     // purple curtain
            curtain_left_purple = 22,       // left purple curtain
            curtain_down_purple = 23,       // down purple curtain
            curtain_kabuki = 24,            // kabuki
            character_balloon = 25,         // balloon
            character_crab = 26,            // crab
            character_bird = 27,            // bird
            character_rikishi = 28,         // rikishi
            scaleup_cw = 29,                // scaleup_cw
            scaleup_out = 30,               // scaleup_out
            scaledown_in = 31,              // scaledown_in
            scaleup_ccw = 32,               // scaleup_ccw
            /// <summary>
            /// Pivot values list the four corners in the same order, first for pivot-in and then
            /// for pivot-out, so the pivot-out value for a corner is its pivot-in value plus 4; for
            /// example, pivotin_rightup is 35 and pivotout_rightup is 39.
            /// </summary>
            pivotin_leftup = 33,            // pivot-in left-up 
            pivotin_leftdown = 34,          // pivot-in left-down 
            pivotin_rightup = 35,           // pivot-in right-up 
            pivotin_rightdown = 36,         // pivot-in right-down
            pivotout_leftup = 37,           // pivot-out left-up 
            pivotout_leftdown = 38,         // pivot-out left-down
            pivotout_rightup = 39,          // pivot-out right-up 
            pivotout_rightdown = 40,        // pivot-out right-down
            /// <summary>
            /// The soft and black pairs list right before left, the reverse of dir_left and
            /// dir_right.
            /// </summary>
            soft_right = 41,                // soft right
            soft_left = 42,                 // soft left
            black_right = 43,               // black right
            black_left = 44,                // black left
            /// <summary>
            /// The ripple values start at the center and then cover the corners in the order
            /// leftdown, rightdown, rightup, leftup.
            /// </summary>
            ripple_center = 45,              // ripple_center
            ripple_leftdown = 46,            // ripple_leftdown
            ripple_rightdown = 47,            // ripple_rightdown
            ripple_rightup = 48,             // ripple_rightup
            ripple_leftup = 49,              // ripple_leftup
            /// <summary>
            /// Has no explicit value, so it is 50, one past ripple_leftup; attributeListMap has no
            /// entry for it.
            /// </summary>
            SubTypeEnd,

        };

        /// <summary>
        /// Values 0 to 14 match the keys of themeShowSkinListMap one for one; SkinTypeNone shares
        /// key 0, which maps to IDS_None.
        /// </summary>
        public enum ThemeShowSkinType
        {
            SkinTypeNone = 0,
            SkinTypeTheater = 1,
            SkinTypeFilm = 2,
            SkinTypeTelevision = 3,
            SkinTypeSpring = 4,
            SkinTypeSummer = 5,
            SkinTypeAutumn = 6,
            SkinTypeWinter = 7,
            SkinTypeVerticalNote = 8,
            SkinTypeHorizontalNote = 9,
            SkinTypeBirthday = 10,
            SkinTypeMusic = 11,
            SkinTypeBoard = 12,
            SkinTypeHeart = 13,
            SkinTypeCustom = 14,
            /// <summary>
            /// Implicitly 15, one past SkinTypeCustom, which equals the number of members before
            /// it; it is absent from themeShowSkinListMap.
            /// </summary>
            SkinTypeEnd,
        };
    }
}
