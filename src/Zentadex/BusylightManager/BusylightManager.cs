/*
 * Routes Busylight commands, arriving as HTTP POST bodies or as plain message strings, to the
 * shared BLProperties.busylight controller. processPostRequest answers two query actions itself
 * and hands every other command to processCommand. That method resolves an optional device index
 * to an HID path, parses the embedded parameter JSON by action and calls the matching action
 * method. Each action method either records event type, event name, data source and raw parameter
 * as current state and calls the controller's general method, or, given a device path, calls its
 * single-device method without touching that state. SynchronizeLight replays the last stored POST
 * command, or else the last GET parameters.
 */
using System;
using System.Linq;
using Busylight;
using melsaTor.BusylightManager;
using Zentadex.HttpServer;
using melsaTor;
using System.Net;
using System.IO;
using Newtonsoft.Json;

namespace Zentadex.BusylightManager
{
    internal class BusylightManager
    {

        /// <summary>
        /// Serialized copy of the last command dispatched through processPostRequest. It is private
        /// and assigned only there, and SynchronizeLight reads it for replay. It is captured before
        /// processCommand swaps in a resolved path, so it still holds deviceindex, and a replay
        /// looks that index up again against the devices attached at that time.
        /// </summary>
        static string lastcommand;

        /// <summary>
        /// Reads the whole body using the request's declared encoding, closes the input stream,
        /// logs the raw text and parses it as a hub command. A parse failure throws to the caller.
        /// </summary>
        internal static BusylightHubCommand GetBusylightHubCommand(HttpListenerContext context)
        {
            string data = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding).ReadToEnd();
            context.Request.InputStream.Close();

            Logger.WriteLine("BusylightManager_processPostRequest: Message is [" + data + "]");

            return JsonConvert.DeserializeObject<BusylightHubCommand>(data);
        }

        internal static void processPostRequest(HttpListenerContext context)
        {
            try
            {

                // Any exception from reading, parsing or dispatching, for example malformed JSON,
                // lands in the catch below and yields status 400 with an empty body.
                BusylightHubCommand received = GetBusylightHubCommand(context);

                // The two query actions are answered even when no light is attached. Only the
                // remaining actions depend on BusylightConnected.
                if (received.action == "currentpresence")
                {
                    // mycommand and runningcommand get identical values: the state last recorded
                    // by an all-lights action. Commands sent to a single device path leave this
                    // state unchanged, so they never show up here.
                    BusylightHubPresenceResponse presenceresponse = new BusylightHubPresenceResponse();
                    presenceresponse.mycommand.sender = BLProperties.busylight.mydatasource;
                    presenceresponse.mycommand.eventtype = BLProperties.busylight.ActualEventType;
                    presenceresponse.mycommand.eventname = BLProperties.busylight.ActualEventName;
                    presenceresponse.mycommand.parameter = BLProperties.ActualParameter;

                    presenceresponse.runningcommand.sender = BLProperties.busylight.mydatasource;
                    presenceresponse.runningcommand.eventtype = BLProperties.busylight.ActualEventType;
                    presenceresponse.runningcommand.eventname = BLProperties.busylight.ActualEventName;
                    presenceresponse.runningcommand.parameter = BLProperties.ActualParameter;

                    string presenceresponsejson = JsonConvert.SerializeObject(presenceresponse);

                    HttpServer.HttpServer.SendResponse(context, presenceresponsejson);
                }
                else if (received.action == "busylightdevices")
                {
                    BusylightHubDeviceResponse devicesresponse = new BusylightHubDeviceResponse();

                    // The device list is queried fresh for each request.
                    devicesresponse.busylightDevices = BLProperties.busylight.GetAttachedBusylightDeviceList();

                    // Only the array is serialized, so the body is a bare JSON array rather than
                    // an object with a busylightDevices key.
                    string devicesresponsejson = JsonConvert.SerializeObject(devicesresponse.busylightDevices);

                    HttpServer.HttpServer.SendResponse(context, devicesresponsejson);

                } else if (BusylightConnected)
                {
                    // Stored before dispatch, so the command is kept for SynchronizeLight even if
                    // processCommand then returns ERROR, the device index message, or OK for an
                    // unknown action.
                    lastcommand = JsonConvert.SerializeObject(received);
                    // Whatever processCommand returns is sent with the default status code, since
                    // its own failures are reported only in the JSON text.
                    string result =  processCommand(received);

                    HttpServer.HttpServer.SendResponse(context, result);

                }
                else
                {
                    // The status is set before SendResponse is called, so it goes out together
                    // with the NO_DEVICE body.
                    context.Response.StatusCode = 404;
                    Logger.WriteLine("No Busylight Device connected!! Sending 404 NO_DEVICE");
                    HttpServer.HttpServer.SendResponse(context, "NO_DEVICE");
                }

            }
            catch (Exception ex)
            {
                Logger.WriteLine("BusylightManager_processExternalMessage: Exception" + ex);
                // As above, the status is set before the empty body is sent.
                context.Response.StatusCode = 400;
                HttpServer.HttpServer.SendResponse(context, "");
            }
        }

