/*
 * Drives the HTTP API end to end, checking the lines the SDK prints for each command a light gets.
 * xUnit builds a new instance for each test, so every test has two attached lights, light-a and
 * light-b, a fresh capture and its own server on a free port, stopped in Dispose. Requests go by
 * GET with a query or by POST with a JSON body, and the token check is called on
 * GetRequestHandler.Process directly.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using Xunit;

namespace Zentadex.Tests
{
    public class HttpApiTests : IDisposable
    {
        /// <summary>
        /// Bodies are compared as exact text, spacing included, so any change in how the server
        /// writes its answer breaks these.
        /// </summary>
        const string OK = "{ \"response\": \"OK\"}";
        const string NotFound = "{ \"response\": \"Device Index not found\"}";
        readonly string url = "http://localhost:" + TestSupport.FreePort() + "/";
        readonly System.IO.StringWriter output = TestSupport.CaptureOutput();
        readonly HttpServer.HttpServer server;
        BusyLight busyLight;

        public HttpApiTests()
        {
            Attach("light-a", "light-b");
            server = new HttpServer.HttpServer(url);
        }

        /// <summary>
        /// Points the SDK at a new device file and makes a new BusyLight on it, detaching the
        /// previous one first; BLProperties.busylight must follow, since the request handlers reach
        /// the lights through it.
        /// </summary>
        void Attach(params string[] lights)
        {
            TestSupport.Devices(lights);
            busyLight?.Detach();
            busyLight = new BusyLight(null);
            BLProperties.busylight = busyLight.busylight;
        }

        public void Dispose()
        {
            server.Stop();
            busyLight.Detach();
        }

        string Get(string query) => TestSupport.Send("GET", url + "?" + query).body;

        string Post(string json) => TestSupport.Send("POST", url, json).body;

        [Fact]
        public void GetLightsTheLightChosenByDeviceIndex()
        {
            // deviceindex counts from 0 in device-file order, so 1 picks light-b and light-a
            // prints nothing; red and blue, not given, come out as 0.
            Assert.Equal(OK, Get("action=light&green=40&deviceindex=1"));
            Assert.Equal("light-b: Light red 0, green 40, blue 0", output.ToString().Trim());
        }

        [Fact]
        public void GetAlertUsesTheDefaultSoundAndVolume()
        {
            // With no clip or volume in the query the alert uses clip 3 and volume 75, the default
            // volume at Normal brightness (see StartTests).
            Assert.Equal(OK, Get("action=alert&red=100"));
            Assert.Contains("light-a: Alert red 100, green 0, blue 0, clip 3, volume 75", output.ToString());
        }

        [Fact]
        public void CurrentPresenceAnswersAlikeByGetAndPost()
        {
            Get("action=light&red=100");
            string presence = Get("action=currentpresence");
            // The query and the JSON body must give identical answers.
            Assert.Equal(presence, Post("{\"action\":\"currentpresence\"}"));
            // Both runningcommand and mycommand hold the last light command, with action null,
            // sender HTTP and the colour as a JSON string inside parameter, hence the doubled
            // escaping.
            string parameter = "\"parameter\":\"{\\\"RedRgbValue\\\":100,\\\"GreenRgbValue\\\":0,\\\"BlueRgbValue\\\":0}\"";
            Assert.Contains("\"runningcommand\":{\"action\":null,\"sender\":\"HTTP\",\"eventtype\":\"Presence\",\"eventname\":\"Light\"," + parameter, presence);
            Assert.Contains("\"mycommand\":{\"action\":null,\"sender\":\"HTTP\",\"eventtype\":\"Presence\",\"eventname\":\"Light\"," + parameter, presence);
        }

        [Fact]
        public void BusylightDevicesListsTheAttachedLights()
        {
            Assert.Equal("[{\"HIDDevicePath\":\"light-a\"},{\"HIDDevicePath\":\"light-b\"}]", Get("action=busylightdevices"));
        }

        /// <summary>
        /// Each action is posted with no device index and must print on both lights; colour
        /// components left out come out as 0.
        /// </summary>
        [Theory]
        [InlineData("Light", "{\"RedRgbValue\":100}", "Light red 100, green 0, blue 0")]
        [InlineData("Alert", "{\"color\":{\"RedRgbValue\":100},\"clip\":3,\"volume\":50}", "Alert red 100, green 0, blue 0, clip 3, volume 50")]
        [InlineData("Alert2", "{\"color\":{\"RedRgbValue\":100},\"clip\":3,\"volume\":50,\"repeatsteps\":7}", "Alert2 red 100, green 0, blue 0, clip 3, volume 50, steps 7")]
        [InlineData("Jingle", "{\"color\":{\"GreenRgbValue\":100},\"clip\":2,\"volume\":50}", "Jingle red 0, green 100, blue 0, clip 2, volume 50")]
        [InlineData("Pulse", "{\"color\":{\"BlueRgbValue\":100}}", "Pulse red 0, green 0, blue 100")]
        [InlineData("AlertAndReturn", "{\"color\":{\"RedRgbValue\":100},\"clip\":3,\"volume\":50}", "AlertAndReturn red 100, green 0, blue 0, clip 3, volume 50")]
        [InlineData("ColorWithFlash", "{\"color\":{\"RedRgbValue\":100},\"flash\":{\"BlueRgbValue\":100}}", "ColorWithFlash red 100, green 0, blue 0, flash red 0, green 0, blue 100")]
        [InlineData("AlertSpecificTime", "{\"color\":{\"RedRgbValue\":100},\"clip\":3,\"volume\":50,\"repeatsteps\":8}", "AlertSpecificTime red 100, green 0, blue 0, clip 3, volume 50, steps 10")]
        [InlineData("Blink", "{\"color\":{\"RedRgbValue\":100},\"ontime\":3,\"offtime\":4}", "Blink red 100, green 0, blue 0, ontime 3, offtime 4")]
        [InlineData("Off", null, "Off")]
        [InlineData("Logout", null, "Logout")]
        public void PostCommandReachesTheLights(string action, string parameter, string shown)
        {
            // SerializeObject turns the parameter text into a quoted JSON string, so parameter
            // travels as a string holding JSON; a null row sends a JSON null.
            string command = "{\"action\":\"" + action + "\",\"sender\":\"test\",\"eventtype\":\"Presence\",\"eventname\":\"Busy\",\"parameter\":" + Newtonsoft.Json.JsonConvert.SerializeObject(parameter) + "}";
            Assert.Equal(OK, Post(command));
            // No device index means every light, one line each in device-file order.
            Assert.Equal("light-a: " + shown + Environment.NewLine + "light-b: " + shown, output.ToString().Trim());
        }

        [Fact]
        public void OptionsAnswersTheCorsHeadersToPagesOfThisMachineOnly()
        {
            // A preflight from a page on this machine gets 204 with the methods, the http_token
            // header and private-network access allowed.
            var (status, _, headers) = TestSupport.Send("OPTIONS", url, origin: "http://localhost:3000");
            Assert.Equal(204, status);
            Assert.Equal("POST, GET, OPTIONS", headers["Access-Control-Allow-Methods"]);
            Assert.Equal("http_token", headers["Access-Control-Allow-Headers"]);
            Assert.Equal("true", headers["Access-Control-Allow-Private-Network"]);

            (status, _, headers) = TestSupport.Send("OPTIONS", url, origin: "https://site.example");
            // An origin elsewhere gets 403 and no private-network header.
            Assert.Equal(403, status);
            Assert.Null(headers["Access-Control-Allow-Private-Network"]);
        }

        [Fact]
        public void UnknownActionIsAnswered()
        {
            Assert.Equal("{ \"response\": \"UNKNOWN COMMAND\"}", Get("action=dance"));
        }

        [Fact]
        public void BadDeviceIndexIsNotFound()
        {
            // A non-numeric index and index 2, one past the last of two lights, are both not
            // found, by GET and by POST, and no light prints anything.
            Assert.Equal(NotFound, Get("action=light&deviceindex=first"));
            Assert.Equal(NotFound, Get("action=light&deviceindex=2"));
            Assert.Equal(NotFound, Post("{\"action\":\"Off\",\"deviceindex\":2}"));
            Assert.Equal("", output.ToString());
        }

        [Fact]
        public void PostAlertAndReturnReachesTheChosenLight()
        {
            // Sent to one light, AlertAndReturn prints as Alert on light-b alone.
            Assert.Equal(OK, Post("{\"action\":\"AlertAndReturn\",\"deviceindex\":1,\"parameter\":\"{\\\"color\\\":{\\\"RedRgbValue\\\":100},\\\"clip\\\":3,\\\"volume\\\":50}\"}"));
            Assert.Equal("light-b: Alert red 100, green 0, blue 0, clip 3, volume 50", output.ToString().Trim());
        }

        [Fact]
        public void SynchronizeLightShowsTheLastLightCommandNotALaterQuery()
        {
            Post("{\"action\":\"Light\",\"parameter\":\"{\\\"RedRgbValue\\\":60}\"}");
            Post("{\"action\":\"currentpresence\"}");
            Post("{\"action\":\"busylightdevices\"}");
            BusylightManager.BusylightManager.SynchronizeLight();
            // Two lines per command: the Light post prints on both lights and SynchronizeLight
            // replays it on both, giving 4; the later currentpresence and busylightdevices posts
            // must not become the replayed command.
            Assert.Equal(4, output.ToString().Split(new[] { "Light red 60" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void PostWithoutDeviceIndexActsOnTheLightsOrTheGivenPath()
        {
            Assert.Equal(OK, Post("{\"action\":\"Off\"}"));
            Assert.Equal(OK, Post("{\"action\":\"Off\",\"path\":\"light-b\"}"));
            Assert.Equal(OK, Post("{\"action\":\"Off\",\"deviceindex\":0}"));
            // Off with no index turns both lights off, but with a path or an index it shows as a
            // Light with every component 0 on that one light.
            Assert.Equal(new[] { "light-a: Off", "light-b: Off", "light-b: Light red 0, green 0, blue 0", "light-a: Light red 0, green 0, blue 0" },
                output.ToString().Trim().Split(new[] { Environment.NewLine }, StringSplitOptions.None));
        }

        [Fact]
        public void WithNoLightAttachedCommandsAreRefusedButDevicesAnswered()
        {
            // With no light attached, commands get status 404 with body NO_DEVICE and print
            // nothing, while busylightdevices still answers an empty list.
            Attach();
            var get = TestSupport.Send("GET", url + "?action=light&red=100");
            var post = TestSupport.Send("POST", url, "{\"action\":\"Light\",\"parameter\":\"{}\"}");
            Assert.Equal((404, "NO_DEVICE"), (get.status, get.body));
            Assert.Equal((404, "NO_DEVICE"), (post.status, post.body));
            Assert.Equal("[]", Get("action=busylightdevices"));
            Assert.Equal("[]", Post("{\"action\":\"busylightdevices\"}"));
            Assert.Equal("", output.ToString());
        }

        [Fact]
        public void AnotherMachineNeedsTheAccessToken()
        {
            BLProperties.http_token = "secret";
            try
            {
                // Process gets a non-loopback address, so the token is demanded as for another
                // machine.
                var remote = IPAddress.Parse("192.0.2.10");
                NameValueCollection Query(string token) => new NameValueCollection { { "action", "busylightdevices" }, { "accesstoken", token } };
                NameValueCollection Header(string token) => new NameValueCollection { { "http_token", token } };
                var devices = new NameValueCollection { { "action", "busylightdevices" } };

                Assert.Equal("Access denied", HttpServer.GetRequestHandler.Process(devices, remote, new NameValueCollection()));
                // A wrong accesstoken in the query is refused even when the http_token header is
                // right.
                Assert.Equal("Access denied", HttpServer.GetRequestHandler.Process(Query("wrong"), remote, Header("secret")));
                // A wrong header token alone is refused with a full stop after the text, unlike a
                // missing or wrong query token.
                Assert.Equal("Access denied.", HttpServer.GetRequestHandler.Process(devices, remote, Header("wrong")));
                Assert.StartsWith("[{", HttpServer.GetRequestHandler.Process(Query("secret"), remote, new NameValueCollection()));
                Assert.StartsWith("[{", HttpServer.GetRequestHandler.Process(devices, remote, Header("secret")));
                Assert.StartsWith("[{", HttpServer.GetRequestHandler.Process(devices, IPAddress.Loopback, new NameValueCollection()));
            }
            finally
            {
                // http_token is a shared static, so it is put back before the next test.
                BLProperties.http_token = "";
            }
        }
    }
}
