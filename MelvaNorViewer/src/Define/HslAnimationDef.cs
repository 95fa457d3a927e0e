/*
 * Holds the fixed animation catalogue the viewer works from. For each of the entrance, emphasis,
 * exit and motion-path groups it keeps a full table that pairs a numeric animation id with an
 * image file name and a string resource key, plus a shorter default list of ids drawn from that
 * table, and a separate count field for each. An id only has meaning inside one group, because the
 * same number names different effects in different tables: id 1 is fly-in among entrances and a
 * straight line among motion paths. Every count shown here equals the length of its array, and
 * every default id appears in its group's table, so both rules must be kept when entries are added
 * or removed. Alongside the catalogue sit the timeline scale bounds and the enums for animation
 * type, direction, text unit, preset class and playback command.
 */
namespace Hsl.Define
{
    /// <summary>
    /// 动画定义
    /// </summary>
    public static class HslAnimationDef
    {
        /// <summary>
        /// Default-list length for the none group. Unlike the four counts that follow, it has no
        /// default id array in this class; the none group's entries exist only in
        /// s_NoneGroupMappingTable, whose own length is given by s_NoneGroupCount (3).
        /// </summary>
        public static readonly int s_NoneAnimationDefaultListCount = 1;

        /// <summary>
        /// 缺省进入动画列表长度
        /// </summary>
        public static readonly int s_ApperAnimationDefaultListCount = 13;
        /// <summary>
        /// Must stay equal to the length of s_EmphasisAnimationDefaultList, which holds 13 ids. The
        /// count is a separate field and is not derived from the array, so editing one without the
        /// other lets them disagree.
        /// </summary>
        public static readonly int s_EmphasisAnimationDefaultListCount = 13;
        /// <summary>
        /// Matches the 13 ids in s_FinishAnimationDefaultList, kept in step by hand in the same way
        /// as the entrance and emphasis counts.
        /// </summary>
        public static readonly int s_FinishAnimationDefaultListCount = 13;
        /// <summary>
        /// Seven, matching the seven ids in s_MovePathAnimationDefaultList; the motion-path
        /// defaults are shorter than the thirteen of each other group.
        /// </summary>
        public static readonly int s_MovePathAnimationDefaultListCount = 7;

        /// <summary>
        /// 如果缺省动画的id发生变化，需要对该列表进行修改
        /// </summary>
        public static readonly int[] s_ApperAnimationDefaultList = {
            3,//出现
            1,//飞入
            2,//擦除
            31,//轮子
            7,//棋盘
            4,//百叶窗
            33,//盒状
            11,//淡化
            15,//上浮
            17,//伸展
            10,//缩放
            21,//基本旋转
            27,//波浪形
        };
        /// <summary>
        /// Default emphasis ids in display order. Each one is also an AnimationId in
        /// s_EmphasisGroupMappingTable, where its image and string key are found. The order here is
        /// independent of the table's order: 501 is fourth here but seventh in the table, so
        /// lookups must search by id rather than reuse an index. Being readonly fixes only the
        /// field reference; elements of this and the other arrays can still be assigned, and such a
        /// change is seen by every reader.
        /// </summary>
        public static readonly int[] s_EmphasisAnimationDefaultList = {
            98,//更改字体
            99,//更改字形
            102,//更改字号
            501,//填充颜色
            40,//陀螺旋
            94,//对比色
            95,//补色
            96,//加深
            50,//不饱和
            93,//变淡
            54,//跷跷板
            107,//加粗展示
            9,//闪烁
        };
        /// <summary>
        /// Default exit ids, to be resolved in s_FinishGroupMappingTable rather than the entrance
        /// table. Most repeat the entrance defaults position by position, but the tenth here is 74
        /// where the entrance list has 17. The same id can also carry a different string key per
        /// group: 15 is FloatDown among exits but FloatUp among entrances.
        /// </summary>
        public static readonly int[] s_FinishAnimationDefaultList =
        {
            3,//消失
            1,//飞出
            2,//擦除
            31,//轮子
            7,//棋盘
            4,//百叶窗
            33,//盒状
            11,//淡化
            15,//下沉
            74,//伸展
            10,//缩放
            21,//基本旋转
            27,//波浪形
        };
        /// <summary>
        /// Default motion-path ids. 1 and 2 resolve in s_MovePathGroupMappingTable to the line and
        /// free path entries, whose image names use words instead of the id number that most
        /// motion-path images carry.
        /// </summary>
        public static readonly int[] s_MovePathAnimationDefaultList =
        {
            123,//向下
            124,//向下弧线
            122,//向下转
            18,//圆形
            101,//水平数字8
            1,//直线
            2,//任意多边形
        };

