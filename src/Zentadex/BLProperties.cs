/*
 * State shared by the HTTP server, the request handlers and BusylightManager: the SDK object in
 * use, the parameter of the command now shown, and the HTTP settings.
 */
using Busylight;

namespace Zentadex
{
    static class BLProperties
    {
        internal static KuandoSDK busylight;
        internal static string ActualParameter;
        internal static string http_token = Registry.GetStringValue("http_token", "");
        internal static int http_port = Registry.GetDwordValue("http_port", 8989);
        internal static bool http_enabled = true;
    }
}
