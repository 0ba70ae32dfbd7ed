/*
 * Helpers shared by the tests: a free port, a device file for the SDK, capture of what it prints,
 * and an HTTP request returning status, body and headers even for error codes. Tests run one at a
 * time because they share static state such as BLProperties, the console and the environment
 * variable.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zentadex.Tests
{
    static class TestSupport
    {
        internal static int FreePort()
        {
            // Port 0 lets the system pick a free port, which is read back and released for the
            // server to take.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Lists the stand-in's lights in the file that BUSYLIGHT_STUB_DEVICES names.</summary>
        internal static string Devices(params string[] paths)
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, paths);
            Environment.SetEnvironmentVariable("BUSYLIGHT_STUB_DEVICES", file);
            return file;
        }

        /// <summary>Collects what the stand-in prints in place of the lights.</summary>
        internal static StringWriter CaptureOutput()
        {
            var output = new StringWriter();
            // Synchronized because the SDK prints from its timer thread as well as the caller's.
            Console.SetOut(TextWriter.Synchronized(output));
            return output;
        }

        internal static (int status, string body, WebHeaderCollection headers) Send(string method, string url, string body = null, string origin = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            // No proxy, so localhost requests go straight to the server.
            request.Proxy = null;
            if (origin != null) request.Headers["Origin"] = origin;
            if (body != null)
            {
                using (var writer = new StreamWriter(request.GetRequestStream())) writer.Write(body);
            }
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse()) return Read(response);
            }
            catch (WebException e) when (e.Response is HttpWebResponse response)
            {
                return Read(response);
            }
        }

        static (int, string, WebHeaderCollection) Read(HttpWebResponse response) =>
            ((int)response.StatusCode, new StreamReader(response.GetResponseStream()).ReadToEnd(), response.Headers);
    }
}