        /// <summary>
        ///none组数
        /// </summary>
        public static readonly int s_NoneGroupCount = 3;
        /// <summary>
        ///none组动画资源
        /// </summary>
        public static readonly HslAnimationMappingTable[] s_NoneGroupMappingTable =
        {
            new HslAnimationMappingTable(0, "animation_none.png", "IDS_AnimationNone"),
            new HslAnimationMappingTable(2000, "animation_userdefined.xaml", "IDS_AnimationUserDef"),
            new HslAnimationMappingTable(9999, "animation_multiselection.png", "IDS_AnimationMulti")
        };
        /// <summary>
        /// 进入动画组数
        /// </summary>
        public static readonly int s_ApperGroupCount = 56;
        /// <summary>
        /// 进入动画组动画资源
        /// </summary>
        public static readonly HslAnimationMappingTable[] s_ApperGroupMappingTable =
        {
            new HslAnimationMappingTable(32, "animation_appear_32.png", "IDS_AnimationEffectWedge"),
            new HslAnimationMappingTable(6, "animation_appear_6.png", "IDS_AnimationEffectStrips"),
            new HslAnimationMappingTable(3, "animation_appear_3.png", "IDS_AnimationEffectAppear"),
            new HslAnimationMappingTable(1, "animation_appear_1.png", "IDS_AnimationEffectFlyIn"),
            new HslAnimationMappingTable(16, "animation_appear_16.png", "IDS_AnimationEffectPeekIn"),
            new HslAnimationMappingTable(30, "animation_appear_30.png", "IDS_AnimationEffectDiamond"),
            new HslAnimationMappingTable(2, "animation_appear_2.png", "IDS_AnimationEffectWipe"),
            new HslAnimationMappingTable(28, "animation_appear_28.png", "IDS_AnimationEffectRadar"),
            new HslAnimationMappingTable(7, "animation_appear_7.png", "IDS_AnimationEffectCheckerboard"),
            new HslAnimationMappingTable(4, "animation_appear_4.png", "IDS_AnimationEffectBlinds"),
            new HslAnimationMappingTable(33, "animation_appear_33.png", "IDS_AnimationEffectBox"),
            new HslAnimationMappingTable(24, "animation_appear_24.png", "IDS_AnimationEffectSplitVertically"),
            new HslAnimationMappingTable(25, "animation_appear_25.png", "IDS_AnimationEffectSplitHorizontally"),
            new HslAnimationMappingTable(31, "animation_appear_31.png", "IDS_AnimationEffectWheel"),
            new HslAnimationMappingTable(19, "animation_appear_19.png", "IDS_AnimationEffectRandomBars"),
            new HslAnimationMappingTable(26, "animation_appear_26.png", "IDS_AnimationEffectPlus"),
            new HslAnimationMappingTable(29, "animation_appear_29.png", "IDS_AnimationEffectCircle"),
            new HslAnimationMappingTable(1000, "animation_appear_1000.png", "IDS_AnimationEffectRandomEffects"),
            new HslAnimationMappingTable(75, "animation_appear_75.png", "IDS_AnimationEffectFlicker"),
            new HslAnimationMappingTable(18, "animation_appear_18.png", "IDS_AnimationEffectDissolveIn"),
            new HslAnimationMappingTable(12, "animation_appear_12.png", "IDS_AnimationEffectFadedZoom"),
            new HslAnimationMappingTable(112, "animation_appear_112.png", "IDS_AnimationEffectFadedSwivel"),
            new HslAnimationMappingTable(11, "animation_appear_11.png", "IDS_AnimationEffectFade"),
            new HslAnimationMappingTable(43, "animation_appear_43.png", "IDS_AnimationEffectBrightenedFlyIn"),
            new HslAnimationMappingTable(13, "animation_appear_13.png", "IDS_AnimationEffectExpand"),
            new HslAnimationMappingTable(14, "animation_appear_14.png", "IDS_AnimationEffectFloatDown"),
            new HslAnimationMappingTable(17, "animation_appear_17.png", "IDS_AnimationEffectStretch"),
            new HslAnimationMappingTable(77, "animation_appear_77.png", "IDS_AnimationEffectSpinner"),
            new HslAnimationMappingTable(55, "animation_appear_55.png", "IDS_AnimationEffectRiseUp"),
            new HslAnimationMappingTable(60, "animation_appear_60.png", "IDS_AnimationEffectEaseIn"),
            new HslAnimationMappingTable(56, "animation_appear_56.png", "IDS_AnimationEffectCompress"),
            new HslAnimationMappingTable(15, "animation_appear_15.png", "IDS_AnimationEffectFloatUp"),
            new HslAnimationMappingTable(61, "animation_appear_61.png", "IDS_AnimationEffectCenterRevolve"),
            new HslAnimationMappingTable(113, "animation_appear_113.png", "IDS_AnimationEffectColorTypewriter"),
            new HslAnimationMappingTable(114, "animation_appear_114.png", "IDS_AnimationEffectUpfold"),
            new HslAnimationMappingTable(10, "animation_appear_10.png", "IDS_AnimationEffectZoomInOut"),
            new HslAnimationMappingTable(22, "animation_appear_22.png", "IDS_AnimationEffectOpacityRotate"),
            new HslAnimationMappingTable(59, "animation_appear_59.png", "IDS_AnimationEffectMagnify"),
            new HslAnimationMappingTable(70, "animation_appear_70.png", "IDS_AnimationEffectLightSpeed"),
            new HslAnimationMappingTable(39, "animation_appear_39.png", "IDS_AnimationEffectGlide"),
            new HslAnimationMappingTable(27, "animation_appear_27.png", "IDS_AnimationEffectWave"),
            new HslAnimationMappingTable(64, "animation_appear_64.png", "IDS_AnimationEffectPinwheel"),
            new HslAnimationMappingTable(71, "animation_appear_71.png", "IDS_AnimationEffectBounce"),
            new HslAnimationMappingTable(65, "animation_appear_65.png", "IDS_AnimationEffectBoomerang"),
            new HslAnimationMappingTable(68, "animation_appear_68.png", "IDS_AnimationEffectCircularFlight1"),
            new HslAnimationMappingTable(69, "animation_appear_69.png", "IDS_AnimationEffectCircularFlight2"),
            new HslAnimationMappingTable(117, "animation_appear_117.png", "IDS_AnimationEffectSliding"),
            new HslAnimationMappingTable(57, "animation_appear_57.png", "IDS_AnimationEffectThread"),
            new HslAnimationMappingTable(72, "animation_appear_72.png", "IDS_AnimationEffectCredits"),
            new HslAnimationMappingTable(58, "animation_appear_58.png", "IDS_AnimationEffectCurtainCall"),
            new HslAnimationMappingTable(116, "animation_appear_116.png", "IDS_AnimationEffectFlip"),
            new HslAnimationMappingTable(21, "animation_appear_21.png", "IDS_AnimationEffectBasicSwivel"),
            new HslAnimationMappingTable(20, "animation_appear_20.png", "IDS_AnimationEffectSpiralIn"),
            new HslAnimationMappingTable(115, "animation_appear_115.png", "IDS_AnimationEffectWhip"),
            new HslAnimationMappingTable(62, "animation_appear_62.png", "IDS_AnimationEffectCurveUp"),
            new HslAnimationMappingTable(2000, "animation_userdefined.png", "IDS_AnimationUserDef"),
        };

