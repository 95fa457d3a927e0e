/*
 * Maps a command name to a command object whose enabled state is worked out on demand, and keeps
 * frame-wide default colors, workspace fill settings, gradients and a few UI indices behind one
 * id-keyed get/set pair. HwordCommandFactory hands the name to HwordCommand.Create, and
 * HwordCommand.IsEnabled later reads the active frame's document and an updater found by the
 * command's Name plus "Updater". HwordColorProperty pairs a parameter set with a state flag.
 * HwordAppProperty holds one of these for each color, and its GetProperty returns a color set only
 * while that flag is Valid. SetProperty either replaces stored values or merges into the stored
 * gradient sets, and GetProperty hands back the stored references themselves.
 */
using Talretec.Controls;
using Talretec.Frame;
/// \addtogroup HwordViewerFrame
/// @{
namespace Hword
{
    /// <summary>
    /// Create passes the name straight to HwordCommand.Create, so every command this factory
    /// produces is an HwordCommand.
    /// </summary>
    public sealed class HwordCommandFactory: ICommandFactory
    {
        public Command Create( string commandName )
        {
            return HwordCommand.Create( commandName );
        }
    }

    /// <summary>
    /// A command that carries action and actor data and computes IsEnabled from the active document
    /// and a per-command updater instead of reading a stored flag.
    /// </summary>
    public sealed class HwordCommand: Command
    {
        #region static
        /// <summary>
        /// Command객체를 생성한다.
        /// </summary>
        public static HwordCommand Create( string commandName )
        {
            // The command is returned only after Init has received the name.
            HwordCommand command = new HwordCommand();
            command.Init( commandName );
            return command;
        }
        #endregion

        #region property

        /// <summary>
        /// When no updater exists for the command and a document is open, IsEnabled uses this
        /// value: 0 or below gives enabled, so 0 enables the command and 5 disables it.
        /// </summary>
        public int ActionId
        {
            get;
            set;
        }

        public Hword.Actor.ActorFlag ActorFlag
        {
            get;
            set;
        }

        public int ParameterSetId
        {
            get;
            set;
        }

        /// <summary>
        /// 명령으로 실행될 TaskDialog의 이름.
        /// </summary>
        public string DlgName{ get; set; }

        /// <summary>
        /// 명령이 제대로 실행되기위해서 가져야 하는 Actor들의 집합
        /// </summary>
        public uint ActorFlags
        {
            get;
            set;
        }

        /// <summary>
        /// 명령이 제대로 실행되기 위해서 특정 상태여야 하는데, 그 상태를 판별하는 Actor들의 집합
        /// </summary>
        public uint ActorFlagsEx
        {
            get;
            set;
        }

        #endregion

        #region public 메서드

        /// <summary>
        /// Decides in stages. With no active document, only ActorFlagsEx counts. With a document,
        /// an updater named after the command decides according to its type, and ActionId is the
        /// fallback when no updater is found.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // Instance and its ActiveFrame must be non-null here, or this property access
                // throws before any decision is made.
                HwordAppModule.HwordDocProxy pDoc = HwordViewerFrame.Instance.ActiveFrame.Document;

                if( pDoc == null )
                {
                    // The two masks combine to 0xDFFFFFFF & 0x20000040 = 0x00000040, so only bit
                    // 0x40 of ActorFlagsEx matters. For example, 0x20000000 gives 0 and the
                    // command is disabled, while 0x20000040 gives 0x40 and it is enabled.
                    if ((this != null) && ( 0 != ( ActorFlagsEx & 0xDFFFFFFF & 0x20000040 ) ))
                    {
                        return true;
                    }
                    return false;
                }

                // The lookup key is the command name with "Updater" appended, so a command named
                // "Copy" asks the factory for "CopyUpdater".
                IUpdater updater = HwordApp.UpdaterManager.UpdaterFactory.Create( this.Name + "Updater" );

