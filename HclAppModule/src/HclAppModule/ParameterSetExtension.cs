using System;
using BriraTor;

namespace HclAppModule
{
    /// <summary>
    /// Setters of a parameter set that name the item by the app's id enum and its value kind by
    /// ParameterType (UINT, FL, PCT, INUM), as the actors write them; the kind becomes the set's
    /// item type.
    /// </summary>
    public static class ParameterSetExtension
    {
        public static void SetUInt<TId>(this TalretecParameterSet set, TId itemId, ParameterType type, int value) where TId : struct, IConvertible
        {
            set.SetUInt(Convert.ToInt32(itemId), ItemType(type), value);
        }

        public static void SetUInt<TId>(this TalretecParameterSet set, TId itemId, ParameterType type, uint value) where TId : struct, IConvertible
        {
            set.SetUInt(Convert.ToInt32(itemId), ItemType(type), unchecked((int)value));
        }

        public static void SetInt<TId>(this TalretecParameterSet set, TId itemId, ParameterType type, int value) where TId : struct, IConvertible
        {
            set.SetInt(Convert.ToInt32(itemId), ItemType(type), value);
        }

        public static void SetFloat<TId>(this TalretecParameterSet set, TId itemId, ParameterType type, float value) where TId : struct, IConvertible
        {
            set.SetFloat(Convert.ToInt32(itemId), ItemType(type), value);
        }

        /// <summary>
        /// The item type of a value kind: unsigned and signed numbers are 4-byte integers, a
        /// fraction and a percentage (stored as a fraction of 1) are floats.
        /// </summary>
        public static int ItemType(ParameterType type)
        {
            switch (type)
            {
                case ParameterType.UINT:
                    return Def.PIT_UI4;
                case ParameterType.INUM:
                    return Def.PIT_I4;
                case ParameterType.FL:
                case ParameterType.PCT:
                    return Def.PIT_F;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, "not a value kind");
            }
        }
    }
}