        /// <summary>
        ///强调动画组数
        /// </summary>
        public static readonly int s_EmphasisGroupCount = 38;
        /// <summary>
        /// 强调动画组动画资源
        /// </summary>
        public static readonly HslAnimationMappingTable[] s_EmphasisGroupMappingTable =
        {
            new HslAnimationMappingTable(98, "animation_emphasis_98.png", "IDS_AnimationEffectChangeFont"),
            new HslAnimationMappingTable(101, "animation_emphasis_101.png", "IDS_AnimationEffectChangeFontColor"),
            new HslAnimationMappingTable(99, "animation_emphasis_99.png", "IDS_AnimationEffectChangeFontStyle"),
            new HslAnimationMappingTable(102, "animation_emphasis_102.png", "IDS_AnimationEffectChangeFontSize"),
            new HslAnimationMappingTable(46, "animation_emphasis_46.png", "IDS_AnimationEffectTiny"),
            new HslAnimationMappingTable(49, "animation_emphasis_49.png", "IDS_AnimationEffectHuge"),
            new HslAnimationMappingTable(501, "animation_emphasis_501.png", "IDS_AnimationEffectFillColor"),
            new HslAnimationMappingTable(89, "animation_emphasis_89.png", "IDS_AnimationEffectChangeLineColor"),
            new HslAnimationMappingTable(47, "animation_emphasis_47.png", "IDS_AnimationEffectShrink"),
            new HslAnimationMappingTable(48, "animation_emphasis_48.png", "IDS_AnimationEffectGrow"),
            new HslAnimationMappingTable(45, "animation_emphasis_45.png", "IDS_AnimationEffectTransparency"),
            new HslAnimationMappingTable(40, "animation_emphasis_40.png", "IDS_AnimationEffectSpin"),
            new HslAnimationMappingTable(103, "animation_emphasis_103.png", "IDS_AnimationEffectBoldFlash"),
            new HslAnimationMappingTable(94, "animation_emphasis_94.png", "IDS_AnimationEffectContrastingColor"),
            new HslAnimationMappingTable(104, "animation_emphasis_104.png", "IDS_AnimationEffectUnderline"),
            new HslAnimationMappingTable(95, "animation_emphasis_95.png", "IDS_AnimationEffectComplementaryColor"),
            new HslAnimationMappingTable(90, "animation_emphasis_90.png", "IDS_AnimationEffectComplementaryColor2"),
            new HslAnimationMappingTable(105, "animation_emphasis_105.png", "IDS_AnimationEffectColorWave"),
            new HslAnimationMappingTable(91, "animation_emphasis_91.png", "IDS_AnimationEffectColorBlend"),
            new HslAnimationMappingTable(106, "animation_emphasis_106.png", "IDS_AnimationEffectBrushColor"),
            new HslAnimationMappingTable(92, "animation_emphasis_92.png", "IDS_AnimationEffectVerticalHighlight"),
            new HslAnimationMappingTable(96, "animation_emphasis_96.png", "IDS_AnimationEffectDarken"),
            new HslAnimationMappingTable(93, "animation_emphasis_93.png", "IDS_AnimationEffectLighten"),
            new HslAnimationMappingTable(52, "animation_emphasis_52.png", "IDS_AnimationEffectFlashBulb"),
            new HslAnimationMappingTable(50, "animation_emphasis_50.png", "IDS_AnimationEffectDesaturate"),
            new HslAnimationMappingTable(51, "animation_emphasis_51.png", "IDS_AnimationEffectDesaturateInReverse"),
            new HslAnimationMappingTable(54, "animation_emphasis_54.png", "IDS_AnimationEffectTeeter"),
            new HslAnimationMappingTable(53, "animation_emphasis_53.png", "IDS_AnimationEffectFilcker"),
            new HslAnimationMappingTable(42, "animation_emphasis_42.png", "IDS_AnimationEffectFadedFlyIn"),
            new HslAnimationMappingTable(41, "animation_emphasis_41.png", "IDS_AnimationEffectFadedDisappear"),
            new HslAnimationMappingTable(109, "animation_emphasis_109.png", "IDS_AnimationEffectGrowWithColor"),
            new HslAnimationMappingTable(110, "animation_emphasis_110.png", "IDS_AnimationEffectEmbossing"),
            new HslAnimationMappingTable(107, "animation_emphasis_107.png", "IDS_AnimationEffectBoldReveal"),
            new HslAnimationMappingTable(9, "animation_emphasis_9.png", "IDS_AnimationEffectBlink"),
            new HslAnimationMappingTable(111, "animation_emphasis_111.png", "IDS_AnimationEffectWave"),
            new HslAnimationMappingTable(97, "animation_emphasis_97.png", "IDS_AnimationEffectBlast"),
            new HslAnimationMappingTable(108, "animation_emphasis_108.png", "IDS_AnimationEffectStyleEmphasis"),
            new HslAnimationMappingTable(2000, "animation_userdefined.png", "IDS_AnimationUserDef"),
        };

