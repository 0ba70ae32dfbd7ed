/*
 * Hosts an HttpListener on one URI prefix and routes each incoming request by HTTP method. The
 * constructor starts the listener and a thread that accepts one request at a time.
 * ListenerCallback handles each request: GET needs a connected device, POST from non-loopback
 * callers needs a token, OPTIONS gets a CORS preflight reply, and any other method gets 405.
 * SendResponse writes each text reply built here and closes the stream. Stop clears IsRunning,
 * which the loop checks before each wait, and aborts the listener. A start failure is logged,
 * switches BLProperties.http_enabled off and is raised through OnError.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using Zentadex.BusylightManager;
using System.Linq;
using System.Net.Mime;
using Microsoft.Win32;

namespace Zentadex.HttpServer
{
    class HttpServer
    {
        /// <summary>
        /// Static, so all server instances share the same set of handlers.
        /// </summary>
        private static event System.Action<Exception> onError;
        public static event System.Action<Exception> OnError
        {
            // A handler is added only if it is not already in the invocation list, so subscribing
            // the same delegate twice still calls it once per error.
            add
            {
                if (onError == null || !onError.GetInvocationList().Contains(value))
                {
                    onError += value;
                }
            }
            remove
            {
                onError -= value;
            }
        }
        HttpListener listener = null;
        internal bool IsRunning { get; private set; }=false;

        /// <summary>
        /// uri must be a valid HttpListener prefix, and such a prefix ends with a slash. If Add or
        /// Start throws, IsRunning stays false and no thread is started.
        /// </summary>
        internal HttpServer(string uri)
        {
            try
            {
                listener = new HttpListener();
                listener.Prefixes.Add(uri);
                listener.Start();
                IsRunning = true;
                // A thread created this way is a foreground thread. It runs the loop until
                // IsRunning turns false.
                var t = new Thread(listen); t.Start();
            }
            catch (Exception e)
            {
                Logger.WriteLine("Exception in HTTP Server: " + e?.ToString());
                BLProperties.http_enabled = false;
                onError?.Invoke(e);
            }
        }

        /// <summary>
        /// BeginGetContext registers ListenerCallback, and WaitOne blocks until that accept
        /// completes. As a result, at most one accept is pending at any time.
        /// </summary>
        private void listen()
        {
            while (IsRunning)
            {
                IAsyncResult result = listener.BeginGetContext(ListenerCallback, listener);
                result.AsyncWaitHandle.WaitOne();
            }
            // Reached only once IsRunning has turned false.
            listener.Close();
        }

        /// <summary>
        /// An exception from accepting or handling the request, including one from the handlers, is
        /// logged and the response is aborted. context is still null if EndGetContext itself threw,
        /// hence the null-conditional call.
        /// </summary>
        private void ListenerCallback(IAsyncResult result)
        {
            HttpListenerContext? context = null;
            try
            {
                context = listener.EndGetContext(result);
                string error = "OK";

                HttpListenerRequest request = context.Request;
                if (request.HttpMethod == "GET")
                {
                    bool overrideConnected = false;
                    string cmd = request.QueryString["action"];
                    if (cmd == "busylightdevices")  // Device enumeration needed before data gateway is connected (if not a valid data source)
                    {
                        overrideConnected = true;
                    }

                    // The non-short-circuit | evaluates both operands, but the result is the same
                    // as with ||.
                    if (BusylightManager.BusylightManager.BusylightConnected | overrideConnected)
                    {
                        // Process returns only body text. The status code stays at the default
                        // 200, even when the text is an Access denied message.
                        error = GetRequestHandler.Process(request.QueryString, request.RemoteEndPoint.Address, request.Headers);

                        SendResponse(context,error);
                    }
                    else
                    {
                        error = "NO_DEVICE";
                        context.Response.StatusCode = 404;
                        Logger.WriteLine("No Busylight Device connected!! Sending 404 NO_DEVICE");
                        SendResponse(context, error);
                    }
                }
                else if (request.HttpMethod == "POST")
                {
                    bool validtoken = true;
                    // Loopback POSTs skip the token check. For other callers, both a missing
                    // header and a mismatching header lead to 401 with Access denied. Both checks
                    // run, and a null header fails the second one too.
                    if (!IPAddress.IsLoopback(request.RemoteEndPoint.Address))
                    {
                        var tokenHeader = request.Headers.Get("http_token");
                        if ((tokenHeader == null))
                        {
                            Logger.WriteLine("http_token invalid.");
                            error = "Access denied.";
                            validtoken = false;
                        }
                        if (tokenHeader != BLProperties.http_token)
                        {
                            Logger.WriteLine("http_token invalid.");
                            error = "Access denied.";
                            validtoken = false;
                        }
                    }
                    if (validtoken)
                    {
                        // The context is handed over as is, and no reply is written here for this
                        // branch.
                        PostRequestHandler.Process(context);
                    }
                    else
                    {
                        context.Response.StatusCode = 401;
                        SendResponse(context,error);
                    }

                }
                else if (request.HttpMethod == "OPTIONS")
                {
                    // Display the contents of the headers.
                    foreach (string item in request.Headers)
                    {
                        Logger.WriteLine(item + " " + request.Headers[item]);
                    }
                    string? origin = string.Empty;
                    // origin stays empty when the header is absent. Uri.TryCreate then fails, and
                    // the else branch is taken.
                    if (request.Headers.AllKeys.Contains("Origin")) origin = request.Headers["Origin"];

                    // Only pages served from this machine may send commands from a browser
                    if (Uri.TryCreate(origin, UriKind.Absolute, out Uri? originUri) && originUri.IsLoopback)
                    {
                        // An origin whose host is loopback gets 204 and CORS headers echoing that
                        // origin. The headers allow GET, POST and OPTIONS and the http_token
                        // header, and let the browser cache the preflight for 86400 seconds, one
                        // day.
                        context.Response.StatusCode = 204;
                        context.Response.AddHeader("Access-Control-Allow-Origin", origin);
                        context.Response.AddHeader("Access-Control-Allow-Methods", "POST, GET, OPTIONS");
                        context.Response.AddHeader("Access-Control-Allow-Private-Network", "true");
                        context.Response.AddHeader("Access-Control-Max-Age", "86400");
                        context.Response.AddHeader("Access-Control-Allow-Headers", "http_token");
                        SendResponse(context,"");
                    }
                    else
                    {
                        // A non-loopback origin gets 403. A preflight with no Origin header keeps
                        // the default 200. Either way the body is empty.
                        if (!string.IsNullOrEmpty(origin)) context.Response.StatusCode = 403;
                        SendResponse(context, "");
                    }
                }
                else
                {
                    Logger.WriteLine("Request.httpmethod:" + request.HttpMethod);
                    context.Response.StatusCode = 405;
                    SendResponse(context, "");
                }
            }
            catch (Exception exc)
            {
                Logger.WriteLine("Exception: "+exc);
                context?.Response.Abort();
            }
        }

        /// <summary>
        /// Encodes the text as UTF-8 and sets ContentLength64 to the byte count rather than the
        /// character count, so non-ASCII text is sized correctly. Adds an
        /// Access-Control-Allow-Origin header with the value * and a text/plain content type.
        /// Closing the output stream completes the response, so nothing more can be written to this
        /// context afterwards.
        /// </summary>
        internal static void SendResponse(HttpListenerContext context, string responsestring)
        {
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(responsestring);
            context.Response.AddHeader("Access-Control-Allow-Origin", "*");
            context.Response.AddHeader("Content-Type", "text/plain");
            context.Response.ContentLength64 = buffer.Length;
            context.Response.OutputStream.Write(buffer, 0, buffer.Length);
            context.Response.OutputStream.Close();
        }


        public void Stop()
        {
            // Cleared before Abort so that the listen loop does not start another wait once the
            // current one ends.
            IsRunning = false;
            listener.Abort();
        }

    }
}
