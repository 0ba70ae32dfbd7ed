/*
 * Turns the query string of an HTTP GET into a device command or a small JSON reply. Process
 * checks a shared token for callers that are not on the loopback address, then hands off to
 * processaction. The token can come from an accesstoken query value or an http_token header.
 * processaction picks the target device path and dispatches on the action value to
 * BusylightManager. ParseColor and TryGetValue read integer parameters with defaults, so absent or
 * unparsable values never throw. lastparameters keeps the query of each request that reaches the
 * end of processaction.
 */
using Busylight;
using Newtonsoft.Json;
using Zentadex.BusylightManager;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;

namespace Zentadex.HttpServer
{
    class GetRequestHandler
    {
        /// <summary>
        /// Assigned only on the last step of processaction. The currentpresence and
        /// busylightdevices actions, and both device-index errors, return earlier and leave the
        /// previous value in place.
        /// </summary>
        internal static NameValueCollection? lastparameters;

        /// <summary>
        /// Returns the response body text. Loopback callers skip the token check entirely. For
        /// other callers the query value wins over the header: if accesstoken is present, only its
        /// first value is compared and the header is ignored. The header is compared only when the
        /// query value is absent. Both comparisons are ordinal string equality against
        /// BLProperties.http_token.
        /// </summary>
        internal static string Process(NameValueCollection? parameters, IPAddress remoteaddress, NameValueCollection Headers)
        {
            if (!IPAddress.IsLoopback(remoteaddress))
            {
                // GetValues returns null when the key is absent, and that null is what drives the
                // three-way branch below.
                var tokenpar = parameters.GetValues("accesstoken");
                var tokenHeader = Headers.Get("http_token");
                if ((tokenpar == null) && (tokenHeader==null))
                {
                    Logger.WriteLine("http_token not found.");
                    return "Access denied";
                }
                else if (tokenpar != null)
                {
                    if (tokenpar[0] != BLProperties.http_token)
                    {
                        Logger.WriteLine("http_token invalid.");
                        return "Access denied";
                    }
                }
                else if (tokenHeader != BLProperties.http_token)
                {
                        Logger.WriteLine("http_token invalid.");
                        return "Access denied.";
                 }
            }
            // Reached for loopback callers and for callers whose token matched.
            return processaction(parameters);
        }

