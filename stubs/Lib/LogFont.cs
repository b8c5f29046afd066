// Stand-in for the .NET Compact Framework assembly Microsoft.WindowsCE.Forms: LogFont and its
// enums, laid out as the LOGFONT structure so that Font.FromLogFont can read it.
using System.Runtime.InteropServices;

namespace Microsoft.WindowsCE.Forms
{
    public enum LogFontCharSet : byte { Default = 1 }
    public enum LogFontPrecision : byte { Default = 0 }
    public enum LogFontClipPrecision : byte { Default = 0 }
    public enum LogFontQuality : byte { Default = 0, ClearType = 5 }
    public enum LogFontPitchAndFamily : byte { Default = 0 }

    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public class LogFont
    {
        public int Height;
        public int Width;
        public int Escapement;
        public int Orientation;
        public int Weight;
        public byte Italic;
        public byte Underline;
        public byte StrikeOut;
        public LogFontCharSet CharSet;
        public LogFontPrecision OutPrecision;
        public LogFontClipPrecision ClipPrecision;
        public LogFontQuality Quality;
        public LogFontPitchAndFamily PitchAndFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string FaceName;
    }
}
