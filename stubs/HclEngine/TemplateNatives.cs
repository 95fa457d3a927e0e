// Stand-in for the template manager of the native spreadsheet engine (HclEngine) behind
// HclAppModule.HclDocTempleteManagerProxy. Templates are workbook files found on disk: the
// installed ones in the groups (sub-folders) of Template/ beside the engine, the launcher ones
// in Template/Launcher/, the downloaded ones in the user's DownloadTemplate folder. A template's
// name and description are its file name, its picture a PNG of the same name beside it; no
// author is recorded.
using System;
using System.Collections.Generic;
using System.IO;
using HclEngine;
using TalretecOfficeUtil;

namespace HclEngine
{
    public class TemplateState
    {
        public string Root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Template");
        public string DownloadRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HCellViewer", "DownloadTemplate");
        public readonly List<KeyValuePair<string, List<string>>> Groups = new List<KeyValuePair<string, List<string>>>();
        public List<string> Downloads = new List<string>(), Launcher = new List<string>();

        public static List<string> Files(string folder) =>
            Directory.Exists(folder) ? new List<string>(Directory.GetFiles(folder, "*.cell")) : new List<string>();

        public void LoadGroups()
        {
            Groups.Clear();
            if (!Directory.Exists(Root)) return;
            var folders = new List<string>(Directory.GetDirectories(Root));
            folders.Sort(StringComparer.OrdinalIgnoreCase);
            foreach (string folder in folders)
                if (!Path.GetFileName(folder).Equals("Launcher", StringComparison.OrdinalIgnoreCase))
                    Groups.Add(new KeyValuePair<string, List<string>>(Path.GetFileName(folder), Files(folder)));
        }

        /// <summary>What of the file: 0 name, 1 path, 2 author, 3 description.</summary>
        public static string Of(string file, int what) =>
            file == null ? null : what == 1 ? file : what == 2 ? "" : Path.GetFileNameWithoutExtension(file);

        public static string Image(string file)
        {
            string png = file == null ? null : Path.ChangeExtension(file, ".png");
            return png != null && File.Exists(png) ? png : "";
        }
    }

    public unsafe partial class HclNatives
    {
        public static IHclDocTempleteManager* HclGetDocTempleteManager(CHclApp* app)
        {
            if (App(app) == null) return null;
            var state = new TemplateState();
            state.LoadGroups();
            return NativeState.New<IHclDocTempleteManager>(state);
        }
    }
}

public unsafe struct IHclDocTempleteManager
{
    public int state;
    TemplateState S => NativeState.ByIndex<TemplateState>(state);
    static string At(List<string> list, int i) => list != null && i >= 0 && i < list.Count ? list[i] : null;

    public int GetGroupCount() => S?.Groups.Count ?? 0;
    public ushort* GetGroupName(int group) => S != null && group >= 0 && group < S.Groups.Count ? HclNatives.Str(S.Groups[group].Key) : null;
    public int GetItemCount(int group) => S != null && group >= 0 && group < S.Groups.Count ? S.Groups[group].Value.Count : 0;
    public ushort* GetItem(int group, int item, int what) =>
        S != null && group >= 0 && group < S.Groups.Count ? HclNatives.Str(TemplateState.Of(At(S.Groups[group].Value, item), what)) : null;

    public bool LoadDownload() { if (S == null) return false; S.Downloads = TemplateState.Files(S.DownloadRoot); return S.Downloads.Count > 0; }
    public int GetDownloadCount() => S?.Downloads.Count ?? 0;
    public ushort* GetDownload(int item, int what) => HclNatives.Str(TemplateState.Of(At(S?.Downloads, item), what));
    public ushort* GetDownloadImagePath(int item, int width, int height) => HclNatives.Str(TemplateState.Image(At(S?.Downloads, item)));

    public void LoadLauncher() { if (S != null) S.Launcher = TemplateState.Files(Path.Combine(S.Root, "Launcher")); }
    public int GetLauncherCount() => S?.Launcher.Count ?? 0;
    public ushort* GetLauncher(int item, int what) => HclNatives.Str(TemplateState.Of(At(S?.Launcher, item), what));
    public ushort* GetLauncherImagePath(int item, int width, int height) => HclNatives.Str(TemplateState.Image(At(S?.Launcher, item)));
}
