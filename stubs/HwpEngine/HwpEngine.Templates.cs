// Stand-in for the native clipart (draw template) manager of the HWP engine: categories and items
// are kept in ini files, as the engine keeps them. A category file (category.ini by default) in the
// system and in the user folder holds "[section]" and "name=folder" lines; each category's items
// sit in "<category>.ini" beside it as "keywords=image path"; downloaded items in
// "<section>.ini" of the download folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using HwpEngineNative;
using TalretecOfficeUtil;

public static unsafe partial class HwpEngine
{
    public static CHwpDrawTemplateMgr* ConstructDrawTemplateMgr(CHwpDrawTemplateMgr* p)
    {
        NativeState.Attach(p, new TemplateState());
        return p;
    }

    public static TemplateState Template(CHwpDrawTemplateMgr* p) => NativeState.Of<TemplateState>(p);

    static string SectionFolder(TemplateState t, string section) => section == t.UserSection ? t.UserPath : t.SysPath;

    /// <summary>Reads the "key=value" lines of one section of an ini file; null when the file is missing.</summary>
    public static List<KeyValuePair<string, string>> ReadIniSection(string file, string section)
    {
        if (!File.Exists(file)) return null;
        List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
        bool inSection = false;
        foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
        {
            string line = raw.Trim();
            if (line.StartsWith("[") && line.EndsWith("]")) { inSection = string.Equals(line.Substring(1, line.Length - 2), section, StringComparison.OrdinalIgnoreCase); continue; }
            int eq = line.IndexOf('=');
            if (inSection && eq > 0) list.Add(new KeyValuePair<string, string>(line.Substring(0, eq), line.Substring(eq + 1)));
        }
        return list;
    }

    /// <summary>Replaces one section of an ini file, keeping the other sections.</summary>
    public static void WriteIniSection(string file, string section, List<KeyValuePair<string, string>> items)
    {
        StringBuilder sb = new StringBuilder();
        if (File.Exists(file))
        {
            bool skip = false;
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]")) skip = string.Equals(line.Substring(1, line.Length - 2), section, StringComparison.OrdinalIgnoreCase);
                if (!skip) sb.AppendLine(raw);
            }
        }
        sb.Append('[').Append(section).AppendLine("]");
        foreach (KeyValuePair<string, string> kv in items) sb.Append(kv.Key).Append('=').AppendLine(kv.Value);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
        File.WriteAllText(file, sb.ToString(), Encoding.UTF8);
    }

    /// <summary>Reads both sections' categories; false when the system category file is missing.</summary>
    public static bool TemplateLoadCategory(CHwpDrawTemplateMgr* p)
    {
        TemplateState t = Template(p);
        List<KeyValuePair<string, string>> sys = ReadIniSection(Path.Combine(t.SysPath, t.CategoryIni), t.SysSection);
        if (sys == null) return false;
        t.Categories[t.SysSection] = sys;
        t.Categories[t.UserSection] = ReadIniSection(Path.Combine(t.UserPath, t.CategoryIni), t.UserSection) ?? new List<KeyValuePair<string, string>>();
        return true;
    }

    public static void TemplateSaveCategory(CHwpDrawTemplateMgr* p)
    {
        TemplateState t = Template(p);
        foreach (string section in new[] { t.SysSection, t.UserSection })
            if (t.Categories.TryGetValue(section, out var list))
                WriteIniSection(Path.Combine(SectionFolder(t, section), t.CategoryIni), section, list);
    }

    /// <summary>Reads the items of a category from both sections' item files.</summary>
    public static bool TemplateLoadItem(CHwpDrawTemplateMgr* p, string category, int type)
    {
        TemplateState t = Template(p);
        if (string.IsNullOrEmpty(category)) return false;
        foreach (string section in new[] { t.SysSection, t.UserSection })
        {
            string file = Path.Combine(SectionFolder(t, section), category + ".ini");
            t.Items[section] = ReadIniSection(file, section) ?? new List<KeyValuePair<string, string>>();
        }
        return true;
    }

    public static void TemplateSaveItem(CHwpDrawTemplateMgr* p, string category)
    {
        TemplateState t = Template(p);
        foreach (string section in new[] { t.SysSection, t.UserSection })
            if (t.Items.TryGetValue(section, out var list))
                WriteIniSection(Path.Combine(SectionFolder(t, section), category + ".ini"), section, list);
    }

    public static bool TemplateLoadDownload(CHwpDrawTemplateMgr* p, string path, string section, int categoryType)
    {
        TemplateState t = Template(p);
        List<KeyValuePair<string, string>> list = ReadIniSection(Path.Combine(path, section + ".ini"), section);
        if (list == null) return false;
        t.Items[section] = list;
        return true;
    }

    public static List<KeyValuePair<string, string>> TemplateCategories(CHwpDrawTemplateMgr* p, string section) =>
        Template(p).Categories.TryGetValue(section ?? "", out var list) ? list : null;

    public static List<KeyValuePair<string, string>> TemplateItems(CHwpDrawTemplateMgr* p, string section) =>
        Template(p).Items.TryGetValue(section ?? "", out var list) ? list : null;
}
