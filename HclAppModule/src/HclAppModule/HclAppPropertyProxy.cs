namespace HclAppModule
{
    /// <summary>
    /// The engine's property store by property id (the last border, border colour and border
    /// style the cell format actions used).
    /// </summary>
    public class HclAppPropertyProxy
    {
        /// <summary>Reads the property into value; false (value unchanged) when it is not set.</summary>
        public unsafe bool GetProperty(uint id, ref int value)
        {
            int result = value;
            if (!Module1.HclGetAppProperty(Module1.HclGetApp(), id, &result))
                return false;
            value = result;
            return true;
        }

        public unsafe bool GetProperty(uint id, ref uint value)
        {
            int result = unchecked((int)value);
            if (!Module1.HclGetAppProperty(Module1.HclGetApp(), id, &result))
                return false;
            value = unchecked((uint)result);
            return true;
        }

        public unsafe void SetProperty(uint id, int value)
        {
            Module1.HclSetAppProperty(Module1.HclGetApp(), id, value);
        }
    }
}