                if( updater == null )
                {
                    return ( ActionId <= 0 );
                }
                else
                {
                    // The frame updater type is tried before the document updater type, and
                    // whichever cast succeeds first makes the decision.
                    Hword.Updater.HwordFrameUpdater frameUpdater = updater as Hword.Updater.HwordFrameUpdater;
                    if ( null != frameUpdater)
                    {
                        return ( frameUpdater.IsEnabled( this ) );
                    }
                    else
                    {
                        Hword.Updater.HwordUpdater docuUpdater = updater as Hword.Updater.HwordUpdater;
                        if( null != docuUpdater )
                        {
                            return ( docuUpdater.IsEnabled( this ) );
                        }
                        else if(null != updater)
                        {
                            // An updater that is neither of the two known types leaves the command
                            // enabled.
                            return true;
                        }
                    }
                }
                return false;
            }

            set
            {
                // The getter computes its result afresh and never reads the value stored here.
                base.IsEnabled = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Owns a color parameter set together with a state flag. Dispose releases the set, and
    /// GetProperty in HwordAppProperty treats any state other than Valid as "no color".
    /// </summary>
    public class HwordColorProperty: System.IDisposable
    {
        /// <summary>
        /// The ColorSet setter runs first and sets the state, then StateVal is written as Valid
        /// unconditionally. A null argument therefore ends with ColorSet null but StateVal Valid,
        /// and GetProperty returns that null.
        /// </summary>
        public HwordColorProperty( BriraTor.TalretecParameterSet colorSet )
        {
            this.ColorSet = colorSet;
            this.StateVal = State.Valid;
        }

        /// <summary>
        /// Disposes the held set once and clears the reference, so a second call does nothing.
        /// StateVal is left as it was.
        /// </summary>
        public void Dispose()
        {
            if( null != colorSet )
            {
                colorSet.Dispose();
                colorSet = null;
            }
        }

        /// <summary>
        /// Assigning a new set through ColorSet replaces this reference without disposing the
        /// previous set.
        /// </summary>
        BriraTor.TalretecParameterSet colorSet;
        public BriraTor.TalretecParameterSet ColorSet
        {
            get
            {
                return colorSet;
            }

            // After construction, a non-null value makes the state Valid and null makes it None.
            // Dontcare and Auto are reached only by setting StateVal directly.
            set
            {
                if( null != value )
                {
                    this.colorSet = value;
                    this.StateVal = State.Valid;
                }
                else
                {
                    this.colorSet = null;
                    this.StateVal = State.None;
                }
            }
        }

        public enum State
        {
            Valid,  //!< 유효
            Dontcare,
            None,   //!< 색상이 NONE으로 설정된 상태
            Auto,   //!< 색상이 Auto로 설정된 상태
        }
        /// <summary>
        /// This is publicly settable, so outside code can mark a held set as Dontcare or Auto.
        /// GetProperty then returns null for it even though the set is still present.
        /// </summary>
        public State StateVal { get; set; }
    }

    /// <summary>
    /// Holds the frame's default property values in memory. SetProperty and GetProperty give keyed
    /// access to them, and the set-valued entries are kept and returned by reference.
    /// </summary>
    public class HwordAppProperty
    {
        public HwordAppProperty()
        {
            #region 색상쪽
            // Outline, fill, picture, table outline and text outline each get a freshly built set
            // with the same two items, so disposing one of them leaves the others intact.
            BriraTor.TalretecParameterSet pset = new BriraTor.TalretecParameterSet( 0x8004 );
            pset.SetUInt( 0xA004, BriraTor.Def.PIT_UI1, 2 );
            pset.SetUInt( 0xA001, BriraTor.Def.PIT_UI1, 4 );
            OutlineColor = new HwordColorProperty(pset) ;

            BriraTor.TalretecParameterSet pset2 = new BriraTor.TalretecParameterSet( 0x8004 );
            pset2.SetUInt( 0xA004, BriraTor.Def.PIT_UI1, 2 );
            pset2.SetUInt( 0xA001, BriraTor.Def.PIT_UI1, 4 );
            FillColor = new HwordColorProperty(pset2) ;
            PatterFillIndex = 0;

            BriraTor.TalretecParameterSet pset3 = new BriraTor.TalretecParameterSet( 0x8004 );
            pset3.SetUInt( 0xA004, BriraTor.Def.PIT_UI1, 2 );
            pset3.SetUInt( 0xA001, BriraTor.Def.PIT_UI1, 4 );
            PictureColor = new HwordColorProperty(pset3 ) ;

            BriraTor.TalretecParameterSet pset5 = new BriraTor.TalretecParameterSet( 0x8004 );
            pset5.SetUInt( 0xA004, BriraTor.Def.PIT_UI1, 2 );
            pset5.SetUInt( 0xA001, BriraTor.Def.PIT_UI1, 4 );
            TableOutlineColor = new HwordColorProperty(pset5);

            // Table fill shares the very same set object as table outline, so disposing either
            // wrapper's set also disposes the one the other holds, until SetProperty gives one of
            // them a new set.
            BriraTor.TalretecParameterSet pset6 = pset5;
            TableFillColor = new HwordColorProperty(pset6);

            // Text color starts from the set built by the utility helper rather than the two-item
            // pattern used for the other colors.
            BriraTor.TalretecParameterSet pset8 = Hword.Util.HwordParameterSetUtil.ToAutoColorParameterSet();
            TextColor = new HwordColorProperty(pset8);

            BriraTor.TalretecParameterSet pset7 = new BriraTor.TalretecParameterSet( 0x8004 );
            pset7.SetUInt( 0xA004, BriraTor.Def.PIT_UI1, 2 );
            pset7.SetUInt( 0xA001, BriraTor.Def.PIT_UI1, 4 );
            TextOutlineColor = new HwordColorProperty(pset7) ;

            // Shade and underline start with no set. Because of the constructor order their state
            // is still Valid, so GetProperty returns null for them until a set is assigned.
            ShadeColor = new HwordColorProperty(null);

            UnderLineColor = new HwordColorProperty(null);

            // The foreground color is nested into the workspace fill set under item 512 and then
            // disposed at once, which relies on the same copy-on-insert rule noted in the gradient
            // loops below.
            WorkspaceFillColor = new BriraTor.TalretecParameterSet( 113 );
            BriraTor.TalretecParameterSet foregroundColor = new BriraTor.TalretecParameterSet( 0x8004 );
            foregroundColor.SetUInt( 0, BriraTor.Def.PIT_UI1, 2 );
            foregroundColor.SetUInt( 1, BriraTor.Def.PIT_UI1, 4 );
            WorkspaceFillColor.SetItemSet( 512, foregroundColor );
            foregroundColor.Dispose();
            foregroundColor = null;

            // Workspace gradient defaults: index 6, linear type and bottom direction.
            WorkspaceFillGradientIndex = 6;
            WorkspaceFillGradientType = HwordDefine.HwordCoreDef.GradientType.GRADIENT_LINEAR;
            WorkspaceFillGradientDirection = HwordDefine.HwordCoreDef.GradientDirection.LINEAR_BOTTOM;
            WorkspaceFillPatternIndex = 1;
            WorkspaceFillTexturePath = string.Empty;
            WorkspaceFillImagePath = string.Empty;

            // The foreground and background pattern colors differ only in the value of their
            // second item: 4 for the foreground and 1 for the background.
            WorkspaceFillPatternForegroundColor = new BriraTor.TalretecParameterSet( 0x8004 );
            WorkspaceFillPatternForegroundColor.SetUInt( 0, BriraTor.Def.PIT_UI1, 2 );
            WorkspaceFillPatternForegroundColor.SetUInt( 1, BriraTor.Def.PIT_UI1, 4 );

            WorkspaceFillPatternBackgroundColor = new BriraTor.TalretecParameterSet( 0x8004 );
            WorkspaceFillPatternBackgroundColor.SetUInt( 0, BriraTor.Def.PIT_UI1, 2 );
            WorkspaceFillPatternBackgroundColor.SetUInt( 1, BriraTor.Def.PIT_UI1, 1 );

            // The three gradient sets are built the same way and differ only in the float written
            // to item 525: 90 here, and 55 for the line and text fill gradients.
            shapeGradientFill = new BriraTor.TalretecParameterSet( 110 );
            shapeGradientFill.SetFloat( 525, BriraTor.Def.PIT_F, 90 );
            shapeGradientFill.SetInt( 522, BriraTor.Def.PIT_I, 0 );
            shapeGradientFill.SetInt( 523, BriraTor.Def.PIT_I, 0 );
            {
                int nCount = 2;
                // Two stops at positions 0 and 1, one for each loop pass.
                float[] dPositions = new float[2] { 0, 1 };

                BriraTor.TalretecParameterArray gradientStopArray = new BriraTor.TalretecParameterArray( nCount );
                {
                    for( int i = 0; i < nCount; ++i )
                    {
                        BriraTor.TalretecParameterSet color = new BriraTor.TalretecParameterSet( 127 );
                        color.SetUInt( 0, BriraTor.Def.PIT_UI1, 2 );	//!< Auto
                        // Traced: pass i=0 writes 4 for the stop at position 0, and pass i=1
                        // writes 1 for the stop at position 1.
                        color.SetUInt( 1, BriraTor.Def.PIT_UI1, i == 1 ? 1 : 4 );	//!< Rgb or Black

                        BriraTor.TalretecParameterSet stop = new BriraTor.TalretecParameterSet( 111 );
                        stop.SetFloat( 512, BriraTor.Def.PIT_F, dPositions[i] );
                        stop.SetItemSet( 513, color );				//!< Color PSet
                        // Every stop gets 1.0 under item 514.
                        stop.SetFloat( 514, BriraTor.Def.PIT_F, 1.0f );
                        // The stop goes into slot i of the array, and slots 0 and 1 are filled in
                        // order.
                        gradientStopArray.SetItemSet( i, stop );

                        // PSet는 복사 되므로 Release 해 주어야 한다.
                        stop.Dispose();
                        stop = null;

                        color.Dispose();
                        color = null;
                    }
                }
                // The finished array is attached under item 528 and disposed immediately,
                // following the same copy rule as the stops.
                shapeGradientFill.SetItemArray( 528, gradientStopArray );
                gradientStopArray.Dispose();
                gradientStopArray = null;
            }

            // Built the same way as the shape gradient, with 55 under item 525.
            lineGradientFill = new BriraTor.TalretecParameterSet( 110 );
            lineGradientFill.SetFloat( 525, BriraTor.Def.PIT_F, 55 );
            lineGradientFill.SetInt( 522, BriraTor.Def.PIT_I, 0 );
            lineGradientFill.SetInt( 523, BriraTor.Def.PIT_I, 0 );
            {
                int nCount = 2;
                float[] dPositions = new float[2] { 0, 1 };

                BriraTor.TalretecParameterArray gradientStopArray = new BriraTor.TalretecParameterArray( nCount );
                {
                    for( int i = 0; i < nCount; ++i )
                    {
                        BriraTor.TalretecParameterSet color = new BriraTor.TalretecParameterSet( 127 );
                        color.SetUInt( 0, BriraTor.Def.PIT_UI1, 2 );	//!< Auto
                        color.SetUInt( 1, BriraTor.Def.PIT_UI1, i == 1 ? 1 : 4 );	//!< Rgb or Black

                        BriraTor.TalretecParameterSet stop = new BriraTor.TalretecParameterSet( 111 );
                        stop.SetFloat( 512, BriraTor.Def.PIT_F, dPositions[i] );
                        stop.SetItemSet( 513, color );				//!< Color PSet
                        stop.SetFloat( 514, BriraTor.Def.PIT_F, 1.0f );
                        gradientStopArray.SetItemSet( i, stop );

                        // PSet는 복사 되므로 Release 해 주어야 한다.
                        stop.Dispose();
                        stop = null;

                        color.Dispose();
                        color = null;
                    }
                }
                lineGradientFill.SetItemArray( 528, gradientStopArray );
                gradientStopArray.Dispose();
                gradientStopArray = null;
            }

            // Built the same way as the shape gradient, with 55 under item 525.
            textFillGradientFill = new BriraTor.TalretecParameterSet( 110 );
            textFillGradientFill.SetFloat( 525, BriraTor.Def.PIT_F, 55 );
            textFillGradientFill.SetInt( 522, BriraTor.Def.PIT_I, 0 );
            textFillGradientFill.SetInt( 523, BriraTor.Def.PIT_I, 0 );
            {
                int nCount = 2;
                float[] dPositions = new float[2] { 0, 1 };

                BriraTor.TalretecParameterArray gradientStopArray = new BriraTor.TalretecParameterArray( nCount );
                {
                    for( int i = 0; i < nCount; ++i )
                    {
                        BriraTor.TalretecParameterSet color = new BriraTor.TalretecParameterSet( 127 );
                        color.SetUInt( 0, BriraTor.Def.PIT_UI1, 2 );	//!< Auto
                        color.SetUInt( 1, BriraTor.Def.PIT_UI1, i == 1 ? 1 : 4 );	//!< Rgb or Black

                        BriraTor.TalretecParameterSet stop = new BriraTor.TalretecParameterSet( 111 );
                        stop.SetFloat( 512, BriraTor.Def.PIT_F, dPositions[i] );
                        stop.SetItemSet( 513, color );				//!< Color PSet
                        stop.SetFloat( 514, BriraTor.Def.PIT_F, 1.0f );
                        gradientStopArray.SetItemSet( i, stop );

                        // PSet는 복사 되므로 Release 해 주어야 한다.
                        stop.Dispose();
                        stop = null;

                        color.Dispose();
                        color = null;
                    }
                }
                textFillGradientFill.SetItemArray( 528, gradientStopArray );
                gradientStopArray.Dispose();
                gradientStopArray = null;
            }
            #endregion 색상쪽
            // HyperlinkDlgLastTabIndex and CaptionIndex are not set here, so they start at the int
            // default of 0.
            InitSearchKeyword = false;
            TextHighLightColorIndex = 0;

        }
        /// <summary>
        /// The private members can be reached from outside only through SetProperty and
        /// GetProperty, while the public color members can also be read and swapped directly.
        /// </summary>
        private HwordColorProperty OutlineColor { get; set; }
        private HwordColorProperty FillColor { get; set; }
        private int PatterFillIndex { get; set; }
        public HwordColorProperty PictureColor { get; set; }
        public HwordColorProperty TableOutlineColor { get; set; }
        public HwordColorProperty TableFillColor { get; set; }
        private HwordColorProperty TextColor { get; set; }
        private HwordColorProperty TextOutlineColor { get; set; }

        private HwordColorProperty ShadeColor { get; set; }

        private HwordColorProperty UnderLineColor { get; set; }

        /// <summary>
        /// This is a plain set rather than an HwordColorProperty, so GetProperty returns it with no
        /// state check, including when it is null.
        /// </summary>
        private BriraTor.TalretecParameterSet WorkspaceFillColor { get; set; } //!<작업공간 채우기 패턴의 로컬값.
        private int WorkspaceFillGradientIndex { get; set; }
        private HwordDefine.HwordCoreDef.GradientType WorkspaceFillGradientType { get; set; }
        private HwordDefine.HwordCoreDef.GradientDirection WorkspaceFillGradientDirection { get; set; }
        private int WorkspaceFillPatternIndex { get; set; }
        private BriraTor.TalretecParameterSet WorkspaceFillPatternForegroundColor { get; set; }
        private BriraTor.TalretecParameterSet WorkspaceFillPatternBackgroundColor { get; set; }
        private string WorkspaceFillTexturePath { get; set; }
        private string WorkspaceFillImagePath { get; set; }
        private bool InitSearchKeyword { get; set; }
        private int TextHighLightColorIndex { get; set; }

        /// <summary>
        /// These three sets are never replaced after construction. SetProperty only merges into
        /// them, so keys the merge does not touch keep their defaults.
        /// </summary>
        private BriraTor.TalretecParameterSet shapeGradientFill { get; set; }
        private BriraTor.TalretecParameterSet lineGradientFill { get; set; }
        private BriraTor.TalretecParameterSet textFillGradientFill { get; set; }

        private int HyperlinkDlgLastTabIndex { get; set; }
        private int CaptionIndex { get; set; }

        public enum Key
        {
            None = 0,
            OutlineColor,
            FillColor,
            PatterFillIndex,
            PictureColor,
            TableOutlineColor,
            TableFillColor,


            WorkspaceFillColor,
            WorkspaceFillGradientIndex,
            WorkspaceFillGradientType,
            WorkspaceFillGradientDirection,
            WorkspaceFillPatternIndex,
            WorkspaceFillPatternForegroundColor,
            WorkspaceFillPatternBackgroundColor,
            WorkspaceFillTexturePath,
            WorkspaceFillImagePath
        }
        /// <summary>
        /// Color ids read data through an "as" cast, so data of any other type arrives as null.
        /// Value ids unbox data directly, so a null or a boxed value of another type throws
        /// instead.
        /// </summary>
        public void SetProperty( HwordDefine.Default.FrameProperty id, object data )
        {
            // 주의: switch 문에 조건을 stack 하지 말 것.
            BriraTor.TalretecParameterSet pset = data as BriraTor.TalretecParameterSet;
            switch( id )
            {
                case HwordDefine.Default.FrameProperty.PROPERTY_OUTLINE_COLOR:
                    // A null pset sets the state to None, so GetProperty then returns null for
                    // this color. The set held before is not disposed.
                    OutlineColor.ColorSet = pset;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_SHAPE_COLOR:
                    FillColor.ColorSet = pset;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_PATTER_FIIL_INDEX:
                    // An unboxing cast needs a boxed int exactly; a boxed long or short throws
                    // InvalidCastException here.
                    PatterFillIndex = (int)data;
                    break;

                case HwordDefine.Default.FrameProperty.PROPERTY_CAPTION_INDEX:
                    CaptionIndex = (int)data;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_PICTURE_COLOR:
                    PictureColor.ColorSet = pset;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_TABLE_OUTLINE_COLOR:
                    TableOutlineColor.ColorSet = pset;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_TABLE_FILL_COLOR:
                    TableFillColor.ColorSet = pset;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_TEXT_COLOR:
                    // Only the item 523 nested inside the passed set is stored, not the set
                    // itself. A null pset yields null and the state becomes None.
                    TextColor.ColorSet = pset?.GetItemSet( 523 );
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_TEXT_OUTLINE_COLOR:
                    // pset must be non-null here because this branch has no null-conditional. If
                    // item 554, or item 514 inside it, is missing, the previous text outline color
                    // stays unchanged.
                    if( pset.ItemExist( 554 ) )
                    {
                        var set = pset.GetItemSet( 554 );
                        if( set.ItemExist( 514 ) )
                        {
                            TextOutlineColor.ColorSet = set.GetItemSet( 514 );
                        }
                        // The intermediate set taken from item 554 is disposed after its child
                        // under item 514 has been stored.
                        set.Dispose();
                        set = null;
                    }
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_SHADE_COLOR:
                    // As with text color, only the nested item 536 is stored, and a null pset
                    // switches the shade state to None.
                    ShadeColor.ColorSet = pset?.GetItemSet( 536 );
                    break;

                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_COLOR:
                    // Replaces the stored set directly, and null is accepted. The previous set is
                    // not disposed.
                    WorkspaceFillColor = pset;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT_INDEX:
                    WorkspaceFillGradientIndex = (int)data;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT_TYPE:
                    // Unboxing to an enum accepts a boxed value of that enum or of its underlying
                    // integral type; anything else throws.
                    WorkspaceFillGradientType = (HwordDefine.HwordCoreDef.GradientType)data;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT_DIRECTION:
                    WorkspaceFillGradientDirection = (HwordDefine.HwordCoreDef.GradientDirection)data;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_PATTERN_INDEX:
                    WorkspaceFillPatternIndex = (int)data;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_PATTERN_FOREGROUND_COLOR:
                    // Takes the nested item 0x206 of the passed set, so pset must be non-null. If
                    // the item is absent, the previous foreground color is kept.
                    if( pset.ItemExist( 0x206 ) )
                    {
                        BriraTor.TalretecParameterSet foregroundPset = pset.GetItemSet( 0x206 );
                        WorkspaceFillPatternForegroundColor = foregroundPset;
                    }
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_PATTERN_BACKGROUND_COLOR:
                    // Same rule as the foreground case, using item 0x207.
                    if( pset.ItemExist( 0x207 ) )
                    {
                        BriraTor.TalretecParameterSet backgroundPset = pset.GetItemSet( 0x207 );
                        WorkspaceFillPatternBackgroundColor = backgroundPset;
                    }
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_TEXTURE_PATH:
                    WorkspaceFillTexturePath = (string)data;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_IMAGE_PATH:
                    WorkspaceFillImagePath = (string)data;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_INIT_SEARCH_KEYWORD:
                    InitSearchKeyword = (bool)data;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_TEXT_HIGHTLIGHT_COLOR_INDEX:
                    TextHighLightColorIndex = (int)data;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT:
                    // Merge changes the stored set in place, so callers already holding the
                    // reference returned by GetProperty see the merged values.
                    shapeGradientFill.Merge( pset );
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_LINE_GRADIENT:
                    lineGradientFill.Merge( pset );
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_TEXT_FILL_GRADIENT:
                    textFillGradientFill.Merge( pset );
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_HYPERLINK_DLG_LASTTAB_INDEX:
                    HyperlinkDlgLastTabIndex = (int)data;
                    break;
                case HwordDefine.Default.FrameProperty.PROPERTY_UNDERLINE_COLOR:
                    // Takes nested item 521. A null pset clears the underline color and sets its
                    // state to None.
                    UnderLineColor.ColorSet = pset?.GetItemSet(521);
                    break;

                // These ids and any id not listed are ignored without error.
                case HwordDefine.Default.FrameProperty.PROPERTY_NONE:
                case HwordDefine.Default.FrameProperty.PROPERTY_COLOR_COUNT:
                default:
                    break;
            }
        }

        /// <summary>
        /// Color ids return their stored set only while its state is Valid, and null otherwise.
        /// Other set-valued ids return the live stored object, and value ids return a boxed copy.
        /// </summary>
        public object GetProperty( HwordDefine.Default.FrameProperty id )
        {
            switch( id )
            {
                case HwordDefine.Default.FrameProperty.PROPERTY_OUTLINE_COLOR:
                    // For example, after SetProperty(PROPERTY_OUTLINE_COLOR, null) the state is
                    // None, so null is returned here even though the default set was once present.
                    return ( OutlineColor.StateVal == HwordColorProperty.State.Valid )
                        ? OutlineColor.ColorSet
                        : null;
                case HwordDefine.Default.FrameProperty.PROPERTY_SHAPE_COLOR:
                    return ( FillColor.StateVal == HwordColorProperty.State.Valid )
                        ? FillColor.ColorSet
                        : null;
                case HwordDefine.Default.FrameProperty.PROPERTY_PATTER_FIIL_INDEX:
                    return PatterFillIndex;

                case HwordDefine.Default.FrameProperty.PROPERTY_CAPTION_INDEX:
                    return CaptionIndex;

                case HwordDefine.Default.FrameProperty.PROPERTY_PICTURE_COLOR:
                    return ( PictureColor.StateVal == HwordColorProperty.State.Valid )
                        ? PictureColor.ColorSet
                        : null;
                case HwordDefine.Default.FrameProperty.PROPERTY_TABLE_OUTLINE_COLOR:
                    return ( TableOutlineColor.StateVal == HwordColorProperty.State.Valid )
                        ? TableOutlineColor.ColorSet
                        : null;
                case HwordDefine.Default.FrameProperty.PROPERTY_TABLE_FILL_COLOR:
                    return TableFillColor.StateVal == HwordColorProperty.State.Valid
                        ? TableFillColor.ColorSet
                        : null;
                case HwordDefine.Default.FrameProperty.PROPERTY_TEXT_COLOR:
                    return TextColor.StateVal == HwordColorProperty.State.Valid
                        ? TextColor.ColorSet
                        : null;
                case HwordDefine.Default.FrameProperty.PROPERTY_TEXT_OUTLINE_COLOR:
                    return TextOutlineColor.StateVal == HwordColorProperty.State.Valid
                        ? TextOutlineColor.ColorSet
                        : null;
                case HwordDefine.Default.FrameProperty.PROPERTY_SHADE_COLOR:
                    return ( ShadeColor.StateVal == HwordColorProperty.State.Valid )
                        ? ShadeColor.ColorSet
                        : null;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_COLOR:
                    // No state check applies here, so whatever SetProperty last stored is
                    // returned, null included.
                    return WorkspaceFillColor;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT_INDEX:
                    return WorkspaceFillGradientIndex;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT_TYPE:
                    return WorkspaceFillGradientType;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT_DIRECTION:
                    return WorkspaceFillGradientDirection;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_PATTERN_INDEX:
                    return WorkspaceFillPatternIndex;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_PATTERN_FOREGROUND_COLOR:
                    return WorkspaceFillPatternForegroundColor;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_PATTERN_BACKGROUND_COLOR:
                    return WorkspaceFillPatternBackgroundColor;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_TEXTURE_PATH:
                    return WorkspaceFillTexturePath;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_IMAGE_PATH:
                    return WorkspaceFillImagePath;
                case HwordDefine.Default.FrameProperty.PROPERTY_INIT_SEARCH_KEYWORD:
                    return InitSearchKeyword;
                case HwordDefine.Default.FrameProperty.PROPERTY_TEXT_HIGHTLIGHT_COLOR_INDEX:
                    return TextHighLightColorIndex;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_FILL_GRADIENT:
                    // Returns the live shape gradient set with every merge applied so far;
                    // changing it changes the stored default.
                    return shapeGradientFill;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_LINE_GRADIENT:
                    return lineGradientFill;
                case HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_TEXT_FILL_GRADIENT:
                    return textFillGradientFill;
                case HwordDefine.Default.FrameProperty.PROPERTY_HYPERLINK_DLG_LASTTAB_INDEX:
                    return HyperlinkDlgLastTabIndex;
                case HwordDefine.Default.FrameProperty.PROPERTY_UNDERLINE_COLOR:
                    return ( UnderLineColor.StateVal == HwordColorProperty.State.Valid )
                        ? UnderLineColor.ColorSet
                        : null;

                // Unknown ids also return null, so null alone does not tell an unhandled id apart
                // from a color whose state is not Valid.
                case HwordDefine.Default.FrameProperty.PROPERTY_NONE:
                default:
                    break;

            }
            return null;
        }
    }
}