        /// <summary>
        ///退出动画组数
        /// </summary>
        public static readonly int s_FinishGroupCount = 56;
        /// <summary>
        /// 退出动画组动画资源
        /// </summary>
        public static readonly HslAnimationMappingTable[] s_FinishGroupMappingTable =
        {
            new HslAnimationMappingTable(32, "animation_finish_32.png", "IDS_AnimationEffectWedge"),
            new HslAnimationMappingTable(6, "animation_finish_6.png", "IDS_AnimationEffectStrips"),
            new HslAnimationMappingTable(3, "animation_finish_3.png", "IDS_AnimationEffectDisappear"),
            new HslAnimationMappingTable(1, "animation_finish_1.png", "IDS_AnimationEffectFlyOut"),
            new HslAnimationMappingTable(16, "animation_finish_16.png", "IDS_AnimationEffectPeekOut"),
            new HslAnimationMappingTable(30, "animation_finish_30.png", "IDS_AnimationEffectDiamond"),
            new HslAnimationMappingTable(2, "animation_finish_2.png", "IDS_AnimationEffectWipe"),
            new HslAnimationMappingTable(28, "animation_finish_28.png", "IDS_AnimationEffectRadar"),
            new HslAnimationMappingTable(7, "animation_finish_7.png", "IDS_AnimationEffectCheckerboard"),
            new HslAnimationMappingTable(4, "animation_finish_4.png", "IDS_AnimationEffectBlinds"),
            new HslAnimationMappingTable(33, "animation_finish_33.png", "IDS_AnimationEffectBox"),
            new HslAnimationMappingTable(24, "animation_finish_24.png", "IDS_AnimationEffectSplitVertically"),
            new HslAnimationMappingTable(25, "animation_finish_25.png", "IDS_AnimationEffectSplitHorizontally"),
            new HslAnimationMappingTable(31, "animation_finish_31.png", "IDS_AnimationEffectWheel"),
            new HslAnimationMappingTable(19, "animation_finish_19.png", "IDS_AnimationEffectRandomBars"),
            new HslAnimationMappingTable(26, "animation_finish_26.png", "IDS_AnimationEffectPlus"),
            new HslAnimationMappingTable(29, "animation_finish_29.png", "IDS_AnimationEffectCircle"),
            new HslAnimationMappingTable(1000, "animation_finish_1000.png", "IDS_AnimationEffectRandomEffects"),
            new HslAnimationMappingTable(75, "animation_finish_75.png", "IDS_AnimationEffectFlicker"),
            new HslAnimationMappingTable(18, "animation_finish_18.png", "IDS_AnimationEffectDissolveIn"),
            new HslAnimationMappingTable(12, "animation_finish_12.png", "IDS_AnimationEffectFadedZoom"),
            new HslAnimationMappingTable(112, "animation_finish_112.png", "IDS_AnimationEffectFadedSwivel"),
            new HslAnimationMappingTable(11, "animation_finish_11.png", "IDS_AnimationEffectFade"),
            new HslAnimationMappingTable(43, "animation_finish_43.png", "IDS_AnimationEffectDimmedFlyOut"),
            new HslAnimationMappingTable(13, "animation_finish_13.png", "IDS_AnimationEffectContract"),
            new HslAnimationMappingTable(15, "animation_finish_15.png", "IDS_AnimationEffectFloatDown"),
            new HslAnimationMappingTable(73, "animation_finish_73.png", "IDS_AnimationEffectCollapse"),
            new HslAnimationMappingTable(77, "animation_finish_77.png", "IDS_AnimationEffectSpinner"),
            new HslAnimationMappingTable(78, "animation_finish_78.png", "IDS_AnimationEffectDrop"),
            new HslAnimationMappingTable(79, "animation_finish_79.png", "IDS_AnimationEffectDisappearSlowly"),
            new HslAnimationMappingTable(74, "animation_finish_74.png", "IDS_AnimationEffectStretch"),
            new HslAnimationMappingTable(14, "animation_finish_14.png", "IDS_AnimationEffectFloatUp"),
            new HslAnimationMappingTable(61, "animation_finish_61.png", "IDS_AnimationEffectCenterRevolve"),
            new HslAnimationMappingTable(113, "animation_finish_113.png", "IDS_AnimationEffectColorTypewriter"),
            new HslAnimationMappingTable(114, "animation_finish_114.png", "IDS_AnimationEffectUpfold"),
            new HslAnimationMappingTable(10, "animation_finish_10.png", "IDS_AnimationEffectZoomInOut"),
            new HslAnimationMappingTable(22, "animation_finish_22.png", "IDS_AnimationEffectOpacityRotate"),
            new HslAnimationMappingTable(59, "animation_finish_59.png", "IDS_AnimationEffectMagnify"),
            new HslAnimationMappingTable(80, "animation_finish_80.png", "IDS_AnimationEffectLightSpeed"),
            new HslAnimationMappingTable(39, "animation_finish_39.png", "IDS_AnimationEffectGlide"),
            new HslAnimationMappingTable(27, "animation_finish_27.png", "IDS_AnimationEffectWave"),
            new HslAnimationMappingTable(64, "animation_finish_64.png", "IDS_AnimationEffectPinwheel"),
            new HslAnimationMappingTable(81, "animation_finish_81.png", "IDS_AnimationEffectBounce"),
            new HslAnimationMappingTable(65, "animation_finish_65.png", "IDS_AnimationEffectBoomerang"),
            new HslAnimationMappingTable(68, "animation_finish_68.png", "IDS_AnimationEffectCircularFlight1"),
            new HslAnimationMappingTable(69, "animation_finish_69.png", "IDS_AnimationEffectCircularFlight2"),
            new HslAnimationMappingTable(117, "animation_finish_117.png", "IDS_AnimationEffectSliding"),
            new HslAnimationMappingTable(57, "animation_finish_57.png", "IDS_AnimationEffectThread"),
            new HslAnimationMappingTable(72, "animation_finish_72.png", "IDS_AnimationEffectCredits"),
            new HslAnimationMappingTable(58, "animation_finish_58.png", "IDS_AnimationEffectCurtainCall"),
            new HslAnimationMappingTable(116, "animation_finish_116.png", "IDS_AnimationEffectFlip"),
            new HslAnimationMappingTable(21, "animation_finish_21.png", "IDS_AnimationEffectBasicSwivel"),
            new HslAnimationMappingTable(20, "animation_finish_20.png", "IDS_AnimationEffectSpiralOut"),
            new HslAnimationMappingTable(115, "animation_finish_115.png", "IDS_AnimationEffectWhip"),
            new HslAnimationMappingTable(76, "animation_finish_76.png", "IDS_AnimationEffectCurveDown"),
            new HslAnimationMappingTable(2000, "animation_userdefined.png", "IDS_AnimationUserDef"),
        };

