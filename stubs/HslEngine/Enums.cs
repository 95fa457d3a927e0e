// Stand-in for the enumerations of the native presentation engine (HslEngine) that HslAppModule
// passes across: view styles, animation kinds and directions, add-in kinds, property changes.
public enum HslExternalAddinType { LayoutDesigner = 0, ImageAnalyzer = 1, SpeechToText = 2 }
public enum HslPropertyChangeType { HslPropertyChangeTypeAll = 0 }
public enum HslAnimationEffectType { HslAnimationEffectEntrance = 0, HslAnimationEffectEmphasis = 1, HslAnimationEffectExit = 2, HslAnimationEffectPath = 3 }
public enum HslDirection
{
    eAnimationDirection_Random = -1, eAnimationDirection_None = 0x00, eAnimationDirection_LeftToRight = 0x01,
    eAnimationDirection_RightToLeft = 0x02, eAnimationDirection_TopToBottom = 4, eAnimationDirection_BottomToTop = 8,
    eAnimationDirection_LeftTopToRightBottom = 16, eAnimationDirection_RightBottomToLeftTop = 32,
    eAnimationDirection_RightTopToLeftBottom = 64, eAnimationDirection_LeftBottomToRightTop = 128,
    eAnimationDirection_OutToIn = 256, eAnimationDirection_InToOut = 512, eAnimationDirection_Width = 1024,
    eAnimationDirection_Length = 2048, eAnimationDirection_In = 4096, eAnimationDirection_Center = 8192,
    eAnimationDirection_InLittle = 16384, eAnimationDirection_Out = 32768, eAnimationDirection_Bottom = 0x10000,
    eAnimationDirection_OutLittle = 0x20000, eAnimationDirection_ToAside = 0x40000, eAnimationDirection_Clock1 = 0x80000,
    eAnimationDirection_Clock2 = 0x100000, eAnimationDirection_Clock3 = 0x200000, eAnimationDirection_Clock4 = 0x400000,
    eAnimationDirection_Clock8 = 0x800000,
}
public enum HslParameterType { }
public enum HslViewShowStyle { AnimationIcon = 0 }
public enum HslViewStyle { }
