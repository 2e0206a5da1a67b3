/*
 * Declares COM interop views of native imaging objects (IImage and IBitmapImage), together with
 * the enums and the struct their methods marshal. Both interfaces derive from IUnknown, so calls
 * are dispatched by vtable slot in the order the methods are declared. Each method returns the
 * native uint status rather than raising a managed exception, so callers must check it.
 * IPocketControl is an internal hook that lets controls receive MouseEventArgsEx wheel input.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using Dorvodor.IQ.Common;

namespace Dorvodor.PocketIQ.Controls
{
    /// <summary>
    /// Reordering, inserting or removing methods here shifts every later vtable slot, and calls
    /// would then reach the wrong native function.
    /// </summary>
    [ComVisible(true)]
    [Guid("327ABDAA-072B-11D3-9D7B-0000F81EF32E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    internal interface IBitmapImage 
    {
	    uint GetSize(out Size size);
	    uint GetPixelFormatID(out PixelFormatID pixelFormat);
	    /// <summary>
	    /// The rect and BitmapData are passed by ref so the native side can read the rectangle and
	    /// fill the locked buffer description in the caller's struct.
	    /// </summary>
	    uint LockBits(ref RECT rect, 
				   uint flags, 
				   PixelFormatID pixelFormat, 
				   ref BitmapData lockedBitmapData);
	    uint UnlockBits(ref BitmapData lockedBitmapData);
	    uint GetPalette();
	    uint SetPalette();
    }

    [ComVisible(true)]
    [Guid("327ABDA9-072B-11D3-9D7B-0000F81EF32E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    internal interface IImage 
    {
	    uint GetPhysicalDimension(out Size size);
	    uint GetImageInfo(ref ImageInfo info);
	    uint SetImageFlags(uint flags);
	    /// <summary>
	    /// srcRect is a raw pointer instead of a ref RECT, so the caller marshals it and may pass
	    /// IntPtr.Zero, while dstRect is marshalled by value through ref.
	    /// </summary>
	    uint Draw(IntPtr hdc, ref RECT dstRect, IntPtr srcRect);
	    uint PushIntoSink();
	    /// <summary>
	    /// The thumbnail comes back through an out parameter as a new IImage wrapper that the
	    /// caller owns.
	    /// </summary>
	    uint GetThumbnail(uint thumbWidth, uint thumbHeight, out IImage thumbImage);
    }

    internal enum InterpolationHint {
	    Default = 0,
	    NearestNeighbor,
	    Bilinear,
	    Averaging,
	    Bicubic
    }

    internal enum BufferDisposalFlag {
	    None,
	    GlobalFree,
	    CoTaskMemFree,
	    UnmapView
    }

    /// <summary>
    /// Sequential layout keeps the fields in the declared order so GetImageInfo can fill this
    /// struct in place through its ref parameter.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ImageInfo
    {
	    public Guid  RawDataFormat;
	    public PixelFormatID PixelFormat;
	    public uint Width;
	    public uint Height;
	    public uint TileWidth;
	    public uint TileHeight;
	    public double Xdpi;
	    public double Ydpi;
	    public uint Flags;
    }

    /// <summary>
    /// [Flags] lets the single-bit members in the first group be tested with a bitwise AND against
    /// a format value returned by GetPixelFormatID.
    /// </summary>
    [FlagsAttribute]
    internal enum PixelFormatID {
        PixelFormatIndexed      = 0x00010000, // Indexes into a palette
        PixelFormatGDI          = 0x00020000, // Is a GDI-supported format
        PixelFormatAlpha        = 0x00040000, // Has an alpha component
        PixelFormatPAlpha       = 0x00080000, // Pre-multiplied alpha
        PixelFormatExtended     = 0x00100000, // Extended color 16 bits/channel
        PixelFormatCanonical    = 0x00200000,

        PixelFormatUndefined       = 0,
        PixelFormat1bppIndexed     = 0x00030101,
        PixelFormat4bppIndexed     = 0x00030402,
        PixelFormat8bppIndexed     = 0x00030803,
        PixelFormat16bppRGB555     = 0x00021005,
        PixelFormat16bppRGB565     = 0x00021006,
        PixelFormat16bppARGB1555   = 0x00061007,
        PixelFormat24bppRGB        = 0x00021808,
        PixelFormat32bppRGB        = 0x00022009,
        PixelFormat32bppARGB       = 0x0026200A,
        PixelFormat32bppPARGB      = 0x000E200B,
        PixelFormat48bppRGB        = 0x0010300C,
        PixelFormat64bppARGB       = 0x0034400D,
        PixelFormat64bppPARGB      = 0x001C400E,
        PixelFormatMax             = 15
    }

    /// <summary>
    /// Provides a internal interface for pocket controls to implement
    /// </summary>
    internal interface IPocketControl
    {
        /// <summary>
        /// Raises the MouseWheel event.
        /// </summary>
        /// <param name="e">A MouseEventArgsEx that contains the event data.</param>
        void OnMouseWheel(MouseEventArgsEx e);
    }
}
