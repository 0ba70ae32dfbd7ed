/*
 * Data shapes that Newtonsoft.Json maps to and from the hub's JSON messages. A BusylightHubCommand
 * is the outer request. Its parameter field holds a second JSON string, which the manager parses
 * into one of the parameter classes chosen by the action. The response classes are serialized back
 * to the client. Property names double as JSON keys, since no attributes rename them.
 */
using System.Collections.Generic;
using melsaTor.BusylightManager;

namespace Busylight
{
    /// <summary>
    /// Wrapper for the device list. The manager serializes only the inner array, so the client
    /// receives a bare JSON array.
    /// </summary>
    internal class BusylightHubDeviceResponse
    {
        public IBusylightDevice[] busylightDevices { get; set; }
    }

    internal class BusylightHubAlert2Parameter
    {
        public byte repeatsteps { get; set; }
        public BusylightColor color { get; set; }
        public BusylightSoundClip clip { get; set; }
        public BusylightVolume volume { get; set; }
    }

    internal class BusylightHubAlertParameter
    {
        public BusylightColor color { get; set; }
        public BusylightSoundClip clip { get; set; }
        public BusylightVolume volume { get; set; }
    }

    /// <summary>
    /// Same fields as the Alert2 parameter. Here the manager reads repeatsteps as a number of
    /// seconds and scales it to device steps, while Alert2 passes its value through unchanged.
    /// </summary>
    internal class BusylightHubAlertSpecificTimeParameter
    {
        public byte repeatsteps { get; set; }
        public BusylightColor color { get; set; }
        public BusylightSoundClip clip { get; set; }
        public BusylightVolume volume { get; set; }
    }

    internal class BusylightHubBlinkParameter
    {
        public BusylightColor color { get; set; }
        public byte ontime { get; set; }
        public byte offtime { get; set; }
    }

    internal class BusylightHubColorWithFlashParameter
    {
        public BusylightColor color { get; set; }
        public BusylightColor flash { get; set; }
    }

    /// <summary>
    /// Outer message of every POST or pipe request. The parameter field carries the action payload
    /// as an embedded JSON string, not a nested object, so it is deserialized a second time.
    /// </summary>
    internal class BusylightHubCommand
    {
        public string action { get; set; }
        public string sender { get; set; }
        public string eventtype { get; set; }
        public string eventname { get; set; }
        public string parameter { get; set; }
        public string path { get; set; }
        /// <summary>
        /// A message without a deviceindex key keeps the -1 default and targets all lights. Any
        /// other value is checked against the attached device list and replaced by that device's
        /// HID path.
        /// </summary>
        public int deviceindex { get; set; } = -1;
    }

    internal class BusylightHubPulseParameter
    {
        public BusylightColor color { get; set; }
    }

    internal class BusylightHubDataSourceParameter
    {
        public string DataSourceName { get; set; }
        public Dictionary<string, BusylightEventType> eventnames { get; set; }
    }

    internal class BusylightHubPriorityParameter
    {
        public bool enabled { get; set; }
        public bool IsAlertPriority { get; set; }
        public string sender { get; set; }
        public string eventtype { get; set; }
        public List<string> eventnames { get; set; }
    }

    internal class BusylightHubJingleParameter
    {
        public BusylightColor color { get; set; }
        public BusylightJingleClip clip { get; set; }
        public BusylightVolume volume { get; set; }
    }

    internal class BusylightHubPresenceResponse
    {
        public BusylightHubCommand mycommand { get; set; }
        public BusylightHubCommand runningcommand { get; set; }
        /// <summary>
        /// Both command objects are created up front, so the presence handler can assign their
        /// fields directly.
        /// </summary>
        internal BusylightHubPresenceResponse()
        {
            mycommand = new BusylightHubCommand();
            runningcommand = new BusylightHubCommand();
        }

    }

}
