/*
 * Converts parameter sets between a dialog's item layout and an engine's by walking a list of
 * mapping entries. Add builds the list. ToDlgSet and ToEngineSet each create a new set with the id
 * given to the constructor and run every entry whose direction allows it, in the order the entries
 * were added. Copy decides per entry whether to skip, write an empty value or convert. The
 * target's type picks the setter and the source's type picks the reader, so a number can become a
 * string and a string can become a number.
 */
using System.Collections.Generic;
using BriraTor;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Table-driven converter: each entry maps one dialog item to one engine item, with the item
    /// type (a Def.PIT_ code) on each side and the direction the value travels.
    /// </summary>
    public class ParameterSetConverter : IParameterSetConverter
    {
        /// <summary>
        /// Which way an entry copies its value: both ways, or only into the dialog set or only
        /// into the engine set. DlgSetToEngineSet names a pair given dialog item first, engine
        /// item second, as Add takes it; it copies both ways.
        /// </summary>
        public enum ConvertDir
        {
            /// <summary>
            /// Both is the only value that neither method skips: ToEngineSet skips ToDlg entries
            /// and ToDlgSet skips ToEngine entries.
            /// </summary>
            Both = 0,
            ToDlg = 1,
            ToEngine = 2,
            DlgSetToEngineSet = Both
        }

        /// <summary>
        /// One row of the table; the Type fields are Def.PIT_ codes that Kind sorts into kinds.
        /// </summary>
        private sealed class Entry
        {
            public int DlgItemId;
            public int DlgType;
            public int EngineItemId;
            public int EngineType;
            public bool IsRequired;
            public ConvertDir Dir;
        }

        /// <summary>
        /// Kept in Add order, which is the order the conversions run.
        /// </summary>
        private readonly List<Entry> entries = new List<Entry>();
        private readonly int dlgSetId;
        private readonly int engineSetId;

        /// <summary>
        /// The ids given to the sets that ToDlgSet and ToEngineSet create.
        /// </summary>
        public ParameterSetConverter(int dlgSetId, int engineSetId)
        {
            this.dlgSetId = dlgSetId;
            this.engineSetId = engineSetId;
        }

        /// <summary>
        /// Adds a mapping. An item missing in the source set is skipped, unless isRequired is set:
        /// then the target gets the type's empty value (0, empty string, empty set).
        /// </summary>
        public void Add(int dlgItemId, int dlgType, int engineItemId, int engineType, bool isRequired, ConvertDir dir)
        {
            entries.Add(new Entry
            {
                DlgItemId = dlgItemId,
                DlgType = dlgType,
                EngineItemId = engineItemId,
                EngineType = engineType,
                IsRequired = isRequired,
                Dir = dir
            });
        }

        public virtual TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
        {
            TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);
            // A null engineSet is allowed: Copy treats every item as missing, so only required
            // entries write anything.
            foreach (Entry entry in entries)
            {
                if (entry.Dir == ConvertDir.ToEngine)
                {
                    continue;
                }
                Copy(engineSet, entry.EngineItemId, entry.EngineType, dlgSet, entry.DlgItemId, entry.DlgType, entry.IsRequired);
            }
            return dlgSet;
        }

        public virtual TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);
            foreach (Entry entry in entries)
            {
                if (entry.Dir == ConvertDir.ToDlg)
                {
                    continue;
                }
                Copy(dlgSet, entry.DlgItemId, entry.DlgType, engineSet, entry.EngineItemId, entry.EngineType, entry.IsRequired);
            }
            return engineSet;
        }

        /// <summary>
        /// Reads the source item by its own type and writes it under the target's type; numbers
        /// are carried between integer, unsigned and floating types.
        /// </summary>
        private static void Copy(TalretecParameterSet source, int sourceId, int sourceType, TalretecParameterSet target, int targetId, int targetType, bool isRequired)
        {
            bool exist = source != null && source.ItemExist(sourceId);
            // A missing item that is not required leaves the target untouched. A missing item that
            // is required gets the empty value of the target's kind in the switch below. A null
            // source counts as missing.
            if (!exist && !isRequired)
            {
                return;
            }
            // The target type picks the setter; the source type only decides how the value is
            // read.
            switch (Kind(targetType))
            {
                case ItemKind.String:
                    target.SetString(targetId, exist ? ReadString(source, sourceId, sourceType) : string.Empty);
                    break;
                case ItemKind.Set:
                    {
                        // Set and array items are taken from the source as they are, whatever
                        // sourceType says. A missing or null item is replaced by a new empty one
                        // with id 0.
                        TalretecParameterSet item = exist ? source.GetItemSet(sourceId) : null;
                        if (item == null)
                        {
                            item = new TalretecParameterSet(0);
                        }
                        target.SetItemSet(targetId, item);
                        item.Dispose();
                    }
                    break;
                case ItemKind.Array:
                    {
                        TalretecParameterArray item = exist ? source.GetItemArray(sourceId) : null;
                        if (item == null)
                        {
                            item = new TalretecParameterArray(0);
                        }
                        target.SetItemArray(targetId, item);
                        item.Dispose();
                    }
                    break;
                case ItemKind.Pointer:
                    target.SetPointer(targetId, targetType, exist ? source.GetPointer(sourceId) : System.IntPtr.Zero);
                    break;
                case ItemKind.Float:
                    // Float targets are read through ReadNumber as a double and narrowed to float.
                    target.SetFloat(targetId, targetType, exist ? (float)ReadNumber(source, sourceId, sourceType) : 0f);
                    break;
                case ItemKind.Double:
                    target.SetDouble(targetId, targetType, exist ? ReadNumber(source, sourceId, sourceType) : 0.0);
                    break;
                case ItemKind.Unsigned:
                    // Unsigned targets take the int from ReadInt: an unsigned source comes back
                    // unchanged and a floating one is truncated.
                    target.SetUInt(targetId, targetType, exist ? ReadInt(source, sourceId, sourceType) : 0);
                    break;
                default:
                    // Every other code, including unknown ones, is written as a signed integer.
                    target.SetInt(targetId, targetType, exist ? ReadInt(source, sourceId, sourceType) : 0);
                    break;
            }
        }

        private enum ItemKind
        {
            Signed,
            Unsigned,
            Float,
            Double,
            String,
            Pointer,
            Set,
            Array
        }

        private static ItemKind Kind(int type)
        {
            // Codes not listed fall to Signed, so Copy and ReadInt use the int calls for them.
            switch (type)
            {
                case Def.PIT_BSTR:
                    return ItemKind.String;
                case Def.PIT_UI1:
                case Def.PIT_UI2:
                case Def.PIT_UI4:
                case Def.PIT_UI:
                case Def.PIT_UI8:
                    return ItemKind.Unsigned;
                case Def.PIT_F:
                    return ItemKind.Float;
                case Def.PIT_D:
                    return ItemKind.Double;
                case Def.PIT_PTR:
                    return ItemKind.Pointer;
                case Def.PIT_SET:
                    return ItemKind.Set;
                case Def.PIT_ARRAY:
                    return ItemKind.Array;
                default:
                    return ItemKind.Signed;
            }
        }

        private static int ReadInt(TalretecParameterSet source, int id, int type)
        {
            switch (Kind(type))
            {
                case ItemKind.Unsigned:
                    return source.GetUInt(id);
                case ItemKind.Float:
                case ItemKind.Double:
                    // Floating sources are read with GetDouble and truncated toward zero: 2.7
                    // gives 2 and -2.7 gives -2.
                    return (int)source.GetDouble(id);
                case ItemKind.String:
                    {
                        int n;
                        // Text that does not parse as an int gives 0: "12" gives 12, while "1.5"
                        // or "abc" gives 0.
                        return int.TryParse(source.GetString(id), out n) ? n : 0;
                    }
                default:
                    return source.GetInt(id);
            }
        }

        private static double ReadNumber(TalretecParameterSet source, int id, int type)
        {
            switch (Kind(type))
            {
                case ItemKind.Float:
                    return source.GetFloat(id);
                case ItemKind.Double:
                    return source.GetDouble(id);
                case ItemKind.Unsigned:
                    // The cast to uint keeps large unsigned values positive: a stored value read
                    // back as -1 becomes 4294967295.
                    return (uint)source.GetUInt(id);
                default:
                    return source.GetInt(id);
            }
        }

        private static string ReadString(TalretecParameterSet source, int id, int type)
        {
            switch (Kind(type))
            {
                case ItemKind.String:
                    // A null string becomes empty.
                    return source.GetString(id) ?? string.Empty;
                case ItemKind.Float:
                case ItemKind.Double:
                    // Numbers are formatted with the invariant culture, so 2.5 gives "2.5"
                    // whatever the machine's locale.
                    return ReadNumber(source, id, type).ToString(System.Globalization.CultureInfo.InvariantCulture);
                default:
                    // Integers also use the invariant culture. An unsigned source keeps ReadInt's
                    // int reading, so a value read as -1 prints "-1".
                    return ReadInt(source, id, type).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
