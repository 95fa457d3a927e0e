// Stand-in for the native parameter set and parameter array of the office utility engine
// (TalretecOfficeUtil) behind BriraTor.TalretecParameterSet / TalretecParameterArray: a set keeps its
// id and its items (numbers, strings, pointers, nested sets and arrays, each with its PIT_ type code)
// in plain state; an array is the same store keyed by index, with a count. Objects are reference
// counted: create gives one reference, release drops one and frees the object at zero.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public unsafe struct CTalretecParameterSet { public void* m_pImpl; }

[StructLayout(LayoutKind.Sequential)]
public unsafe struct CTalretecParameterArray { public void* m_pImpl; }

namespace TalretecOfficeUtil
{
    /// <summary>The items of one set or array; Value is a long, float, double or native pointer.</summary>
    public sealed class ParameterItems
    {
        public const ushort PIT_BSTR = 1, PIT_SET = 0x8000, PIT_ARRAY = 0x8001;
        public struct Item { public ushort Type; public object Value; }

        public int SetId;
        public bool IsArray;
        public int Count;
        public int RefCount = 1;
        public readonly SortedDictionary<uint, Item> Items = new SortedDictionary<uint, Item>();

        /// <summary>The items of a native set or array, whose first field holds their handle.</summary>
        public static unsafe ParameterItems Of(void* obj) =>
            obj == null || *(void**)obj == null ? null : (ParameterItems)GCHandle.FromIntPtr((IntPtr)(*(void**)obj)).Target;
    }

    public unsafe partial class Natives
    {
        static void* NewParameterObject(int setId, bool isArray, int count)
        {
            void** p = (void**)@new((uint)sizeof(void*));
            *p = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(new ParameterItems { SetId = setId, IsArray = isArray, Count = count }));
            return p;
        }

        public static CTalretecParameterSet* ParameterSetCreate(int setId) => (CTalretecParameterSet*)NewParameterObject(setId, false, 0);
        public static CTalretecParameterArray* ParameterArrayCreate(int count) => (CTalretecParameterArray*)NewParameterObject(0, true, Math.Max(count, 0));

        public static void ParameterAddRef(void* obj) { ParameterItems items = ParameterItems.Of(obj); if (items != null) items.RefCount++; }

        public static void ParameterRelease(void* obj)
        {
            ParameterItems items = ParameterItems.Of(obj);
            if (items == null || --items.RefCount > 0) return;
            ClearItems(items);
            GCHandle.FromIntPtr((IntPtr)(*(void**)obj)).Free();
            *(void**)obj = null;
            delete(obj, (uint)sizeof(void*));
        }

        static void FreeValue(ParameterItems.Item item)
        {
            if (!(item.Value is IntPtr p) || p == IntPtr.Zero) return;
            if (item.Type == ParameterItems.PIT_BSTR) Marshal.FreeHGlobal(p);
            else if (item.Type == ParameterItems.PIT_SET || item.Type == ParameterItems.PIT_ARRAY) ParameterRelease((void*)p);
        }

        static void ClearItems(ParameterItems items)
        {
            foreach (ParameterItems.Item item in items.Items.Values) FreeValue(item);
            items.Items.Clear();
        }

        static void Put(void* obj, uint id, ushort type, object value)
        {
            ParameterItems items = ParameterItems.Of(obj);
            if (items.Items.TryGetValue(id, out ParameterItems.Item old)) FreeValue(old);
            items.Items[id] = new ParameterItems.Item { Type = type, Value = value };
            if (items.IsArray && id >= (uint)items.Count) items.Count = (int)id + 1;
        }

        static object Get(void* obj, uint id)
        {
            ParameterItems items = ParameterItems.Of(obj);
            return items != null && items.Items.TryGetValue(id, out ParameterItems.Item item) ? item.Value : null;
        }

        static long ToLong(object v) => v is long l ? l : v is float f ? (long)f : v is double d ? (long)d : v is IntPtr p ? (long)p : 0;
        static double ToDouble(object v) => v is float f ? f : v is double d ? d : ToLong(v);

        /// <summary>A copy of a string, set or array value that the receiving object owns.</summary>
        static object CopyValue(ParameterItems.Item item)
        {
            if (!(item.Value is IntPtr p) || p == IntPtr.Zero) return item.Value;
            if (item.Type == ParameterItems.PIT_BSTR) return Marshal.StringToHGlobalUni(Marshal.PtrToStringUni(p));
            if (item.Type != ParameterItems.PIT_SET && item.Type != ParameterItems.PIT_ARRAY) return item.Value;
            ParameterItems source = ParameterItems.Of((void*)p);
            void* copy = NewParameterObject(source.SetId, source.IsArray, source.Count);
            CopyItems(source, ParameterItems.Of(copy));
            return (IntPtr)copy;
        }

        static void CopyItems(ParameterItems source, ParameterItems target)
        {
            foreach (KeyValuePair<uint, ParameterItems.Item> pair in source.Items)
            {
                if (target.Items.TryGetValue(pair.Key, out ParameterItems.Item old)) FreeValue(old);
                target.Items[pair.Key] = new ParameterItems.Item { Type = pair.Value.Type, Value = CopyValue(pair.Value) };
            }
        }

