/*
 * Substrate surfaces as flags, one bit each.
 */
namespace NorleRio.Orion.Model
{
    using NorleRio.Orion.Utility;

    using System;

    [Flags]
    public enum SubstrateSurfaceEnum
    {
        /// <summary>
        /// -1 has every bit set, so HasFlag on Unknown is true for any surface; test it with ==
        /// instead.
        /// </summary>
        Unknown = -1,
        None = 0x0,
        Front = 0x1,
        Back = 0x2,
        Top = 0x4,
        Bottom = 0x8,
        Left = 0x10,
        Right = 0x20,
        Surface7 = 0x40,
        Surface8 = 0x80,
        Surface9 = 0x100,
        Surface10 = 0x200,
        Surface11 = 0x400,
        Surface12 = 0x800
    }
}
