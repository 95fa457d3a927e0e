// Stand-in for the native utility functions of the HWP engine that the wrapper's
// HwpNativeUtilFuncCaller calls: the product and folder information, the engine's work and
// personal folders, the installed companion programs (none is installed with this stand-in), and
// the conversion of a parameter set to and from JSON ({"item id": value}, nested sets as objects).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Web.Script.Serialization;
using HwpEngineNative;
using TalretecOfficeUtil;

public static unsafe partial class HwpEngine
{
    public const string ProductName = "HwpViewer";

    /// <summary>Name, version, licence state and the licensed user (none: the licence has expired).</summary>
    public static string[] ProductInfo()
    {
        Version v = typeof(HwpEngine).Assembly.GetName().Version;
        return new[] { ProductName, v.ToString(), IsLicenseExpired() ? "expired" : "valid", string.Empty };
    }

    public static string ProgramFolder() => AppDomain.CurrentDomain.BaseDirectory;

    public static string UserDataFolder() =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talretec", ProductName);

    /// <summary>Program, engine, user data, templates, clipart, temp and work folders.</summary>
    public static string[] ProductFolders() => new[]
    {
        ProgramFolder(), Path.GetDirectoryName(typeof(HwpEngine).Assembly.Location), UserDataFolder(),
        Path.Combine(ProgramFolder(), "Template"), Path.Combine(ProgramFolder(), "Clipart"), Path.GetTempPath(), WorkFolder()
    };

    public static string WorkFolder() => Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

    public static bool IsTempPath(string path)
    {
        if (string.IsNullOrEmpty(path)) return false;
        string full = Path.GetFullPath(path);
        return full.StartsWith(Path.GetFullPath(Path.GetTempPath()), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>Companion programs are found beside the engine; none ships with this stand-in.</summary>
    public static bool IsInstalled(string program) => File.Exists(Path.Combine(ProgramFolder(), program));

    /// <summary>The set as a JSON object keyed by item id; strings, numbers and nested sets.</summary>
    public static string ParameterSetToJson(CTalretecParameterSet* set)
    {
        StringBuilder sb = new StringBuilder();
        WriteJson(sb, ParameterItems.Of(set));
        return sb.ToString();
    }

    static void WriteJson(StringBuilder sb, ParameterItems items)
    {
        sb.Append('{');
        bool first = true;
        if (items != null)
            foreach (KeyValuePair<uint, ParameterItems.Item> kv in items.Items)
            {
                if (!first) sb.Append(',');
                first = false;
                sb.Append('"').Append(kv.Key).Append("\":");
                object v = kv.Value.Value;
                if (kv.Value.Type == ParameterItems.PIT_BSTR)
                    sb.Append(new JavaScriptSerializer().Serialize(v is IntPtr p && p != IntPtr.Zero ? Marshal.PtrToStringUni(p) : ""));
                else if (kv.Value.Type == ParameterItems.PIT_SET && v is IntPtr sp)
                    WriteJson(sb, ParameterItems.Of((void*)sp));
                else if (v is long l) sb.Append(l);
                else if (v is float f) sb.Append(f.ToString(CultureInfo.InvariantCulture));
                else if (v is double d) sb.Append(d.ToString(CultureInfo.InvariantCulture));
                else sb.Append("null");
            }
        sb.Append('}');
    }

    /// <summary>Sets the items a JSON object names (numeric keys); other keys are left out. False for text that is no object.</summary>
    public static bool JsonToParameterSet(string json, CTalretecParameterSet* set)
    {
        if (string.IsNullOrEmpty(json) || set == null) return false;
        Dictionary<string, object> obj;
        try { obj = new JavaScriptSerializer().DeserializeObject(json) as Dictionary<string, object>; }
        catch (ArgumentException) { return false; }
        catch (InvalidOperationException) { return false; }
        if (obj == null) return false;
        FillSet(obj, set);
        return true;
    }

    static void FillSet(Dictionary<string, object> obj, CTalretecParameterSet* set)
    {
        foreach (KeyValuePair<string, object> kv in obj)
        {
            if (!uint.TryParse(kv.Key, out uint id)) continue;
            switch (kv.Value)
            {
                case string s:
                    IntPtr text = Marshal.StringToHGlobalUni(s);
                    Natives.ParameterSetString(set, id, (ushort*)text);
                    Marshal.FreeHGlobal(text);
                    break;
                case bool b: Natives.bcp(set, id, 6, b ? 1 : 0); break;
                case int i: Natives.bcp(set, id, 6, i); break;
                case long l: Natives.bcp(set, id, 6, (int)l); break;
                case decimal m: Natives.bcm(set, id, 10, (double)m); break;
                case double d: Natives.bcm(set, id, 10, d); break;
                case Dictionary<string, object> child:
                    CTalretecParameterSet* sub = Natives.ParameterSetCreate(0);
                    FillSet(child, sub);
                    Natives.ParameterSetObject(set, id, ParameterItems.PIT_SET, sub);
                    Natives.ParameterRelease(sub);
                    break;
            }
        }
    }
}
