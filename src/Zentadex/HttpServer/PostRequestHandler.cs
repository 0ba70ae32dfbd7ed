/*
 * Passes every POST context that HttpServer has let through, unchanged, to
 * BusylightManager.processPostRequest.
 */
using System.Net;

namespace Zentadex.HttpServer
{
    internal class PostRequestHandler
    {
        internal static void Process(HttpListenerContext context)
        {
            BusylightManager.BusylightManager.processPostRequest(context);
        }
    }
}
