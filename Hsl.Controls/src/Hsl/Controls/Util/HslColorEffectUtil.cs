using System;
using System.Windows.Media;

namespace Hsl.Controls.Util
{
    /// http://msdn.microsoft.com/en-us/library/dd908971.aspx
    public sealed class HslColorEffectUtil
    {
        /// <summary>
        /// Applies a tint or lighten effect to a DrawingColor.
        /// </summary>
        /// <param name="color">The color to modify, in RGB format.</param>
        /// <param name="tint">The amount to lighten or darken, between -1.0 and 1.0.</param>
        public static void ApplyTintToRgb(ref System.Windows.Media.Color color, double tint)
        {
            // Works on the linear scRGB channels, with a 2.3 power and its inverse around the
            // blend. Alpha is left unchanged.
            float linearRedChannel = color.ScR;
            float linearGreenChannel = color.ScG;
            float linearBlueChannel = color.ScB;

            linearRedChannel = (float)Math.Pow(linearRedChannel, 2.3);
            linearGreenChannel = (float)Math.Pow(linearGreenChannel, 2.3);
            linearBlueChannel = (float)Math.Pow(linearBlueChannel, 2.3);

            // Blends toward 1 by (1 - tint): tint 1 keeps the channel and tint 0 gives white.
            // Example: a channel of 0.5 becomes 0.203 after the power. With tint 0.5 that gives
            // 0.5 + 0.102 = 0.602, and 0.602^(1/2.3) is about 0.802.
            linearRedChannel = (float)((1 - tint) + linearRedChannel * tint);
            linearGreenChannel  = (float)((1 - tint) + linearGreenChannel * tint);
            linearBlueChannel  = (float)((1 - tint) + linearBlueChannel * tint);

            linearRedChannel = (float)(Math.Pow(linearRedChannel, (1.0f / 2.3f)));
            linearGreenChannel = (float)(Math.Pow(linearGreenChannel, (1.0f / 2.3f)));
            linearBlueChannel = (float)(Math.Pow(linearBlueChannel, (1.0f / 2.3f)));

            color.ScR = linearRedChannel;
            color.ScG = linearGreenChannel;
            color.ScB = linearBlueChannel;
        }


        /// <summary>
        /// Applies a shade or darken effect to a DrawingColor.
        /// </summary>
        /// <param name="color">The color to modify, in RGB format.</param>
        /// <param name="shade">The amount to lighten or darken, between -1.0 and 1.0.</param>
        public static void ApplyShadeToRgb(ref System.Windows.Media.Color color, double shade)
        {
            // Scales the sRGB bytes by shade, clamps to 0–255 and rounds. Each channel c then
            // becomes c × (scaled / c)^(1/2.2). Example: R 200 with shade 0.5 gives 100.
            // (100/200)^(1/2.2) ≈ 0.730, and 0.730 × 200 = 145 after the byte cast truncates.
            // Alpha is left unchanged.
            double ConvR = color.R * shade;
            double ConvG = color.G * shade;
            double ConvB = color.B * shade;

            if (ConvR < 0)
            {
                ConvR = 0;
            }
            else if (ConvR > 255)
            {
                ConvR = 255;
            }

            if (ConvG < 0)
            {
                ConvG = 0;
            }
            else if (ConvG > 255)
            {
                ConvG = 255;
            }

            if (ConvB < 0)
            {
                ConvB = 0;
            }
            else if (ConvB > 255)
            {
                ConvB = 255;
            }

            ConvR = Math.Round(ConvR);
             ConvG = Math.Round(ConvG);
            ConvB = Math.Round(ConvB);

            ConvR /= color.R;
            ConvR = Math.Pow(ConvR, 1.0 / 2.2);
            color.R = (byte)(ConvR * color.R);

            ConvG /= color.G;
            ConvG = Math.Pow(ConvG, 1.0 / 2.2);
            color.G = (byte)(ConvG * color.G);

            ConvB /= color.B;
            ConvB = Math.Pow(ConvB, 1.0 / 2.2);
            color.B = (byte)(ConvB * color.B);
        }
    }
}
