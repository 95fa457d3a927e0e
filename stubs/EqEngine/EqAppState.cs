// Stand-in for the state the native equation engine keeps per editor session: the equation being
// edited, its character format, the view settings, the macro and icon lists it was given, and the
// frame site it calls back.
using System;
using System.Collections.Generic;

public sealed class EqAppState
{
    public string Script = "";
    /// <summary>The script as CopyInitDataSet last took it; IsModified compares against it.</summary>
    public string InitScript = "";
    public string FontName = "";
    public int FontSize;
    /// <summary>0x00BBGGRR, as a native COLORREF.</summary>
    public uint FontColor;
    public int LineMode;
    public int ZoomComboIndex = EqNatives.DefaultZoomComboIndex;
    public int ScriptZoomRatio = EqNatives.MinScriptZoomRatio;
    /// <summary>0: visual edit, 1: script edit.</summary>
    public int CaretPos;
    /// <summary>Where in Script the next template, symbol or typed script goes in.</summary>
    public int Caret;
    public int DividerPosRatio = 50;
    public bool AutoComplete = true;
    public bool Result;
    public int LastCommand = -1;
    public IntPtr FrameHandle = IntPtr.Zero;
    public IntPtr ViewHandle = IntPtr.Zero;
    public bool ViewFocused;
    public IEqFrameSite Site;
    public readonly Dictionary<string, string> CommandIcons = new Dictionary<string, string>();
    public readonly List<KeyValuePair<string, string>> MacroItems = new List<KeyValuePair<string, string>>();
}
