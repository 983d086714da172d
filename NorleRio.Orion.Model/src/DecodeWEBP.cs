/*
 * Managed mirrors of WebP decoder structs and enums for native interop: a union of RGBA and YUVA
 * output buffers, bitstream features, decoder config, the RGBA buffer, decoder states, image hints
 * and presets. Struct fields are marshaled in declared order, so reordering or resizing any of
 * them changes the layout native code sees.
 */
namespace NorleRio.Orion.Model
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Both fields start at offset 0 and overlap like a C union, so the struct is as large as the
    /// larger buffer and writing one view changes the other.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct RGBA_YUVA_Buffer
    {
        [FieldOffset(0)] public WebPRGBABuffer RGBA;
        [FieldOffset(0)] public WebPYUVABuffer YUVA;
    }

    internal enum DecState
    {
        STATE_WEBP_HEADER,
        STATE_VP8_HEADER,
        STATE_VP8_PARTS0,
        STATE_VP8_DATA,
        STATE_VP8L_HEADER,
        STATE_VP8L_DATA,
        STATE_DONE,
        STATE_ERROR,
    }

    internal struct WebPBitstreamFeatures
    {
        public int Width;
        public int Height;
        public int Has_alpha;
        public int Has_animation;
        public int Format;
        /// <summary>
        /// Marshals inline as five 32-bit unsigned values, keeping the struct's native size fixed.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U4)]
        private readonly uint[] pad;
    }

    internal struct WebPDecoderConfig
    {
        public WebPBitstreamFeatures input;
        public WebPDecBuffer output;
        public WebPDecoderOptions options;
    }

    internal enum WebPImageHint
    {
        WEBP_HINT_DEFAULT = 0,
        WEBP_HINT_PICTURE = 1,
        WEBP_HINT_PHOTO = 2,
        WEBP_HINT_GRAPH = 3,
        WEBP_HINT_LAST = 4,
    }

    internal enum WebPPreset
    {
        WEBP_PRESET_DEFAULT = 0,
        WEBP_PRESET_PICTURE = 1,
        WEBP_PRESET_PHOTO = 2,
        WEBP_PRESET_DRAWING = 3,
        WEBP_PRESET_ICON = 4,
        WEBP_PRESET_TEXT = 5,
    }

    internal struct WebPRGBABuffer
    {
        public IntPtr rgba;
        public int stride;
        public UIntPtr size;
    }
}