        /// <summary>
        ///路径动画组数
        /// </summary>
        public static readonly int s_MovePathGroupCount = 67;
        /// <summary>
        /// 路径动画组动画资源
        /// </summary>
        public static readonly HslAnimationMappingTable[] s_MovePathGroupMappingTable =
        {
            new HslAnimationMappingTable(9, "animation_motionpath_9.png", "IDS_AnimationEffect4PointStar"),
            new HslAnimationMappingTable(10, "animation_motionpath_10.png", "IDS_AnimationEffect5PointStar"),
            new HslAnimationMappingTable(11, "animation_motionpath_11.png", "IDS_AnimationEffect6PointStar"),
            new HslAnimationMappingTable(12, "animation_motionpath_12.png", "IDS_AnimationEffect8PointStar"),
            new HslAnimationMappingTable(13, "animation_motionpath_13.png", "IDS_AnimationEffectDiamond"),
            new HslAnimationMappingTable(14, "animation_motionpath_14.png", "IDS_AnimationEffectTeardrop"),
            new HslAnimationMappingTable(15, "animation_motionpath_15.png", "IDS_AnimationEffectFootball"),
            new HslAnimationMappingTable(16, "animation_motionpath_16.png", "IDS_AnimationEffectTrapezoid"),
            new HslAnimationMappingTable(17, "animation_motionpath_17.png", "IDS_AnimationEffectPentagon"),
            new HslAnimationMappingTable(18, "animation_motionpath_18.png", "IDS_AnimationEffectCircle"),
            new HslAnimationMappingTable(19, "animation_motionpath_19.png", "IDS_AnimationEffectHexagon"),
            new HslAnimationMappingTable(20, "animation_motionpath_20.png", "IDS_AnimationEffectSquare"),
            new HslAnimationMappingTable(21, "animation_motionpath_21.png", "IDS_AnimationEffectEqualTriangle"),
            new HslAnimationMappingTable(22, "animation_motionpath_22.png", "IDS_AnimationEffectRightTriangle"),
            new HslAnimationMappingTable(23, "animation_motionpath_23.png", "IDS_AnimationEffectCrescentMoon"),
            new HslAnimationMappingTable(24, "animation_motionpath_24.png", "IDS_AnimationEffectOctagon"),
            new HslAnimationMappingTable(25, "animation_motionpath_25.png", "IDS_AnimationEffectParallelogram"),
            new HslAnimationMappingTable(26, "animation_motionpath_26.png", "IDS_AnimationEffectHeart"),
            new HslAnimationMappingTable(144, "animation_motionpath_144.png", "IDS_AnimationEffectSCurve1"),
            new HslAnimationMappingTable(145, "animation_motionpath_145.png", "IDS_AnimationEffectSCurve2"),
            new HslAnimationMappingTable(116, "animation_motionpath_116.png", "IDS_AnimationEffectStairsDown"),
            new HslAnimationMappingTable(117, "animation_motionpath_117.png", "IDS_AnimationEffectFunnel"),
            new HslAnimationMappingTable(118, "animation_motionpath_118.png", "IDS_AnimationEffectWave"),
            new HslAnimationMappingTable(119, "animation_motionpath_119.png", "IDS_AnimationEffectHeartbeat"),
            new HslAnimationMappingTable(120, "animation_motionpath_120.png", "IDS_AnimationEffectSineWave"),
            new HslAnimationMappingTable(121, "animation_motionpath_121.png", "IDS_AnimationEffectSpring"),
            new HslAnimationMappingTable(123, "animation_motionpath_123.png", "IDS_AnimationEffectDown"),
            new HslAnimationMappingTable(122, "animation_motionpath_122.png", "IDS_AnimationEffectTurnDown"),
            new HslAnimationMappingTable(124, "animation_motionpath_124.png", "IDS_AnimationEffectArcDown"),
            new HslAnimationMappingTable(126, "animation_motionpath_126.png", "IDS_AnimationEffectDiagonalDownRight"),
            new HslAnimationMappingTable(125, "animation_motionpath_125.png", "IDS_AnimationEffectTurnDownRight"),
            new HslAnimationMappingTable(128, "animation_motionpath_128.png", "IDS_AnimationEffectDiagonalUpRight"),
            new HslAnimationMappingTable(127, "animation_motionpath_127.png", "IDS_AnimationEffectTurnUpRight"),
            new HslAnimationMappingTable(129, "animation_motionpath_129.png", "IDS_AnimationEffectArcRight"),
            new HslAnimationMappingTable(133, "animation_motionpath_133.png", "IDS_AnimationEffectRight"),
            new HslAnimationMappingTable(130, "animation_motionpath_130.png", "IDS_AnimationEffectSpiralRight"),
            new HslAnimationMappingTable(131, "animation_motionpath_131.png", "IDS_AnimationEffectBounceRight"),
            new HslAnimationMappingTable(132, "animation_motionpath_132.png", "IDS_AnimationEffectCurvyRight"),
            new HslAnimationMappingTable(134, "animation_motionpath_134.png", "IDS_AnimationEffectArcLeft"),
            new HslAnimationMappingTable(138, "animation_motionpath_138.png", "IDS_AnimationEffectLeft"),
            new HslAnimationMappingTable(135, "animation_motionpath_135.png", "IDS_AnimationEffectSpiralLeft"),
            new HslAnimationMappingTable(136, "animation_motionpath_136.png", "IDS_AnimationEffectBounceLeft"),
            new HslAnimationMappingTable(137, "animation_motionpath_137.png", "IDS_AnimationEffectCurvyLeft"),
            new HslAnimationMappingTable(140, "animation_motionpath_140.png", "IDS_AnimationEffectUp"),
            new HslAnimationMappingTable(139, "animation_motionpath_139.png", "IDS_AnimationEffectTurnUp"),
            new HslAnimationMappingTable(141, "animation_motionpath_141.png", "IDS_AnimationEffectArcUp"),
            new HslAnimationMappingTable(142, "animation_motionpath_142.png", "IDS_AnimationEffectDecayingWave"),
            new HslAnimationMappingTable(143, "animation_motionpath_143.png", "IDS_AnimationEffectZigzag"),
            new HslAnimationMappingTable(100, "animation_motionpath_100.png", "IDS_AnimationEffectVerticalFigure8"),
            new HslAnimationMappingTable(101, "animation_motionpath_101.png", "IDS_AnimationEffectHorizontalFigure8"),
            new HslAnimationMappingTable(102, "animation_motionpath_102.png", "IDS_AnimationEffectLoopdeLoop"),
            new HslAnimationMappingTable(105, "animation_motionpath_105.png", "IDS_AnimationEffectCurvyX"),
            new HslAnimationMappingTable(103, "animation_motionpath_103.png", "IDS_AnimationEffectCurvedStar"),
            new HslAnimationMappingTable(104, "animation_motionpath_104.png", "IDS_AnimationEffectCurvedSquare"),
            new HslAnimationMappingTable(106, "animation_motionpath_106.png", "IDS_AnimationEffectPeanut"),
            new HslAnimationMappingTable(107, "animation_motionpath_107.png", "IDS_AnimationEffectPointyStar"),
            new HslAnimationMappingTable(108, "animation_motionpath_108.png", "IDS_AnimationEffectSwoosh"),
            new HslAnimationMappingTable(109, "animation_motionpath_109.png", "IDS_AnimationEffectPlus"),
            new HslAnimationMappingTable(110, "animation_motionpath_110.png", "IDS_AnimationEffectFigure8Four"),
            new HslAnimationMappingTable(111, "animation_motionpath_111.png", "IDS_AnimationEffectInvertedSquare"),
            new HslAnimationMappingTable(112, "animation_motionpath_112.png", "IDS_AnimationEffectInvertedTriangle"),
            new HslAnimationMappingTable(113, "animation_motionpath_113.png", "IDS_AnimationEffectCircularSaw"),
            new HslAnimationMappingTable(114, "animation_motionpath_114.png", "IDS_AnimationEffectNeutron"),
            new HslAnimationMappingTable(115, "animation_motionpath_115.png", "IDS_AnimationEffectBean"),
            new HslAnimationMappingTable(1, "animation_motionpath_line.png", "IDS_AnimationEffectLine"),
            new HslAnimationMappingTable(2, "animation_motionpath_freepath.png", "IDS_AnimationEffectFreeLine"),
            new HslAnimationMappingTable(2000, "animation_userdefined.xaml", "IDS_AnimationUserDef"),
        };

