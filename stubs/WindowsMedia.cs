// Stand-in for WPF's System.Windows.Media.Color (PresentationCore), which Mono does not have:
// only the members src/MainView*.cs call (FromRgb and the A, R, G, B channels).
namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        /// <summary>An opaque color (alpha 255).</summary>
        public static Color FromRgb(byte r, byte g, byte b) => new Color { A = 255, R = r, G = g, B = b };
    }
}
