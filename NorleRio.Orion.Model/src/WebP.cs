/*
 * Reads a WebP file into a 32-bit ARGB Bitmap through libwebp. The whole file is loaded into a
 * byte array and pinned, WebPGetInfo reads the picture size from it, and WebPDecodeBGRAInto writes
 * the pixels straight into the locked rows of a new bitmap. The structs copy the field layout of
 * libwebp's decoder structures so they can be marshalled to native code, so field order and types
 * must stay as they are.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// YUV(A) output buffer of libwebp's decoder (decode.h), beside WebPRGBABuffer in DecodeWEBP.
    /// </summary>
    internal struct WebPYUVABuffer
    {
        public IntPtr y;
        public IntPtr u;
        public IntPtr v;
        public IntPtr a;
        public int y_stride;
        public int u_stride;
        public int v_stride;
        public int a_stride;
        public UIntPtr y_size;
        public UIntPtr u_size;
        public UIntPtr v_size;
        public UIntPtr a_size;
    }

    /// <summary>
    /// Output of libwebp's advanced decoding API (decode.h).
    /// </summary>
    internal struct WebPDecBuffer
    {
        public int colorspace;
        public int width;
        public int height;
        public int is_external_memory;
        public RGBA_YUVA_Buffer u;
        /// <summary>
        /// Marshalled inline as four 32-bit words so the managed struct has the same size as the
        /// native one; changing SizeConst shifts private_memory.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U4)]
        private readonly uint[] pad;
        public IntPtr private_memory;
    }

    /// <summary>
    /// Decoding options of libwebp's advanced decoding API (decode.h).
    /// </summary>
    internal struct WebPDecoderOptions
    {
        public int bypass_filtering;
        public int no_fancy_upsampling;
        public int use_cropping;
        public int crop_left;
        public int crop_top;
        public int crop_width;
        public int crop_height;
        public int use_scaling;
        public int scaled_width;
        public int scaled_height;
        public int use_threads;
        public int dithering_strength;
        public int flip;
        public int alpha_dithering_strength;
        /// <summary>
        /// Five inline 32-bit words that keep the struct the same size as the native options
        /// struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U4)]
        private readonly uint[] pad;
    }

    /// <summary>
    /// Reads WebP pictures through libwebp (the system's libwebp; NorleRio.Orion.Model.dll.config
    /// maps the name under Mono).
    /// </summary>
    public sealed class WebP : IDisposable
    {
        /// <summary>
        /// Library name resolved by the platform loader at the first call, so a missing libwebp
        /// surfaces as DllNotFoundException from Load.
        /// </summary>
        const string LibWebP = "libwebp";

        /// <summary>
        /// Parses only the header; returns 0 when the data is not a valid WebP stream, and width
        /// and height are then not used.
        /// </summary>
        [DllImport(LibWebP, CallingConvention = CallingConvention.Cdecl)]
        static extern int WebPGetInfo(IntPtr data, UIntPtr dataSize, out int width, out int height);

        /// <summary>
        /// Decodes into the caller's buffer row by row at outputStride bytes apart; returns
        /// IntPtr.Zero on failure, including a buffer smaller than stride × height.
        /// </summary>
        [DllImport(LibWebP, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr WebPDecodeBGRAInto(IntPtr data, UIntPtr dataSize, IntPtr outputBuffer, int outputBufferSize, int outputStride);

        /// <summary>
        /// The picture of a .webp file, 32 bits with alpha.
        /// </summary>
        public Bitmap Load(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            // Pinned so the garbage collector cannot move the array while native code reads
            // through ptr; the finally block must free it on every path.
            GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                IntPtr ptr = handle.AddrOfPinnedObject();
                int width, height;
                if (WebPGetInfo(ptr, (UIntPtr)data.Length, out width, out height) == 0)
                    throw new InvalidDataException("Not a WebP picture: " + fileName);
                // Format32bppArgb is stored in memory as B, G, R, A bytes, the order
                // WebPDecodeBGRAInto writes, so no channel swap is needed.
                Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                BitmapData bits = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                try
                {
                    // Buffer size is the whole locked area: for a 100 × 50 picture the stride is
                    // 400 bytes and the size 20000.
                    if (WebPDecodeBGRAInto(ptr, (UIntPtr)data.Length, bits.Scan0, bits.Stride * height, bits.Stride) == IntPtr.Zero)
                        throw new InvalidDataException("Unable to decode the WebP picture: " + fileName);
                }
                finally
                {
                    // Unlocked even when decoding throws, so the bitmap is never left locked.
                    bmp.UnlockBits(bits);
                }
                return bmp;
            }
            finally
            {
                handle.Free();
            }
        }

        /// <summary>
        /// Holds no native resources; each Load frees its own pinned handle.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