        #region 结构定义

        /// <summary>
        /// 动画映射关系
        /// </summary>
        public struct HslAnimationMappingTable
        {
            /// <summary>
            /// Id matched against the default lists. The same value appears in several group tables
            /// with different meanings, and 2000 is the last entry of each of the four effect group
            /// tables, the user-defined entry.
            /// </summary>
            private int m_AnimationID;
            /// <summary>
            /// Preview resource name. Most are .png files whose name embeds the group and the id,
            /// such as animation_appear_32.png for id 32, while some user-defined entries name a
            /// .xaml file instead.
            /// </summary>
            private string m_ImageFileName;
            /// <summary>
            /// String resource key in the IDS_ form. Several keys are shared across groups, such as
            /// IDS_AnimationEffectWave for entrance 27, emphasis 111 and motion path 118.
            /// </summary>
            private string m_StringRes;
            /// <summary>
            /// The only way to set the three fields. The fields are private and the properties have
            /// only getters, so each entry is fixed once built. A default-constructed value instead
            /// has id 0 and null strings, and 0 is also the id of the first entry in
            /// s_NoneGroupMappingTable.
            /// </summary>
            public HslAnimationMappingTable(int id, string imageFlieName, string stringRes)
            {
                m_AnimationID = id;
                m_ImageFileName = imageFlieName;
                m_StringRes = stringRes;
            }
            /// <summary>
            /// Exposes the id that the default lists refer to. This class has no lookup helper, so
            /// callers find an entry by scanning a table for a matching AnimationId.
            /// </summary>
            public int AnimationId { get { return m_AnimationID; } }
            public string ImageFileName { get { return m_ImageFileName; } }
            public string StringRes { get { return m_StringRes; } }
        }

