using System.Collections.Generic;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// The effects (tint, shade, luminance...) applied in order to a scheme or fixed colour.
    /// </summary>
    public class ColorEffect
    {
        private readonly List<ColorEffectitem> items = new List<ColorEffectitem>();

        public int Count
        {
            get { return this.items.Count; }
        }

        public ColorEffectitem this[int index]
        {
            get { return this.items[index]; }
        }

        public void Add(ColorEffectType type, float value)
        {
            this.items.Add(new ColorEffectitem(type, value));
        }

        /// <summary>
        /// Removes every effect of this type.
        /// </summary>
        public void Remove(ColorEffectType type)
        {
            this.items.RemoveAll(item => item.Type == type);
        }

        /// <summary>
        /// One effect and its amount.
        /// </summary>
        public sealed class ColorEffectitem
        {
            public ColorEffectitem(ColorEffectType type, float value)
            {
                this.Type = type;
                this.Value = value;
            }

            public ColorEffectType Type { get; private set; }

            public float Value { get; private set; }
        }
    }
}
