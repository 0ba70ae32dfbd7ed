/*
 * Converts colors and sound names into Busylight values. Color channels are scaled from 0 to 255
 * down to 0 to 100 with integer division, so 128 becomes 50.
 */
using Busylight;
using System;
using System.Windows.Forms;
using System.Security.Policy;

namespace melsaTor
{
    class BusyLight
    {
        internal static Tuple<int, int, int> ConvertFromColorCode(System.Drawing.Color colorcode)
        {
            int red = colorcode.R * 100 / 255;
            int green = colorcode.G * 100 / 255;
            int blue = colorcode.B * 100 / 255;

            return new Tuple<int, int, int>(red, green, blue);
        }

        /// <summary>
        /// Expects #RRGGBB and skips the first character unchecked. For example, #FF8000 gives red
        /// 100, green 50 and blue 0. Strings shorter than seven characters, or with non-hex digits,
        /// throw.
        /// </summary>
        internal static Busylight.BusylightColor ConvertFromColorString(string colorstring)
        {

            Busylight.BusylightColor result = Busylight.BusylightColor.Off;

            int red = int.Parse(colorstring.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
            int green = int.Parse(colorstring.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
            int blue = int.Parse(colorstring.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);

            result.BlueRgbValue = blue * 100 / 255;
            result.GreenRgbValue = green * 100 / 255;
            result.RedRgbValue = red * 100 / 255;

            return result;

        }

        /// <summary>
        /// Returns 0 for names that do not parse. Enum.TryParse is case-sensitive here and also
        /// accepts numeric strings.
        /// </summary>
        internal static int ConvertFromSoundString(string soundstring)
        {
            int result = 0;

            Busylight.BusylightSoundClip s;
            if (Enum.TryParse(soundstring, out s))
            {
                result = (int)s;
            }

            return result;
        }

    }
}
