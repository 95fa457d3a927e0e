/*
 * Defines the integer action ids that the editor's commands carry.
 * EqEditorCommandManager.InitCommands copies these values onto EqEditorCommand.ActionId by command
 * name, and GetCommand later finds a command by comparing against them. Most ids sit in one band
 * starting at 54784, where each family has a list id followed by runs of numbered item ids. The
 * caret-move, MathML save, script zoom and cancel ids sit in a separate band from 33784 to 33792.
 */
namespace EqEditor
{
	/// <summary>
	/// Holds only const fields, so their values are compiled into each caller and a change needs
	/// those callers rebuilt. No constant here equals 0 or -1, so a command whose ActionId was
	/// never set, or was set with Set's default, never matches one of these ids.
	/// </summary>
	internal class EqAID
	{
		/// <summary>
		/// Equals HNCAID_EQ_DECORATOR, so the two names are one value. A lookup by id cannot tell
		/// them apart, and a switch cannot list both as case labels without a duplicate-label
		/// compile error.
		/// </summary>
		public const int HNCAID_EQ_START = 54784;
		public const int HNCAID_EQ_DECORATOR = 54784;
		public const int HNCAID_EQ_OVER = 54785;
		public const int HNCAID_EQ_SQRT = 54786;
		public const int HNCAID_EQ_SUM = 54787;
		public const int HNCAID_EQ_INTEGRAL = 54788;
		public const int HNCAID_EQ_LIM = 54789;
		public const int HNCAID_EQ_REL = 54790;
		public const int HNCAID_EQ_PAREN = 54791;
		public const int HNCAID_EQ_CASES = 54792;
		public const int HNCAID_EQ_PILES = 54793;
		public const int HNCAID_EQ_MATRIX = 54794;
		public const int HNCAID_EQ_AMP = 54795;
		public const int HNCAID_EQ_ENTER = 54796;
		/// <summary>
		/// The four matrix row and column ids are registered in InitCommands with an empty command
		/// name. They attach to a command only if the engine resolves the empty name to one.
		/// </summary>
		public const int HNCAID_EQ_MATRIX_ADD_ROW = 54797;
		public const int HNCAID_EQ_MATRIX_ADD_COL = 54798;
		public const int HNCAID_EQ_MATRIX_DEL_ROW = 54799;
		public const int HNCAID_EQ_MATRIX_DEL_COL = 54800;
		/// <summary>
		/// Zoom minus, plus and default are also registered with empty names. They are separate
		/// from HNCAID_EQ_ZOOM_RATIO (55300), which backs the named "EqZoomCombo" command.
		/// </summary>
		public const int HNCAID_EQ_ZOOM_MINUS = 54801;
		public const int HNCAID_EQ_ZOOM_PLUS = 54802;
		public const int HNCAID_EQ_ZOOM_DEFAULT = 54803;
		public const int HNCAID_EQ_GO_LEFT = 54804;
		public const int HNCAID_EQ_GO_RIGHT = 54805;
		/// <summary>
		/// EDIT_1, EDIT_2, CHAR_TABLE, OPER_TABLE and INPUT_CODE_TABLE are all registered under an
		/// empty command name.
		/// </summary>
		public const int HNCAID_EQ_EDIT_1 = 54806;
		public const int HNCAID_EQ_EDIT_2 = 54807;
		public const int HNCAID_EQ_EXIT = 54808;
		public const int HNCAID_EQ_CHAR_TABLE = 54809;
		public const int HNCAID_EQ_OPER_TABLE = 54810;
		public const int HNCAID_EQ_GREEK_1 = 54811;
		public const int HNCAID_EQ_GREEK_2 = 54812;
		public const int HNCAID_EQ_GREEK_3 = 54813;
		/// <summary>
		/// These four symbol list ids back "EqSetSymbolList", "EqArithSymbolList",
		/// "EqArrowSymbolList" and "EqETCSymbolList". Their numbered item ids run without gaps from
		/// 55180 through 55298.
		/// </summary>
		public const int HNCAID_EQ_SET_SYMBOL = 54814;
		public const int HNCAID_EQ_ARITH_SYMBOL = 54815;
		public const int HNCAID_EQ_ARROW_SYMBOL = 54816;
		public const int HNCAID_EQ_ETC_SYMBOL = 54817;
		/// <summary>
		/// Ids from 54784 up to TEXT_SIZE run one apart with no gaps, for example SQRT = 54784 + 2
		/// = 54786. No id uses 54819 to 54823, so the next value jumps to 54824.
		/// </summary>
		public const int HNCAID_EQ_TEXT_SIZE = 54818;
		/// <summary>
		/// The line-mode pair, 54824 and 54825, backs "EqLineModeChar" and "EqLineModeLine". No id
		/// uses 54826 to 54831.
		/// </summary>
		public const int HNCAID_EQ_LINEMODE_CHAR = 54824;
		public const int HNCAID_EQ_LINEMODE_LINE = 54825;
		/// <summary>
		/// This short run covers 54832 to 54835, and its last three ids back "EqLongDiv",
		/// "EqLadder" and "EqSladder". No id uses 54836 to 54847.
		/// </summary>
		public const int HNCAID_EQ_INPUT_CODE_TABLE = 54832;
		public const int HNCAID_EQ_LONGDIV = 54833;
		public const int HNCAID_EQ_LADDER = 54834;
		public const int HNCAID_EQ_SLADDER = 54835;
		/// <summary>
		/// Bound to the named command "EqChangeEditor". No id uses 54849, so SUP starts at 54850
		/// and backs "EqSubSupList".
		/// </summary>
		public const int HNCAID_EQ_CHANGE_EDITOR = 54848;
		public const int HNCAID_EQ_SUP = 54850;
		public const int HNCAID_EQ_SUB = 54851;
		public const int HNCAID_EQ_LSUB = 54852;
		public const int HNCAID_EQ_LSUP = 54853;
		public const int HNCAID_EQ_UNDEROVER = 54854;
		/// <summary>
		/// DECORATORn equals 54911 + n, so DECORATOR13 = 54924. Only DECORATOR1 is bound by name,
		/// to "EqVec", while HNCAID_EQ_DECORATOR backs "EqDecoratorList".
		/// </summary>
		public const int HNCAID_EQ_DECORATOR1 = 54912;
		public const int HNCAID_EQ_DECORATOR2 = 54913;
		public const int HNCAID_EQ_DECORATOR3 = 54914;
		public const int HNCAID_EQ_DECORATOR4 = 54915;
		public const int HNCAID_EQ_DECORATOR5 = 54916;
		public const int HNCAID_EQ_DECORATOR6 = 54917;
		public const int HNCAID_EQ_DECORATOR7 = 54918;
		public const int HNCAID_EQ_DECORATOR8 = 54919;
		public const int HNCAID_EQ_DECORATOR9 = 54920;
		public const int HNCAID_EQ_DECORATOR10 = 54921;
		public const int HNCAID_EQ_DECORATOR11 = 54922;
		public const int HNCAID_EQ_DECORATOR12 = 54923;
		public const int HNCAID_EQ_DECORATOR13 = 54924;
		/// <summary>
		/// SUMn equals 55045 + n, so SUM15 = 55060; "EqSum" uses SUM1 and "EqSumList" uses
		/// HNCAID_EQ_SUM. From 55067 through 55320 every value has an id, but no id uses 55061 to
		/// 55066.
		/// </summary>
		public const int HNCAID_EQ_SUM1 = 55046;
		public const int HNCAID_EQ_SUM2 = 55047;
		public const int HNCAID_EQ_SUM3 = 55048;
		public const int HNCAID_EQ_SUM4 = 55049;
		public const int HNCAID_EQ_SUM5 = 55050;
		public const int HNCAID_EQ_SUM6 = 55051;
		public const int HNCAID_EQ_SUM7 = 55052;
		public const int HNCAID_EQ_SUM8 = 55053;
		public const int HNCAID_EQ_SUM9 = 55054;
		public const int HNCAID_EQ_SUM10 = 55055;
		public const int HNCAID_EQ_SUM11 = 55056;
		public const int HNCAID_EQ_SUM12 = 55057;
		public const int HNCAID_EQ_SUM13 = 55058;
		public const int HNCAID_EQ_SUM14 = 55059;
		public const int HNCAID_EQ_SUM15 = 55060;
		/// <summary>
		/// INTEGRALn equals 55066 + n, so INTEGRAL6 = 55072; "EqIntegral" uses INTEGRAL1.
		/// </summary>
		public const int HNCAID_EQ_INTEGRAL1 = 55067;
		public const int HNCAID_EQ_INTEGRAL2 = 55068;
		public const int HNCAID_EQ_INTEGRAL3 = 55069;
		public const int HNCAID_EQ_INTEGRAL4 = 55070;
		public const int HNCAID_EQ_INTEGRAL5 = 55071;
		public const int HNCAID_EQ_INTEGRAL6 = 55072;
		/// <summary>
		/// LIMn equals 55072 + n, ending at LIM8 = 55080; "EqLim" uses LIM1.
		/// </summary>
		public const int HNCAID_EQ_LIM1 = 55073;
		public const int HNCAID_EQ_LIM2 = 55074;
		public const int HNCAID_EQ_LIM3 = 55075;
		public const int HNCAID_EQ_LIM4 = 55076;
		public const int HNCAID_EQ_LIM5 = 55077;
		public const int HNCAID_EQ_LIM6 = 55078;
		public const int HNCAID_EQ_LIM7 = 55079;
		public const int HNCAID_EQ_LIM8 = 55080;
		/// <summary>
		/// RELn equals 55080 + n. The single "EqRel" command is bound to REL3 = 55083, not REL1.
		/// </summary>
		public const int HNCAID_EQ_REL1 = 55081;
		public const int HNCAID_EQ_REL2 = 55082;
		public const int HNCAID_EQ_REL3 = 55083;
		public const int HNCAID_EQ_REL4 = 55084;
		public const int HNCAID_EQ_REL5 = 55085;
		public const int HNCAID_EQ_REL6 = 55086;
		public const int HNCAID_EQ_REL7 = 55087;
		public const int HNCAID_EQ_REL8 = 55088;
		public const int HNCAID_EQ_REL9 = 55089;
		public const int HNCAID_EQ_REL10 = 55090;
		public const int HNCAID_EQ_REL11 = 55091;
		public const int HNCAID_EQ_REL12 = 55092;
		public const int HNCAID_EQ_REL13 = 55093;
		public const int HNCAID_EQ_REL14 = 55094;
		/// <summary>
		/// PARENn equals 55094 + n, so PAREN10 = 55104; "EqParen" uses PAREN1.
		/// </summary>
		public const int HNCAID_EQ_PAREN1 = 55095;
		public const int HNCAID_EQ_PAREN2 = 55096;
		public const int HNCAID_EQ_PAREN3 = 55097;
		public const int HNCAID_EQ_PAREN4 = 55098;
		public const int HNCAID_EQ_PAREN5 = 55099;
		public const int HNCAID_EQ_PAREN6 = 55100;
		public const int HNCAID_EQ_PAREN7 = 55101;
		public const int HNCAID_EQ_PAREN8 = 55102;
		public const int HNCAID_EQ_PAREN9 = 55103;
		public const int HNCAID_EQ_PAREN10 = 55104;
		/// <summary>
		/// MATRIXn equals 55104 + n. "EqMatrix" is bound to MATRIX5 = 55109 rather than the first
		/// item.
		/// </summary>
		public const int HNCAID_EQ_MATRIX1 = 55105;
		public const int HNCAID_EQ_MATRIX2 = 55106;
		public const int HNCAID_EQ_MATRIX3 = 55107;
		public const int HNCAID_EQ_MATRIX4 = 55108;
		public const int HNCAID_EQ_MATRIX5 = 55109;
		public const int HNCAID_EQ_MATRIX6 = 55110;
		public const int HNCAID_EQ_MATRIX7 = 55111;
		public const int HNCAID_EQ_MATRIX8 = 55112;
		public const int HNCAID_EQ_MATRIX9 = 55113;
		public const int HNCAID_EQ_MATRIX10 = 55114;
		public const int HNCAID_EQ_MATRIX11 = 55115;
		public const int HNCAID_EQ_MATRIX12 = 55116;
		/// <summary>
		/// The Greek item suffixes are not offsets from a single base. GREEK_1nn equals 55116 + nn,
		/// for example GREEK_110 = 55126, and the run holds 24 ids ending at 55140.
		/// </summary>
		public const int HNCAID_EQ_GREEK_101 = 55117;
		public const int HNCAID_EQ_GREEK_102 = 55118;
		public const int HNCAID_EQ_GREEK_103 = 55119;
		public const int HNCAID_EQ_GREEK_104 = 55120;
		public const int HNCAID_EQ_GREEK_105 = 55121;
		public const int HNCAID_EQ_GREEK_106 = 55122;
		public const int HNCAID_EQ_GREEK_107 = 55123;
		public const int HNCAID_EQ_GREEK_108 = 55124;
		public const int HNCAID_EQ_GREEK_109 = 55125;
		public const int HNCAID_EQ_GREEK_110 = 55126;
		public const int HNCAID_EQ_GREEK_111 = 55127;
		public const int HNCAID_EQ_GREEK_112 = 55128;
		public const int HNCAID_EQ_GREEK_113 = 55129;
		public const int HNCAID_EQ_GREEK_114 = 55130;
		public const int HNCAID_EQ_GREEK_115 = 55131;
		public const int HNCAID_EQ_GREEK_116 = 55132;
		public const int HNCAID_EQ_GREEK_117 = 55133;
		public const int HNCAID_EQ_GREEK_118 = 55134;
		public const int HNCAID_EQ_GREEK_119 = 55135;
		public const int HNCAID_EQ_GREEK_120 = 55136;
		public const int HNCAID_EQ_GREEK_121 = 55137;
		public const int HNCAID_EQ_GREEK_122 = 55138;
		public const int HNCAID_EQ_GREEK_123 = 55139;
		public const int HNCAID_EQ_GREEK_124 = 55140;
		/// <summary>
		/// GREEK_2nn equals 55140 + nn, so GREEK_224 = 55164, and like the previous run it holds 24
		/// ids.
		/// </summary>
		public const int HNCAID_EQ_GREEK_201 = 55141;
		public const int HNCAID_EQ_GREEK_202 = 55142;
		public const int HNCAID_EQ_GREEK_203 = 55143;
		public const int HNCAID_EQ_GREEK_204 = 55144;
		public const int HNCAID_EQ_GREEK_205 = 55145;
		public const int HNCAID_EQ_GREEK_206 = 55146;
		public const int HNCAID_EQ_GREEK_207 = 55147;
		public const int HNCAID_EQ_GREEK_208 = 55148;
		public const int HNCAID_EQ_GREEK_209 = 55149;
		public const int HNCAID_EQ_GREEK_210 = 55150;
		public const int HNCAID_EQ_GREEK_211 = 55151;
		public const int HNCAID_EQ_GREEK_212 = 55152;
		public const int HNCAID_EQ_GREEK_213 = 55153;
		public const int HNCAID_EQ_GREEK_214 = 55154;
		public const int HNCAID_EQ_GREEK_215 = 55155;
		public const int HNCAID_EQ_GREEK_216 = 55156;
		public const int HNCAID_EQ_GREEK_217 = 55157;
		public const int HNCAID_EQ_GREEK_218 = 55158;
		public const int HNCAID_EQ_GREEK_219 = 55159;
		public const int HNCAID_EQ_GREEK_220 = 55160;
		public const int HNCAID_EQ_GREEK_221 = 55161;
		public const int HNCAID_EQ_GREEK_222 = 55162;
		public const int HNCAID_EQ_GREEK_223 = 55163;
		public const int HNCAID_EQ_GREEK_224 = 55164;
		/// <summary>
		/// GREEK_3nn equals 55164 + nn and stops at GREEK_315 = 55179, giving 15 ids.
		/// </summary>
		public const int HNCAID_EQ_GREEK_301 = 55165;
		public const int HNCAID_EQ_GREEK_302 = 55166;
		public const int HNCAID_EQ_GREEK_303 = 55167;
		public const int HNCAID_EQ_GREEK_304 = 55168;
		public const int HNCAID_EQ_GREEK_305 = 55169;
		public const int HNCAID_EQ_GREEK_306 = 55170;
		public const int HNCAID_EQ_GREEK_307 = 55171;
		public const int HNCAID_EQ_GREEK_308 = 55172;
		public const int HNCAID_EQ_GREEK_309 = 55173;
		public const int HNCAID_EQ_GREEK_310 = 55174;
		public const int HNCAID_EQ_GREEK_311 = 55175;
		public const int HNCAID_EQ_GREEK_312 = 55176;
		public const int HNCAID_EQ_GREEK_313 = 55177;
		public const int HNCAID_EQ_GREEK_314 = 55178;
		public const int HNCAID_EQ_GREEK_315 = 55179;
		/// <summary>
		/// SET_SYMBOLn equals 55179 + n, so its 34 ids span 55180 to 55213.
		/// </summary>
		public const int HNCAID_EQ_SET_SYMBOL1 = 55180;
		public const int HNCAID_EQ_SET_SYMBOL2 = 55181;
		public const int HNCAID_EQ_SET_SYMBOL3 = 55182;
		public const int HNCAID_EQ_SET_SYMBOL4 = 55183;
		public const int HNCAID_EQ_SET_SYMBOL5 = 55184;
		public const int HNCAID_EQ_SET_SYMBOL6 = 55185;
		public const int HNCAID_EQ_SET_SYMBOL7 = 55186;
		public const int HNCAID_EQ_SET_SYMBOL8 = 55187;
		public const int HNCAID_EQ_SET_SYMBOL9 = 55188;
		public const int HNCAID_EQ_SET_SYMBOL10 = 55189;
		public const int HNCAID_EQ_SET_SYMBOL11 = 55190;
		public const int HNCAID_EQ_SET_SYMBOL12 = 55191;
		public const int HNCAID_EQ_SET_SYMBOL13 = 55192;
		public const int HNCAID_EQ_SET_SYMBOL14 = 55193;
		public const int HNCAID_EQ_SET_SYMBOL15 = 55194;
		public const int HNCAID_EQ_SET_SYMBOL16 = 55195;
		public const int HNCAID_EQ_SET_SYMBOL17 = 55196;
		public const int HNCAID_EQ_SET_SYMBOL18 = 55197;
		public const int HNCAID_EQ_SET_SYMBOL19 = 55198;
		public const int HNCAID_EQ_SET_SYMBOL20 = 55199;
		public const int HNCAID_EQ_SET_SYMBOL21 = 55200;
		public const int HNCAID_EQ_SET_SYMBOL22 = 55201;
		public const int HNCAID_EQ_SET_SYMBOL23 = 55202;
		public const int HNCAID_EQ_SET_SYMBOL24 = 55203;
		public const int HNCAID_EQ_SET_SYMBOL25 = 55204;
		public const int HNCAID_EQ_SET_SYMBOL26 = 55205;
		public const int HNCAID_EQ_SET_SYMBOL27 = 55206;
		public const int HNCAID_EQ_SET_SYMBOL28 = 55207;
		public const int HNCAID_EQ_SET_SYMBOL29 = 55208;
		public const int HNCAID_EQ_SET_SYMBOL30 = 55209;
		public const int HNCAID_EQ_SET_SYMBOL31 = 55210;
		public const int HNCAID_EQ_SET_SYMBOL32 = 55211;
		public const int HNCAID_EQ_SET_SYMBOL33 = 55212;
		public const int HNCAID_EQ_SET_SYMBOL34 = 55213;
		/// <summary>
		/// ARITH_SYMBOLn equals 55213 + n, and its 38 ids end at 55251.
		/// </summary>
		public const int HNCAID_EQ_ARITH_SYMBOL1 = 55214;
		public const int HNCAID_EQ_ARITH_SYMBOL2 = 55215;
		public const int HNCAID_EQ_ARITH_SYMBOL3 = 55216;
		public const int HNCAID_EQ_ARITH_SYMBOL4 = 55217;
		public const int HNCAID_EQ_ARITH_SYMBOL5 = 55218;
		public const int HNCAID_EQ_ARITH_SYMBOL6 = 55219;
		public const int HNCAID_EQ_ARITH_SYMBOL7 = 55220;
		public const int HNCAID_EQ_ARITH_SYMBOL8 = 55221;
		public const int HNCAID_EQ_ARITH_SYMBOL9 = 55222;
		public const int HNCAID_EQ_ARITH_SYMBOL10 = 55223;
		public const int HNCAID_EQ_ARITH_SYMBOL11 = 55224;
		public const int HNCAID_EQ_ARITH_SYMBOL12 = 55225;
		public const int HNCAID_EQ_ARITH_SYMBOL13 = 55226;
		public const int HNCAID_EQ_ARITH_SYMBOL14 = 55227;
		public const int HNCAID_EQ_ARITH_SYMBOL15 = 55228;
		public const int HNCAID_EQ_ARITH_SYMBOL16 = 55229;
		public const int HNCAID_EQ_ARITH_SYMBOL17 = 55230;
		public const int HNCAID_EQ_ARITH_SYMBOL18 = 55231;
		public const int HNCAID_EQ_ARITH_SYMBOL19 = 55232;
		public const int HNCAID_EQ_ARITH_SYMBOL20 = 55233;
		public const int HNCAID_EQ_ARITH_SYMBOL21 = 55234;
		public const int HNCAID_EQ_ARITH_SYMBOL22 = 55235;
		public const int HNCAID_EQ_ARITH_SYMBOL23 = 55236;
		public const int HNCAID_EQ_ARITH_SYMBOL24 = 55237;
		public const int HNCAID_EQ_ARITH_SYMBOL25 = 55238;
		public const int HNCAID_EQ_ARITH_SYMBOL26 = 55239;
		public const int HNCAID_EQ_ARITH_SYMBOL27 = 55240;
		public const int HNCAID_EQ_ARITH_SYMBOL28 = 55241;
		public const int HNCAID_EQ_ARITH_SYMBOL29 = 55242;
		public const int HNCAID_EQ_ARITH_SYMBOL30 = 55243;
		public const int HNCAID_EQ_ARITH_SYMBOL31 = 55244;
		public const int HNCAID_EQ_ARITH_SYMBOL32 = 55245;
		public const int HNCAID_EQ_ARITH_SYMBOL33 = 55246;
		public const int HNCAID_EQ_ARITH_SYMBOL34 = 55247;
		public const int HNCAID_EQ_ARITH_SYMBOL35 = 55248;
		public const int HNCAID_EQ_ARITH_SYMBOL36 = 55249;
		public const int HNCAID_EQ_ARITH_SYMBOL37 = 55250;
		public const int HNCAID_EQ_ARITH_SYMBOL38 = 55251;
		/// <summary>
		/// ARROW_SYMBOLn equals 55251 + n, and its 21 ids end at 55272.
		/// </summary>
		public const int HNCAID_EQ_ARROW_SYMBOL1 = 55252;
		public const int HNCAID_EQ_ARROW_SYMBOL2 = 55253;
		public const int HNCAID_EQ_ARROW_SYMBOL3 = 55254;
		public const int HNCAID_EQ_ARROW_SYMBOL4 = 55255;
		public const int HNCAID_EQ_ARROW_SYMBOL5 = 55256;
		public const int HNCAID_EQ_ARROW_SYMBOL6 = 55257;
		public const int HNCAID_EQ_ARROW_SYMBOL7 = 55258;
		public const int HNCAID_EQ_ARROW_SYMBOL8 = 55259;
		public const int HNCAID_EQ_ARROW_SYMBOL9 = 55260;
		public const int HNCAID_EQ_ARROW_SYMBOL10 = 55261;
		public const int HNCAID_EQ_ARROW_SYMBOL11 = 55262;
		public const int HNCAID_EQ_ARROW_SYMBOL12 = 55263;
		public const int HNCAID_EQ_ARROW_SYMBOL13 = 55264;
		public const int HNCAID_EQ_ARROW_SYMBOL14 = 55265;
		public const int HNCAID_EQ_ARROW_SYMBOL15 = 55266;
		public const int HNCAID_EQ_ARROW_SYMBOL16 = 55267;
		public const int HNCAID_EQ_ARROW_SYMBOL17 = 55268;
		public const int HNCAID_EQ_ARROW_SYMBOL18 = 55269;
		public const int HNCAID_EQ_ARROW_SYMBOL19 = 55270;
		public const int HNCAID_EQ_ARROW_SYMBOL20 = 55271;
		public const int HNCAID_EQ_ARROW_SYMBOL21 = 55272;
		/// <summary>
		/// ETC_SYMBOLn equals 55272 + n, and its 26 ids end at 55298, right before TEXT_COLOR at
		/// 55299.
		/// </summary>
		public const int HNCAID_EQ_ETC_SYMBOL1 = 55273;
		public const int HNCAID_EQ_ETC_SYMBOL2 = 55274;
		public const int HNCAID_EQ_ETC_SYMBOL3 = 55275;
		public const int HNCAID_EQ_ETC_SYMBOL4 = 55276;
		public const int HNCAID_EQ_ETC_SYMBOL5 = 55277;
		public const int HNCAID_EQ_ETC_SYMBOL6 = 55278;
		public const int HNCAID_EQ_ETC_SYMBOL7 = 55279;
		public const int HNCAID_EQ_ETC_SYMBOL8 = 55280;
		public const int HNCAID_EQ_ETC_SYMBOL9 = 55281;
		public const int HNCAID_EQ_ETC_SYMBOL10 = 55282;
		public const int HNCAID_EQ_ETC_SYMBOL11 = 55283;
		public const int HNCAID_EQ_ETC_SYMBOL12 = 55284;
		public const int HNCAID_EQ_ETC_SYMBOL13 = 55285;
		public const int HNCAID_EQ_ETC_SYMBOL14 = 55286;
		public const int HNCAID_EQ_ETC_SYMBOL15 = 55287;
		public const int HNCAID_EQ_ETC_SYMBOL16 = 55288;
		public const int HNCAID_EQ_ETC_SYMBOL17 = 55289;
		public const int HNCAID_EQ_ETC_SYMBOL18 = 55290;
		public const int HNCAID_EQ_ETC_SYMBOL19 = 55291;
		public const int HNCAID_EQ_ETC_SYMBOL20 = 55292;
		public const int HNCAID_EQ_ETC_SYMBOL21 = 55293;
		public const int HNCAID_EQ_ETC_SYMBOL22 = 55294;
		public const int HNCAID_EQ_ETC_SYMBOL23 = 55295;
		public const int HNCAID_EQ_ETC_SYMBOL24 = 55296;
		public const int HNCAID_EQ_ETC_SYMBOL25 = 55297;
		public const int HNCAID_EQ_ETC_SYMBOL26 = 55298;
		/// <summary>
		/// TEXT_COLOR, ZOOM_RATIO and SCRIPT_COMBO back "EqFontColor", "EqZoomCombo" and
		/// "EqScriptCombo". "EqFontSizeCombo" uses TEXT_SIZE instead.
		/// </summary>
		public const int HNCAID_EQ_TEXT_COLOR = 55299;
		public const int HNCAID_EQ_ZOOM_RATIO = 55300;
		public const int HNCAID_EQ_SCRIPT_COMBO = 55301;
		/// <summary>
		/// The MathML open id lies in the 55xxx band, while HNCAID_MATHML_FILE_SAVE is 33788 in the
		/// lower band. Both back named commands, "OpenMathMLFileDlg" and "SaveMathMLFileDlg".
		/// </summary>
		public const int HNCAID_MATHML_FILE_OPEN = 55302;
		public const int HNCAID_EQ_HELPER = 55303;
		/// <summary>
		/// GO_UP through GO_END (55304 to 55311) are registered with empty names, unlike GO_LEFT
		/// and GO_RIGHT, which back "EqGoLeft" and "EqGoRight".
		/// </summary>
		public const int HNCAID_EQ_GO_UP = 55304;
		public const int HNCAID_EQ_GO_DOWN = 55305;
		public const int HNCAID_EQ_TAB_PREV = 55306;
		public const int HNCAID_EQ_TAB_NEXT = 55307;
		public const int HNCAID_EQ_DEL = 55308;
		public const int HNCAID_EQ_BACK = 55309;
		public const int HNCAID_EQ_GO_HOME = 55310;
		public const int HNCAID_EQ_GO_END = 55311;
		/// <summary>
		/// This is the lower band; MOVE_LEFT to MOVE_DOWN (33784 to 33787) are registered with
		/// empty names.
		/// </summary>
		public const int HNCAID_MOVE_LEFT = 33784;
		public const int HNCAID_MOVE_RIGHT = 33785;
		public const int HNCAID_MOVE_UP = 33786;
		public const int HNCAID_MOVE_DOWN = 33787;
		public const int HNCAID_MATHML_FILE_SAVE = 33788;
		/// <summary>
		/// The script zoom ids back "EqScriptZoomIn" and "EqScriptZoomOut". No id uses 33791, so
		/// SDS_CANCEL sits at 33792.
		/// </summary>
		public const int HNCAID_EQ_SCRIPT_ZOOMIN = 33789;
		public const int HNCAID_EQ_SCRIPT_ZOOMOUT = 33790;
		public const int HNCAID_EQ_SDS_CANCEL = 33792;
		/// <summary>
		/// STANDARDn equals 55311 + n, so STANDARD9 = 55320 is the highest value in the class.
		/// </summary>
		public const int HNCAID_EQ_STANDARD1 = 55312;
		public const int HNCAID_EQ_STANDARD2 = 55313;
		public const int HNCAID_EQ_STANDARD3 = 55314;
		public const int HNCAID_EQ_STANDARD4 = 55315;
		public const int HNCAID_EQ_STANDARD5 = 55316;
		public const int HNCAID_EQ_STANDARD6 = 55317;
		public const int HNCAID_EQ_STANDARD7 = 55318;
		public const int HNCAID_EQ_STANDARD8 = 55319;
		public const int HNCAID_EQ_STANDARD9 = 55320;
	}
}
