// The Win32 structures the two TaskWindowContainers pass to gdi32 (CreateFontIndirect, ExtTextOut):
// in no part, written here in the namespace the older docking code names (Docking.Win32), with the LOGFONT
// values the older TaskWindowContainer names (gdi32's numbers).
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Docking.Win32
{
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;

        public RECT(Rectangle rectangle)
        {
            left = rectangle.Left;
            top = rectangle.Top;
            right = rectangle.Right;
            bottom = rectangle.Bottom;
        }

        public int Width => right - left;
        public int Height => bottom - top;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public class LOGFONT
    {
        public int lfHeight;
        public int lfWidth;
        public int lfEscapement;
        public int lfOrientation;
        public int lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public byte lfCharSet;
        public byte lfOutPrecision;
        public byte lfClipPrecision;
        public byte lfQuality;
        public byte lfPitchAndFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string lfFaceName;
    }

    public static class FontCharSet
    {
        public const byte DEFAULT_CHARSET = 1;
    }

    public static class FontPrecision
    {
        public const byte OUT_DEFAULT_PRECIS = 0;
        public const byte CLIP_DEFAULT_PRECIS = 0;
    }

    public enum FontQuality : byte
    {
        DEFAULT_QUALITY = 0
    }

    public enum FontPitchFamily : byte
    {
        DEFAULT_PITCH = 0
    }
}
