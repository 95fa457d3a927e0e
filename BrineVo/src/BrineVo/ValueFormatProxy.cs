using TalretecOfficeUtil.Value;

namespace BrineVo
{
    public partial class ValueFormatProxy
    {
        /// <summary>
        /// Frees the native format object; the pointer is cleared so a second call does nothing.
        /// </summary>
        private unsafe void Destroy()
        {
            if (this.valueFormat != null)
            {
                Module1.delete(this.valueFormat, (uint)sizeof(CValueFormat));
                this.valueFormat = null;
            }
        }
    }
}
