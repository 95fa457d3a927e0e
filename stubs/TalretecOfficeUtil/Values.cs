// Stand-in for the plain members of the native engines' objects that hold only named values
// (indexes, counts, flags they were told); shared by the engine stand-ins built on TalretecOfficeUtil.
using System.Collections.Generic;

namespace TalretecOfficeUtil
{
    /// <summary>Named values an engine object keeps (indexes, counts, flags it was told).</summary>
    public class Values
    {
        readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public T Get<T>(string key, T fallback) => m_Values.TryGetValue(key, out object v) && v is T t ? t : fallback;
        public void Set(string key, object value) { m_Values[key] = value; }
        public void Remove(string key) { m_Values.Remove(key); }
    }
}