        #endregion
        /// <summary>
        /// 动画时间轴秒刻度单位大小
        /// </summary>
        public static readonly double TimeLineSecondsUnitSizeMin = 5.0 / 32;
        /// <summary>
        /// Upper bound of the timeline's seconds unit size, paired with the minimum above, which is
        /// 5.0 / 32 = 0.15625. The 5.0 literal makes that division floating-point; 5 / 32 in
        /// integers would give 0. The maximum is an int, so comparing it with a double widens it to
        /// 10.0.
        /// </summary>
        public static readonly int TimeLineSecondsUnitSizeMax = 10;

        #region 枚举定义

        /// <summary>
        /// Animation kind by number. These values do not line up with HslTimeNodePresetClassType
        /// below, where 1 is exit and 2 is emphasis, whereas here 2 is disappear. Converting
        /// between the two enums by casting the integer would therefore mismatch those cases, so
        /// map them member by member.
        /// </summary>
        public enum AnimationType
        {
            AnimationTypeAppear = 0,
            AnimationTypeImpose = 1,
            AnimationTypeDisappear = 2,
            AnimationTypeMotion = 3
        }

        /// <summary>
        /// Direction options for effects. Most members are single bits from 0x01 up to 0x800000 and
        /// can be tested with masks, but Random, ZoomIn and RippleCenter are not single bits. The
        /// enum has no Flags attribute, so ToString on an OR of members prints a member name only
        /// when the sum equals one: 2 | 4 | 8 | 16 prints ZoomIn.
        /// </summary>
        public enum HslDirection
        {
            /// <summary>
            /// -1 in two's complement has every bit set, so any mask test against Random succeeds;
            /// compare it by equality.
            /// </summary>
            eAnimationDirection_Random = -1,
            /// <summary>
            /// With value 0, (value &amp; None) is always 0, so None can only be detected by
            /// equality.
            /// </summary>
            eAnimationDirection_None = 0x00,
            eAnimationDirection_LeftToRight = 0x01,
            eAnimationDirection_RightToLeft = 0x02,
            eAnimationDirection_TopToBottom = 4,
            eAnimationDirection_BottomToTop = 8,
            eAnimationDirection_LeftTopToRightBottom = 16,
            /// <summary>
            /// 30 is 2 | 4 | 8 | 16, the bits of RightToLeft, TopToBottom, BottomToTop and
            /// LeftTopToRightBottom. A mask test for any of those four is therefore also true for
            /// ZoomIn, and OR-ing all four yields ZoomIn.
            /// </summary>
            eAnimationDirection_ZoomIn = 30,
            eAnimationDirection_RightBottomToLeftTop = 32,
            /// <summary>
            /// 45 is 1 | 4 | 8 | 32, overlapping LeftToRight, TopToBottom, BottomToTop and
            /// RightBottomToLeftTop in the same way, so it too must be compared by equality.
            /// </summary>
            eAnimationDirection_RippleCenter = 45,
            eAnimationDirection_RightTopToLeftBottom = 64,
            eAnimationDirection_LeftBottomToRightTop = 128,
            eAnimationDirection_OutToIn = 256,
            eAnimationDirection_InToOut = 512,
            eAnimationDirection_Width = 1024,
            eAnimationDirection_Length = 2048,
            eAnimationDirection_In = 4096,
            eAnimationDirection_Center = 8192,
            eAnimationDirection_InLittle = 16384,
            eAnimationDirection_Out = 32768,
            /// <summary>
            /// From here on the values are written in hex. 0x10000 is 65536, the next power of two
            /// after Out (32768), so each bit from 2^0 to 2^23 is used by exactly one single-bit
            /// member.
            /// </summary>
            eAnimationDirection_Bottom = 0x10000,
            eAnimationDirection_OutLittle = 0x20000,
            eAnimationDirection_ToAside = 0x40000,
            /// <summary>
            /// Clock1 to Clock4 and Clock8 take consecutive bits 0x80000 through 0x800000, so the
            /// number in a member name is not its bit position.
            /// </summary>
            eAnimationDirection_Clock1 = 0x80000,
            eAnimationDirection_Clock2 = 0x100000,
            eAnimationDirection_Clock3 = 0x200000,
            eAnimationDirection_Clock4 = 0x400000,
            eAnimationDirection_Clock8 = 0x800000,
        }

