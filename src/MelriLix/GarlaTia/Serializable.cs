using System;
using System.Globalization;

namespace MelriLix.GarlaTia
{
    /// <summary>
    /// Base class providing serialization helper routines
    /// </summary>
    public class Serializable
    {
        /// <summary>
        /// Used during serialization to convert a single precision floating point value to a string.
        /// </summary>
        protected string GetAsString(float value)
        {
            // Zero and the type's extreme values count as unset. Returning null makes
            // XmlSerializer leave the element out instead of writing a placeholder.
            if (value != 0 && value != float.MinValue && value != float.MaxValue)
            {
                // en-US formatting always writes a dot as the decimal separator, whatever the
                // machine's culture, so 12.5 never becomes "12,5".
                return value.ToString("G", new CultureInfo("en-US").NumberFormat);
            }
            return null;
        }

        /// <summary>
        /// Used during serialization to convert an unsigned short value to a string.
        /// </summary>
        protected string GetAsString(ushort value)
        {
            // Zero and ushort.MaxValue (65535) mean unset and give null, so the element is not
            // written.
            if (value != 0 && value != ushort.MaxValue)
            {
                return value.ToString();
            }
            return null;
        }

        /// <summary>
        /// Used during serialization to convert an unsigned int value to a string.
        /// </summary>
        protected string GetAsString(uint value)
        {
            // Zero and uint.MaxValue mean unset and give null, so the element is not written.
            if (value != 0 && value != uint.MaxValue)
            {
                return value.ToString();
            }
            return null;
        }

        /// <summary>
        /// Used during serialization to convert a decimal value to a string.
        /// </summary>
        protected string GetAsString(decimal value)
        {
            // Zero and the decimal extremes mean unset. The en-US format keeps a dot as the
            // decimal separator.
            if (value != decimal.Zero && value != decimal.MaxValue && value != decimal.MinValue)
            {
                return value.ToString("G", new CultureInfo("en-US").NumberFormat);
            }
            return null;
        }

        /// <summary>
        /// Used during serialization to convert a DateTime value to a string.
        /// </summary>
        protected string GetAsString(DateTime value)
        {
            // "o" is the round-trip ISO 8601 form, for example 2020-01-02T03:04:05.0000000Z for a
            // UTC value. MinValue and MaxValue mean unset and give null.
            if (value != DateTime.MinValue && value != DateTime.MaxValue)
            {
                return value.ToString("o");
            }
            return null;
        }
    }
}