        // ---- items, by id in a set or by index in an array
        public static int bcy(void* obj, uint id) => (int)ToLong(Get(obj, id));
        public static uint bcx(void* obj, uint id) => (uint)ToLong(Get(obj, id));
        public static float bcw(void* obj, uint id) => (float)ToDouble(Get(obj, id));
        public static double bcv(void* obj, uint id) => ToDouble(Get(obj, id));
        public static ushort* bcu(void* obj, uint id) => Get(obj, id) is IntPtr p ? (ushort*)p : null;
        public static int bcr(void* obj, uint id)
        {
            ParameterItems items = ParameterItems.Of(obj);
            return items != null && items.Items.TryGetValue(id, out ParameterItems.Item item) ? item.Type : 0;
        }
        public static void* bcq(void* obj, uint id) => Get(obj, id) is IntPtr p ? (void*)p : null;
        public static void bcp(void* obj, uint id, ushort type, int n) => Put(obj, id, type, (long)n);
        public static void bco(void* obj, uint id, ushort type, uint n) => Put(obj, id, type, (long)n);
        public static void bcn(void* obj, uint id, ushort type, float n) => Put(obj, id, type, n);
        public static void bcm(void* obj, uint id, ushort type, double n) => Put(obj, id, type, n);
        public static void bck(void* obj, uint id, ushort type, void* p) => Put(obj, id, type, (IntPtr)p);

        public static void ParameterSetString(void* obj, uint id, ushort* text) =>
            Put(obj, id, ParameterItems.PIT_BSTR, text == null ? IntPtr.Zero : Marshal.StringToHGlobalUni(new string((char*)text)));

        /// <summary>Stores a copy of the set or array; later changes to the source do not reach it.</summary>
        public static void ParameterSetObject(void* obj, uint id, ushort type, void* value) =>
            Put(obj, id, type, CopyValue(new ParameterItems.Item { Type = type, Value = (IntPtr)value }));

        /// <summary>The nested set or array with one more reference, or null when the item holds none.</summary>
        public static void* ParameterGetObject(void* obj, uint id, ushort type)
        {
            ParameterItems items = ParameterItems.Of(obj);
            if (items == null || !items.Items.TryGetValue(id, out ParameterItems.Item item) || item.Type != type || !(item.Value is IntPtr p) || p == IntPtr.Zero)
                return null;
            ParameterAddRef((void*)p);
            return (void*)p;
        }

        public static bool ParameterItemExist(void* obj, uint id) { ParameterItems items = ParameterItems.Of(obj); return items != null && items.Items.ContainsKey(id); }

        public static void ParameterRemoveItem(void* obj, uint id)
        {
            ParameterItems items = ParameterItems.Of(obj);
            if (items != null && items.Items.TryGetValue(id, out ParameterItems.Item old)) { FreeValue(old); items.Items.Remove(id); }
        }

        public static int ParameterItemCount(void* obj) { ParameterItems items = ParameterItems.Of(obj); return items == null ? 0 : items.Items.Count; }

        // ---- sets
        public static int ParameterSetGetId(CTalretecParameterSet* set) { ParameterItems items = ParameterItems.Of(set); return items == null ? 0 : items.SetId; }

        /// <summary>Empties the set and gives it a new id.</summary>
        public static void ParameterSetRemoveAll(CTalretecParameterSet* set, int setId) { ParameterItems items = ParameterItems.Of(set); ClearItems(items); items.SetId = setId; }

        /// <summary>Copies every item of source into target over the items of the same id.</summary>
        public static void ParameterSetMerge(CTalretecParameterSet* target, CTalretecParameterSet* source)
        {
            if (ParameterItems.Of(source) != null) CopyItems(ParameterItems.Of(source), ParameterItems.Of(target));
        }

        public static int bcj(CTalretecParameterSet* source, CTalretecParameterSet* target) => ParameterCopy(source, target);
        public static void CopyParameterSet(CTalretecParameterSet* target, CTalretecParameterSet* source) => ParameterCopy(source, target);

        /// <summary>Makes target an exact copy of source: its id, count and items. Returns 1 on success.</summary>
        public static int ParameterCopy(void* source, void* target)
        {
            ParameterItems from = ParameterItems.Of(source), to = ParameterItems.Of(target);
            if (from == null || to == null) return 0;
            if (from == to) return 1;
            ClearItems(to);
            to.SetId = from.SetId;
            to.Count = from.Count;
            CopyItems(from, to);
            return 1;
        }

        // ---- arrays
        public static int ParameterArrayGetCount(CTalretecParameterArray* array) { ParameterItems items = ParameterItems.Of(array); return items == null ? 0 : items.Count; }

        /// <summary>Sets the element count; elements at or past the new count are dropped.</summary>
        public static void ParameterArraySetCount(CTalretecParameterArray* array, int count)
        {
            ParameterItems items = ParameterItems.Of(array);
            items.Count = Math.Max(count, 0);
            foreach (uint index in new List<uint>(items.Items.Keys))
                if (index >= (uint)items.Count) ParameterRemoveItem(array, index);
        }
    }
}
