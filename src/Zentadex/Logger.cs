/*
 * Writes lines with an hour:minute:second timestamp to Debug output, which appears only in builds
 * where DEBUG is defined.
 */
using System;
using System.Diagnostics;

namespace Zentadex
{
    class Logger
    {
        public static void WriteLine(string message)
        {
                Debug.WriteLine("Busylight HTTP (" + DateTime.Now.ToString("HH:mm:ss") + "): " + message);
        }
    }
}