        /// <summary>
        /// Takes a command as a JSON string instead of an HTTP request, and SynchronizeLight also
        /// uses it to replay lastcommand. The status string from processCommand is discarded.
        /// Parsing happens outside processCommand's try block, so malformed JSON throws out of this
        /// method to its caller. This path does not update lastcommand.
        /// </summary>
        internal static void ExternalMessageReceived(string message)
        {

            Logger.WriteLine("BusylightManager_ExternalMessageReceived: Message is [" + message + "]");

            BusylightHubCommand received = JsonConvert.DeserializeObject<BusylightHubCommand>(message);

            processCommand(received);
        }

        /// <summary>
        /// Returns a small JSON status. It is OK on success and also for unknown actions, ERROR
        /// when anything inside throws, and a separate message when the device index is out of
        /// range. Each case parses the parameter string into the shape its action expects, so a
        /// parameter that is not valid JSON for that shape ends as ERROR.
        /// </summary>
        internal static string processCommand(BusylightHubCommand received)
        {

            string result = "{ \"response\": \"OK\"}";
            try
            {
                Logger.WriteLine("BusylightManager_processCommand: Action is [" + received.action + "]");
                Logger.WriteLine("BusylightManager_processCommand: Parameter is [" + received.parameter + "]");
                Logger.WriteLine("BusylightManager_processCommand: Path is [" + received.path + "]");
                Logger.WriteLine("BusylightManager_processCommand: DeviceIndex is [" + received.deviceindex.ToString() + "]");

                // The raw parameter becomes the recorded one before the index check and dispatch,
                // so it is stored even for a command rejected below.
                BLProperties.ActualParameter = received.parameter;

                // The attached devices are listed on every command, so the index refers to the
                // devices present right now.
                IBusylightDevice[] attachedDevices = BLProperties.busylight.GetAttachedBusylightDeviceList();

                //// seek protection against index out of bound; -1 means the client gave none
                if (received.deviceindex != -1)
                {
                    // Valid indexes run from 0 to count minus 1. With two devices attached, index
                    // 2 or -5 returns the message below without calling any action, while index 1
                    // selects the second device.
                    if ((received.deviceindex < 0) || !(received.deviceindex < attachedDevices.Count()))
                    {
                        return "{ \"response\": \"Device Index not found\"}";
                    }
                    else
                    {
                        // The resolved HID path replaces any path the client sent, so the action
                        // method takes its single-device branch.
                        received.path = attachedDevices[received.deviceindex].HIDDevicePath;
                    }
                }


                // Each case passes both the parsed values and the raw parameter string, so the
                // action method can record the string unchanged as the current parameter.
                switch (received.action)
                {
                    // For Light the parameter string is the color object itself, not wrapped under
                    // a color key.
                    case "Light":
                        {
                            BusylightColor blcolor = JsonConvert.DeserializeObject<BusylightColor>(received.parameter);
                            Light(received.sender, received.eventtype, received.eventname, blcolor, received.parameter, received.path);
                        }
                        break;
                    case "Alert":
                        {
                            BusylightHubAlertParameter parameters = JsonConvert.DeserializeObject<BusylightHubAlertParameter>(received.parameter);
                            Alert(received.sender, received.eventtype, received.eventname, parameters.color, parameters.clip, parameters.volume, received.parameter, received.path);
                        }
                        break;
                    case "Alert2":
                        {
                            BusylightHubAlert2Parameter parameters = JsonConvert.DeserializeObject<BusylightHubAlert2Parameter>(received.parameter);
                            Alert2(received.sender, received.eventtype, received.eventname, parameters.color, parameters.clip, parameters.volume, parameters.repeatsteps, received.parameter, received.path);
                        }
                        break;
                    case "Jingle":
                        {
                            BusylightHubJingleParameter parameters = JsonConvert.DeserializeObject<BusylightHubJingleParameter>(received.parameter);
                            Jingle(received.sender, received.eventtype, received.eventname, parameters.color, parameters.clip, parameters.volume, received.parameter, received.path);
                        }
                        break;
                    case "Pulse":
                        {
                            BusylightHubPulseParameter parameters = JsonConvert.DeserializeObject<BusylightHubPulseParameter>(received.parameter);
                            Pulse(received.sender, received.eventtype, received.eventname, parameters.color, received.parameter, received.path);
                        }
                        break;
                    case "AlertAndReturn":
                        {
                            BusylightHubAlertParameter parameters = JsonConvert.DeserializeObject<BusylightHubAlertParameter>(received.parameter);
                            AlertAndReturn(received.sender, received.eventtype, received.eventname, parameters.color, parameters.clip, parameters.volume, received.parameter, received.path);
                        }
                        break;
                    case "ColorWithFlash":
                        {
                            BusylightHubColorWithFlashParameter parameters = JsonConvert.DeserializeObject<BusylightHubColorWithFlashParameter>(received.parameter);
                            ColorWithFlash(received.sender, received.eventtype, received.eventname, parameters.color, parameters.flash, received.parameter, received.path);
                        }
                        break;
                    // The repeatsteps value from the JSON is passed as the seconds argument, and
                    // AlertSpecificTime scales it to device steps.
                    case "AlertSpecificTime":
                        {
                            BusylightHubAlertSpecificTimeParameter parameters = JsonConvert.DeserializeObject<BusylightHubAlertSpecificTimeParameter>(received.parameter);
                            AlertSpecificTime(received.sender, received.eventtype, received.eventname, parameters.color, parameters.clip, parameters.volume, parameters.repeatsteps, received.parameter, received.path);
                        }
                        break;
                    case "Blink":
                        {
                            BusylightHubBlinkParameter parameters = JsonConvert.DeserializeObject<BusylightHubBlinkParameter>(received.parameter);
                            Blink(received.sender, received.eventtype, received.eventname, parameters.color, parameters.ontime, parameters.offtime, received.parameter, received.path);
                        }
                        break;
                    // Off and Logout do not read the parameter. In their all-lights branch they
                    // reset the recorded parameter to an empty string.
                    case "Off":
                        {
                            Off(received.sender, received.eventtype, received.eventname, received.path);
                        }
                        break;
                    case "Logout":
                        {
                            Logout(received.sender, received.path);
                        }
                        break;
                    default:
                        // An unknown action is only logged, and the caller still receives OK.
                        Logger.WriteLine("Pipeserver_MessageReceived: Action is unknown: [" + received.action + "]");
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine("Pipeserver_MessageReceived: Exception" + ex);
                result = "{ \"response\": \"ERROR\"}";
            }

            return result;
        }

        /// <summary>
        /// Restores the light from the last known command. A stored POST command takes precedence,
        /// and since lastcommand is never cleared, the GET fallback is not reached once one exists.
        /// Nothing happens when neither exists.
        /// </summary>
        internal static void SynchronizeLight()
        {
            if (null != lastcommand)
            {
                // Replaying through ExternalMessageReceived leaves lastcommand as it is and
                // resolves any stored device index again.
                ExternalMessageReceived(lastcommand);
            } else
            {
                if (null != Zentadex.HttpServer.GetRequestHandler.lastparameters)
                {
                    Zentadex.HttpServer.GetRequestHandler.processaction(Zentadex.HttpServer.GetRequestHandler.lastparameters);
                }
            }
        }

        /// <summary>
        /// Convenience overloads like this build the parameter JSON from typed arguments in the
        /// shape processCommand parses for the same action, then call the full overload, which
        /// records it as the current parameter.
        /// </summary>
        public static void Jingle(string datasource, string eventtype, string eventname, BusylightColor blcolor, BusylightJingleClip jingle, BusylightVolume volume, string path)
        {

            BusylightHubJingleParameter parameters = new BusylightHubJingleParameter();
            parameters.color = blcolor;
            parameters.clip = jingle;
            parameters.volume = volume;

            string parametersjson = JsonConvert.SerializeObject(parameters);
            Jingle(datasource, eventtype, eventname, parameters.color, parameters.clip, parameters.volume, parametersjson, path);

        }

        /// <summary>
        /// All full action overloads follow this pattern. With no path, they record event type,
        /// event name, data source and raw parameter, which currentpresence reports, then call the
        /// controller's general method with the event name. With a path, they call only the
        /// single-device variant and leave the recorded state untouched.
        /// </summary>
        public static void Jingle(string datasource, string eventtype, string eventname, BusylightColor blcolor, BusylightJingleClip jingle, BusylightVolume volume, string parameter, string path)
        {
            Logger.WriteLine("BusylightManager.Jingle: datasource: [" + datasource + "]"
                + " eventtype: [" + eventtype + "] eventname: [" + eventname + "]"
                + " color: [" + blcolor + "]"
                + " jingle: [" + jingle.ToString() + "]"
                + " volume: [" + volume.ToString() + "]"
                + " path: [" + path + "]"
                );

            // Both null and empty select the all-lights branch.
            if (string.IsNullOrEmpty(path))
            {
                BLProperties.busylight.ActualEventType = eventtype;
                BLProperties.busylight.ActualEventName = eventname;
                BLProperties.busylight.mydatasource = datasource;
                BLProperties.ActualParameter = parameter;

                BLProperties.busylight.Jingle(blcolor, jingle, volume, eventname);
            }
            else
            {
                BLProperties.busylight.JingleSingleBL(blcolor, jingle, volume, path);
            }
        }

        /// <summary>
        /// Same pattern as Jingle, using the controller's JingleAndColor pair.
        /// </summary>
        public static void JingleAndColor(string datasource, string eventtype, string eventname, BusylightColor blcolor, BusylightJingleClip jingle, BusylightVolume volume, string parameter, string path)
        {
            Logger.WriteLine("BusylightManager.JingleAndColor: datasource: [" + datasource + "]"
                + " eventtype: [" + eventtype + "] eventname: [" + eventname + "]"
                + " color: [" + blcolor + "]"
                + " jingle: [" + jingle.ToString() + "]"
                + " volume: [" + volume.ToString() + "]"
                + " path: [" + path + "]"
                );

            if (string.IsNullOrEmpty(path))
            {
                BLProperties.busylight.ActualEventType = eventtype;
                BLProperties.busylight.ActualEventName = eventname;
                BLProperties.busylight.mydatasource = datasource;
                BLProperties.ActualParameter = parameter;

                BLProperties.busylight.JingleAndColor(blcolor, jingle, volume, eventname);
            }
            else
            {
                BLProperties.busylight.JingleAndColorSingleBL(blcolor, jingle, volume, path);
            }
        }

        /// <summary>
        /// Packs sound and volume into the same parameter shape the Alert and AlertAndReturn cases
        /// parse.
        /// </summary>
        public static void Alert(string datasource, string eventtype, string eventname, BusylightColor blcolor, BusylightSoundClip sound, BusylightVolume volume, string path)
        {

            BusylightHubAlertParameter parameters = new BusylightHubAlertParameter();
            parameters.color = blcolor;
            parameters.clip = sound;
            parameters.volume = volume;

            string parametersjson = JsonConvert.SerializeObject(parameters);
            Alert(datasource, eventtype, eventname, parameters.color, parameters.clip, parameters.volume, parametersjson, path);

        }

        public static void Alert(string datasource, string eventtype, string eventname, BusylightColor blcolor, BusylightSoundClip sound, BusylightVolume volume, string parameter, string path)
        {
            Logger.WriteLine("BusylightManager.Alert: datasource: [" + datasource + "]"
                + " eventtype: [" + eventtype + "] eventname: [" + eventname + "]"
                + " color: [" + blcolor + "]"
                + " sound: [" + sound.ToString() + "]"
                + " volume: [" + volume.ToString() + "]"
                + " path: [" + path + "]"
                );

            if (string.IsNullOrEmpty(path))
            {
                BLProperties.busylight.ActualEventType = eventtype;
                BLProperties.busylight.ActualEventName = eventname;
                BLProperties.busylight.mydatasource = datasource;
                BLProperties.ActualParameter = parameter;

                BLProperties.busylight.Alert(blcolor, sound, volume, eventname);
            }
            else
            {
                BLProperties.busylight.AlertSingleBL(blcolor, sound, volume, path);
            }
        }

        /// <summary>
        /// The recorded JSON stores seconds capped at 255 in repeatsteps, while the full overload
        /// receives the uncapped seconds. For any value up to 255, a later replay through
        /// processCommand therefore produces the same steps.
        /// </summary>
        public static void AlertSpecificTime(string datasource, string eventtype, string eventname, BusylightColor blcolor, BusylightSoundClip sound, BusylightVolume volume, int seconds, string path)
        {

            BusylightHubAlertSpecificTimeParameter parameters = new BusylightHubAlertSpecificTimeParameter();
            parameters.color = blcolor;
            parameters.clip = sound;
            parameters.volume = volume;
            parameters.repeatsteps = (byte)Math.Min(seconds, byte.MaxValue);

            string parametersjson = JsonConvert.SerializeObject(parameters);
            AlertSpecificTime(datasource, eventtype, eventname, parameters.color, parameters.clip, parameters.volume, seconds, parametersjson, path);
        }

        public static void AlertSpecificTime(string datasource, string eventtype, string eventname, BusylightColor blcolor, BusylightSoundClip sound, BusylightVolume volume, int seconds, string parameter, string path)
        {
            Logger.WriteLine("BusylightManager.Alert: datasource: [" + datasource + "]"
    + " eventtype: [" + eventtype + "] eventname: [" + eventname + "]"
    + " color: [" + blcolor + "]"
    + " sound: [" + sound.ToString() + "]"
    + " volume: [" + volume.ToString() + "]"
    + " path: [" + path + "]"
    );

            // calculate seconds
            int steps = Math.Min(seconds * 10 / 8, byte.MaxValue);

            // The steps value above is seconds times 10 divided by 8 with integer division, capped
            // at 255. For example, 1 second gives 1 step, 8 give 10, 20 give 25, and 300 give 375,
            // which is capped to 255.
            if (string.IsNullOrEmpty(path))
            {
                BLProperties.busylight.ActualEventType = eventtype;
                BLProperties.busylight.ActualEventName = eventname;
                BLProperties.busylight.mydatasource = datasource;
                BLProperties.ActualParameter = parameter;

                BLProperties.busylight.AlertSpecificTime(blcolor, sound, volume, (byte)steps, eventname);
            }
            else
            {
                BLProperties.busylight.AlertSpecificTimeSingleBL(blcolor, sound, volume, (byte)steps, path);
            }
        }

        public static void AlertAndReturn(string datasource, string eventtype, string eventname, BusylightColor blcolor, BusylightSoundClip sound, BusylightVolume volume, string path)
        {

            BusylightHubAlertParameter parameters = new BusylightHubAlertParameter();
            parameters.color = blcolor;
            parameters.clip = sound;
            parameters.volume = volume;

            string parametersjson = JsonConvert.SerializeObject(parameters);
            AlertAndReturn(datasource, eventtype, eventname, parameters.color, parameters.clip, parameters.volume, parametersjson, path);
        }

        /// <summary>
        /// The all-lights branch calls the controller's AlertAndReturn. The single-device branch
        /// makes the same AlertSingleBL call that Alert makes.
        /// </summary>
        public static void AlertAndReturn(string datasource, string eventtype, string eventname, BusylightColor blcolor, BusylightSoundClip sound, BusylightVolume volume, string parameter, string path)
        {
            Logger.WriteLine("BusylightManager.AlertAndReturn: datasource: [" + datasource + "]"
    + " eventtype: [" + eventtype + "] eventname: [" + eventname + "]"
    + " color: [" + blcolor + "]"
    + " sound: [" + sound.ToString() + "]"
    + " volume: [" + volume.ToString() + "]"
    + " path: [" + path + "]"
    );

            if (string.IsNullOrEmpty(path))
            {
                BLProperties.busylight.ActualEventType = eventtype;
                BLProperties.busylight.ActualEventName = eventname;
                BLProperties.busylight.mydatasource = datasource;
                BLProperties.ActualParameter = parameter;

                BLProperties.busylight.AlertAndReturn(blcolor, sound, volume, eventname);
            }
            else
            {
                BLProperties.busylight.AlertSingleBL(blcolor, sound, volume, path);
            }
        }

        /// <summary>
        /// Only one overload exists. repeatsteps reaches the controller unscaled, unlike
        /// AlertSpecificTime, which converts seconds.
        /// </summary>
        public static void Alert2(string datasource, string eventtype, string eventname, BusylightColor blcolor, BusylightSoundClip sound, BusylightVolume volume, byte repeatsteps, string parameter, string path)
        {
            Logger.WriteLine("BusylightManager.Alert2: datasource: [" + datasource + "]"
                + " eventtype: [" + eventtype + "] eventname: [" + eventname + "]"
                + " color: [" + blcolor + "]"
                + " sound: [" + sound.ToString() + "]"
                + " volume: [" + volume.ToString() + "]"
                + " repeatsteps: [" + repeatsteps.ToString() + "]"
                + " path: [" + path + "]"
                );

            if (string.IsNullOrEmpty(path))
            {
                BLProperties.busylight.ActualEventType = eventtype;
                BLProperties.busylight.ActualEventName = eventname;
                BLProperties.busylight.mydatasource = datasource;
                BLProperties.ActualParameter = parameter;

                BLProperties.busylight.Alert2(blcolor, sound, volume, repeatsteps, eventname);
            }
            else
            {
                BLProperties.busylight.Alert2SingleBL(blcolor, sound, volume, repeatsteps, path);
            }
        }

        /// <summary>
        /// Records the bare color JSON, the same shape the Light case in processCommand parses.
        /// </summary>
        public static void Light(string datasource, string eventtype, string eventname, BusylightColor blcolor, string path)
        {

            string parametersjson = JsonConvert.SerializeObject(blcolor);
            Light(datasource, eventtype, eventname, blcolor, parametersjson, path);
        }

        public static void Light(string datasource, string eventtype, string eventname, BusylightColor blcolor, string parameter, string path)
        {
            Logger.WriteLine("BusylightManager.Light: datasource: [" + datasource + "]"
                + " eventtype: [" + eventtype + "] eventname: [" + eventname + "]"
                + " color: [" + blcolor + "]"
                + " sound: [0]"
                + " volume: [0]"
                + " path: [" + path + "]"
                );

            if (string.IsNullOrEmpty(path))
            {
                BLProperties.busylight.ActualEventType = eventtype;
                BLProperties.busylight.ActualEventName = eventname;
                BLProperties.busylight.mydatasource = datasource;
                BLProperties.ActualParameter = parameter;

                BLProperties.busylight.Light(blcolor, eventname);
            }
            else
            {
                BLProperties.busylight.LightSingleBL(blcolor, path);
            }
        }

        /// <summary>
        /// Records the bare color JSON as the current parameter.
        /// </summary>
        public static void Pulse(string datasource, string eventtype, string eventname, BusylightColor blcolor, string path)
        {
            string parametersjson = JsonConvert.SerializeObject(blcolor);
            Pulse(datasource, eventtype, eventname, blcolor, parametersjson, path);
        }

        public static void Pulse(string datasource, string eventtype, string eventname, BusylightColor blcolor, string parameter, string path)
        {
            Logger.WriteLine("BusylightManager.Pulse: datasource: [" + datasource + "]"
    + " eventtype: [" + eventtype + "] eventname: [" + eventname + "]"
    + " color: [" + blcolor + "]"
    + " path: [" + path + "]"
    );

            if (string.IsNullOrEmpty(path))
            {
                BLProperties.busylight.ActualEventType = eventtype;
                BLProperties.busylight.ActualEventName = eventname;
                BLProperties.busylight.mydatasource = datasource;
                BLProperties.ActualParameter = parameter;

                BLProperties.busylight.Pulse(blcolor, eventname);
            }
            else
            {
                BLProperties.busylight.PulseSingleBL(blcolor, path);
            }
        }

        /// <summary>
        /// Stores color and flash under the keys the ColorWithFlash case parses.
        /// </summary>
        public static void ColorWithFlash(string datasource, string eventtype, string eventname, BusylightColor blcolor, BusylightColor flashcolor, string path)
        {
            BusylightHubColorWithFlashParameter parameters = new BusylightHubColorWithFlashParameter();
            parameters.color = blcolor;
            parameters.flash = flashcolor;

            string parametersjson = JsonConvert.SerializeObject(parameters);
            ColorWithFlash(datasource, eventtype, eventname, blcolor, flashcolor, parametersjson, path);
        }

        public static void ColorWithFlash(string datasource, string eventtype, string eventname, BusylightColor blcolor, BusylightColor flashcolor, string parameter, string path)
        {
            Logger.WriteLine("BusylightManager.ColorWithFlash: datasource: [" + datasource + "]"
    + " eventtype: [" + eventtype + "] eventname: [" + eventname + "]"
    + " color: [" + blcolor + "]"
    + " flashcolor: [" + flashcolor + "]"
    + " path: [" + path + "]"
    );

            if (string.IsNullOrEmpty(path))
            {
                BLProperties.busylight.ActualEventType = eventtype;
                BLProperties.busylight.ActualEventName = eventname;
                BLProperties.busylight.mydatasource = datasource;
                BLProperties.ActualParameter = parameter;

                BLProperties.busylight.ColorWithFlash(blcolor, flashcolor, eventname);
            }
            else
            {
                BLProperties.busylight.ColorWithFlashSingleBL(blcolor, flashcolor, path);
            }
        }

        /// <summary>
        /// The recorded JSON holds ontime and offtime as bytes, the type the Blink case parses,
        /// while the full overload receives the int values.
        /// </summary>
        public static void Blink(string datasource, string eventtype, string eventname, BusylightColor blcolor, int ontime, int offtime, string path)
        {

            BusylightHubBlinkParameter parameters = new BusylightHubBlinkParameter();
            parameters.color = blcolor;
            parameters.ontime = (byte)ontime;
            parameters.offtime = (byte)offtime;

            string parametersjson = JsonConvert.SerializeObject(parameters);
            Blink(datasource, eventtype, eventname, blcolor, ontime, offtime, parametersjson, path);
        }

        public static void Blink(string datasource, string eventtype, string eventname, BusylightColor blcolor, int ontime, int offtime, string parameter, string path)
        {
            Logger.WriteLine("BusylightManager.Blink: datasource: [" + datasource + "]"
    + " eventtype: [" + eventtype + "] eventname: [" + eventname + "]"
    + " color: [" + blcolor + "]"
    + " ontime: [" + ontime.ToString() + "]"
    + " offtime: [" + offtime.ToString() + "]"
    + " path: [" + path + "]"
    );

            if (string.IsNullOrEmpty(path))
            {
                BLProperties.busylight.ActualEventType = eventtype;
                BLProperties.busylight.ActualEventName = eventname;
                BLProperties.busylight.mydatasource = datasource;
                BLProperties.ActualParameter = parameter;

                BLProperties.busylight.Blink(blcolor, ontime, offtime, eventname);
            }
            else
            {
                BLProperties.busylight.BlinkSingleBL(blcolor, ontime, offtime, path);
            }
        }

        /// <summary>
        /// In the all-lights branch, the recorded event type and name stay as they were, the
        /// parameter is cleared and the controller's Logout is called. With a path, only that
        /// device is set to BusylightColor.Off.
        /// </summary>
        public static void Logout(string datasource, string path)
        {
            Logger.WriteLine("BusylightManager.Off: datasource: [" + datasource + "]");

            if (string.IsNullOrEmpty(path))
            {
                BLProperties.busylight.mydatasource = datasource;
                BLProperties.ActualParameter = "";

                BLProperties.busylight.Logout();
            }
            else
            {
                BLProperties.busylight.LightSingleBL(BusylightColor.Off, path);
            }
        }

        /// <summary>
        /// Records the event type and name but clears the parameter, since no payload goes with
        /// turning off. With a path, that device is set to BusylightColor.Off and nothing is
        /// recorded.
        /// </summary>
        public static void Off(string datasource, string eventtype, string eventname, string path)
        {
            Logger.WriteLine("BusylightManager.Off: datasource: [" + datasource + "]"
    + " eventtype: [" + eventtype + "] eventname: [" + eventname + "]"
    + " path: [" + path + "]"
    );

            if (string.IsNullOrEmpty(path))
            {
                BLProperties.busylight.ActualEventType = eventtype;
                BLProperties.busylight.ActualEventName = eventname;
                BLProperties.busylight.mydatasource = datasource;
                BLProperties.ActualParameter = "";

                BLProperties.busylight.Off();
            }
            else
            {
                BLProperties.busylight.LightSingleBL(BusylightColor.Off, path);
            }
        }

        /// <summary>
        /// Mirrors the controller's IsLightSupported. processPostRequest checks it before
        /// dispatching any action other than the two queries.
        /// </summary>
        public static bool BusylightConnected
        {
            get { return BLProperties.busylight.IsLightSupported; }
        }

    }
}
