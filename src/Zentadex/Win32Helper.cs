/*
 * Reports whether Windows is 64-bit, straight from Environment.Is64BitOperatingSystem.
 */
using System;

namespace Zentadex
{
    static class Win32Helper
    {
        internal static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }
    }
}
