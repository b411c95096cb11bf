/*
 * Color wraps a 32-bit ARGB integer with alpha in the top byte, then red, green and blue. The
 * channel properties shift and mask their byte out, and the FromArgb overloads shift channels into
 * place. JSON keeps only Argb and rebuilds the value through the constructor.
 */
using System.Text.Json.Serialization;

namespace WelreLio.Graphics
{
    /// <summary>
    /// A 32-bit ARGB colour.
    /// </summary>
    public readonly struct Color
    {
        public int Argb { get; }

        [JsonConstructor]
        public Color(int argb)
        {
            Argb = argb;
        }

        /// <summary>
        /// Shifting and then masking with 0xFF keeps the sign bits of a negative Argb out of the
        /// byte: 0xFF336699 shifted by 24 is -1, which masks to 255.
        /// </summary>
        [JsonIgnore]
        public byte A => (byte)((Argb >> 24) & 0xFF);

        [JsonIgnore]
        public byte R => (byte)((Argb >> 16) & 0xFF);

        [JsonIgnore]
        public byte G => (byte)((Argb >> 8) & 0xFF);

        [JsonIgnore]
        public byte B => (byte)(Argb & 0xFF);

        /// <summary>
        /// The cast is unchecked because 0xFF000000 exceeds int.MaxValue. As an int it is negative,
        /// as is any colour with alpha of 128 or more.
        /// </summary>
        public static Color Black => new Color(unchecked((int)0xFF000000));

        public int ToArgb()
        {
            return Argb;
        }

        /// <summary>
        /// An opaque colour.
        /// </summary>
        public static Color FromArgb(int red, int green, int blue)
        {
            return FromArgb(255, red, green, blue);
        }

        public static Color FromArgb(int argb)
        {
            return new Color(argb);
        }

        public static Color FromArgb(int alpha, Color baseColor)
        {
            // Keeps the low 24 bits of baseColor and puts alpha above them, so alpha 128 over
            // 0xFF336699 gives 0x80336699.
            return new Color((alpha << 24) | (baseColor.Argb & 0x00FFFFFF));
        }

        public static Color FromArgb(int alpha, int red, int green, int blue)
        {
            // Channels are ORed without masking, so each must lie in 0 to 255. For example, 255,
            // 0, 128, 255 gives 0xFF0080FF.
            return new Color((alpha << 24) | (red << 16) | (green << 8) | blue);
        }
    }
}
