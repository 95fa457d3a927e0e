/*
 * Concrete memo item that inherits HslMemoItemBase's disposal and notification behaviour
 * unchanged.
 */
using System.Runtime.CompilerServices;

namespace Hsl.Controls.ViewModel
{
    public class HslMemoItem : HslMemoItemBase
    {
        public HslMemoItem()
            : base()
        {

        }
    }
}