        /// <summary>
        /// Builds the reply for a request that has already passed the token check. The reply starts
        /// as the OK JSON, and the device-control actions keep it. The two query actions return
        /// their own JSON at once, and an unknown action replaces the reply. With no action
        /// parameter at all, no device is called and OK is still returned.
        /// </summary>
        internal static string processaction(NameValueCollection? parameters)
        {
            string ret = "{ \"response\": \"OK\"}";
            var action = parameters?.GetValues("action");
            // Stays empty when neither path nor deviceindex is given, and that empty value is what
            // the BusylightManager calls receive.
            string path = string.Empty;
            var paths = parameters?.GetValues("path");
            if (paths != null) path = paths[0]; 
            var deviceindex = parameters?.GetValues("deviceindex");
            // deviceindex overrides path. It is a position in the attached-device list read at
            // this moment. With three devices, only 0, 1 and 2 are accepted; 3, -1 or text such as
            // abc return the not-found JSON before any action runs.
            if (deviceindex != null) 
            {
                int iIndex;
                if (int.TryParse(deviceindex[0], out iIndex))
                {
                    var busylights = BLProperties.busylight.GetAttachedBusylightDeviceList();
                    if ((iIndex <0) ||((iIndex >= busylights.Count())))
                    {
                        return "{ \"response\": \"Device Index not found\"}";
                    }
                    else
                    {
                        // Device Selected by user 
                        path = busylights[iIndex].HIDDevicePath; 
                    }
                }
                else
                {
                    return "{ \"response\": \"Device Index not found\"}";
                }
            }

            if (action != null)
            {
                // Only the first action value is used, lower-cased, so action=Light and
                // action=light choose the same case.
                switch (action[0].ToLower())
                {
                    case "light":
                        {
                            // Any color component missing from the query reads as 0.
                            Busylight.BusylightColor color = ParseColor(parameters);
                            BusylightManager.BusylightManager.Light("HTTP", "Presence", "Light", color, path);
                            break;
                        }
                    case "alert":
                        {
                            Busylight.BusylightColor color = ParseColor(parameters);
                            // sound and volume default to 3 and 75. They are cast directly to the
                            // library enums, so whatever integer the query carries is passed
                            // through as is.
                            var sound = TryGetValue("sound", parameters,defaultvalue:3);
                            var volume = TryGetValue("volume", parameters,defaultvalue:75);
                            BusylightManager.BusylightManager.Alert("HTTP", "Alert", "Alert", color, (BusylightSoundClip)sound, (BusylightVolume)volume, path);
                            break;
                        }
                    case "blink":
                        {
                            Busylight.BusylightColor color = ParseColor(parameters);
                            // ontime and offtime default to 5 each and are handed to Blink
                            // unchanged.
                            var ontime = TryGetValue("ontime",parameters,defaultvalue:5);
                            var offtime = TryGetValue("offtime",parameters,defaultvalue:5);
                            BusylightManager.BusylightManager.Blink("HTTP", "Presence", "Blink", color, ontime, offtime, path);
                            break;
                        }
                    case "jingle":
                        {
                            Busylight.BusylightColor color = ParseColor(parameters);
                            // jingle reuses the sound parameter name, but defaults it to 1 and
                            // casts it to the jingle clip enum instead of the sound clip enum.
                            var sound = TryGetValue("sound", parameters, defaultvalue: 1);
                            var volume = TryGetValue("volume", parameters, defaultvalue: 75);
                            BusylightManager.BusylightManager.Jingle("HTTP", "Alert", "Alert", color, (BusylightJingleClip)sound, (BusylightVolume)volume, path);
                            break;
                        }
                    case "pulse":
                        {
                            Busylight.BusylightColor color = ParseColor(parameters);
                            BusylightManager.BusylightManager.Pulse("HTTP", "Presence", "Pulse", color, path);
                            break;
                        }
                    case "colorwithflash":
                        {
                            Busylight.BusylightColor colora = ParseColor(parameters);
                            // The second color reads flashred, flashblue and flashgreen, because
                            // ParseColor prefixes each key. For example, flashred=255 with no
                            // other flash keys gives a pure red flash color.
                            Busylight.BusylightColor colorb = ParseColor(parameters, "flash");
                            BusylightManager.BusylightManager.ColorWithFlash("HTTP", "Presence", "Flash", colora, colorb, path);
                            break;
                        }
                    case "off":
                        BusylightManager.BusylightManager.Off("HTTP", "Presence", "Off", path);
                        break;
                    case "currentpresence":
                        {
                            // mycommand and runningcommand are filled from the same current
                            // values, so both halves of the serialized reply carry identical data.
                            var response = new BusylightHubPresenceResponse();
                            response.mycommand.sender = BLProperties.busylight.mydatasource;
                            response.mycommand.eventtype= BLProperties.busylight.ActualEventType;
                            response.mycommand.eventname = BLProperties.busylight.ActualEventName;
                            response.mycommand.parameter = BLProperties.ActualParameter;

                            // send running command
                            response.runningcommand.sender = BLProperties.busylight.mydatasource;
                            response.runningcommand.eventtype = BLProperties.busylight.ActualEventType;
                            response.runningcommand.eventname = BLProperties.busylight.ActualEventName;
                            response.runningcommand.parameter = BLProperties.ActualParameter;
                            return JsonConvert.SerializeObject(response);
                        }
                    case "busylightdevices":
                        {
                            // Only the device list is serialized, not the wrapper object, so the
                            // reply is a bare JSON array of devices.
                            var response = new BusylightHubDeviceResponse();
                            response.busylightDevices = BLProperties.busylight.GetAttachedBusylightDeviceList();
                            return JsonConvert.SerializeObject(response.busylightDevices);

                        }
                    default:
                        ret = "{ \"response\": \"UNKNOWN COMMAND\"}";
                        break;
                } 
            }

            lastparameters = parameters;
            return ret;
        }

        /// <summary>
        /// Reads prefix+red, prefix+blue and prefix+green through TryGetValue, each defaulting to
        /// 0. Whatever integer is parsed is assigned unchanged.
        /// </summary>
        private static Busylight.BusylightColor ParseColor(NameValueCollection? parameters, string prefix="")
        {
            var ret = new Busylight.BusylightColor();
            ret.RedRgbValue = TryGetValue(prefix+"red", parameters);
            ret.BlueRgbValue = TryGetValue(prefix+"blue", parameters);
            ret.GreenRgbValue = TryGetValue(prefix+"green", parameters);
            return ret;
        }
        /// <summary>
        /// Returns the first value stored under key. It returns defaultvalue when either the key or
        /// the whole collection is absent.
        /// </summary>
        private static string TryGetStringValue(string key, NameValueCollection? parameters, string defaultvalue = "")
        {
            string value = defaultvalue;
            var pars = parameters?.GetValues(key);
            if (pars != null)
            {
                value = pars[0];
            }
            return value;
        }

        /// <summary>
        /// Returns the first value for key parsed as an int. A missing collection, a missing key or
        /// text that does not parse, such as red=abc, all yield defaultvalue. Only the first value
        /// counts, so red=10&amp;red=20 gives 10.
        /// </summary>
        private static int TryGetValue(string key, NameValueCollection? parameters, int defaultvalue = 0)
        {
            int value = defaultvalue;
            var pars = parameters?.GetValues(key);
            if (pars != null)
            {
                if (int.TryParse(pars[0], out int parsed)) value = parsed;
            }
            return value;
        }

    }
}