        /// <summary>
        /// Unit by which text is animated. The whole-text unit is 0, so an unset field of this type
        /// selects it.
        /// </summary>
        public enum TextAnimationUnit
        {
            textAnimationUnitAll = 0,
            textAnimationUnitWord = 1,
            textAnimationUnitChar = 2
        }

        /// <summary>
        /// Preset classes with entrance 0, exit 1, emphasis 2 and path 3, followed by 4 and 5. Exit
        /// comes before emphasis here, unlike AnimationType and the order of the group tables
        /// above.
        /// </summary>
        public enum HslTimeNodePresetClassType
        {
            eTimeNodePresetClassType_Entr = 0,
            eTimeNodePresetClassType_Exit = 1,
            eTimeNodePresetClassType_Emph = 2,
            eTimeNodePresetClassType_Path = 3,
            eTimeNodePresetClassType_Verb = 4,
            eTimeNodePresetClassType_Mediacall = 5
        }

        /// <summary>
        /// 触发器与视频动画控制命令类型
        /// </summary>
        public enum CommandType
        {
            /// <summary>
            /// An unset CommandType field holds 0, so it reads as None and needs no explicit
            /// initialisation to mean no command.
            /// </summary>
            CommandType_None = 0,
            CommandType_Pause = 1,
            CommandType_Play = 2,
            CommandType_Stop = 3
        }
        #endregion
    }
}
