// Hsl and Lannelia prefixes name one control library (Hsl.Controls): these classes stand there
// under the Lannelia prefix.
global using HslLastWorkingInfoPopup = Lannelia.Controls.Widget.LanneliaLastWorkingInfoPopup;
global using HslChangeCursorEventArgs = Lannelia.Controls.Widget.LanneliaChangeCursorEventArgs;
global using HslAnimationTimelineList = Lannelia.Controls.Widget.LanneliaAnimationTimelineList;
