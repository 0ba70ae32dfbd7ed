/*
 * Stand-in for the maker's Busylight device SDK, which cannot be had here. It drives no USB
 * device: the attached lights are the HID paths listed one a line in the text file that the
 * environment variable BUSYLIGHT_STUB_DEVICES names (unset: one light "stub-0"). The file is read
 * again about once a second, and OnBusylightChanged is raised when the list changes. Each command
 * writes one line a light to standard output, naming the light, the command and its values, in
 * place of what the lamp would show.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace Busylight
{
    public enum BusylightSoundClip { }

    public enum BusylightJingleClip { Ding5_3Sec = 1, LoudForTime_1secs = 2 }

    public enum BusylightVolume { }

    public class BusylightColor
    {
        public int RedRgbValue { get; set; }
        public int GreenRgbValue { get; set; }
        public int BlueRgbValue { get; set; }

        public static BusylightColor Off => new BusylightColor();
        public static BusylightColor Red => new BusylightColor { RedRgbValue = 100 };

        public override string ToString() => $"red {RedRgbValue}, green {GreenRgbValue}, blue {BlueRgbValue}";
    }

    public class PulseSequence
    {
        public BusylightColor Color { get; set; }
        public int Step1 { get; set; }
        public int Step2 { get; set; }
        public int Step3 { get; set; }
        public int Step4 { get; set; }
        public int Step5 { get; set; }
        public int Step6 { get; set; }
        public int Step7 { get; set; }
    }

    public interface IBusylightDevice
    {
        string HIDDevicePath { get; }
    }

    class BusylightDevice : IBusylightDevice
    {
        public string HIDDevicePath { get; set; }
    }

    public class SDK
    {
        public event Action OnBusylightChanged;

        readonly string devicefile = Environment.GetEnvironmentVariable("BUSYLIGHT_STUB_DEVICES");
        readonly Timer poll;
        IBusylightDevice[] devices;

        public SDK()
        {
            devices = ReadDevices();
            // Here attach and removal are found only by rereading the device file every second, so
            // OnBusylightChanged comes on a timer thread up to a second late; the device SDK
            // learns of them from the attached hardware.
            poll = new Timer(_ => Refresh(), null, 1000, 1000);
        }

        IBusylightDevice[] ReadDevices()
        {
            string[] paths = { "stub-0" };
            if (devicefile != null)
            {
                try { paths = File.ReadAllLines(devicefile).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray(); }
                catch (IOException) { paths = new string[0]; }
            }
            return paths.Select(p => (IBusylightDevice)new BusylightDevice { HIDDevicePath = p }).ToArray();
        }

        void Refresh()
        {
            var now = ReadDevices();
            if (now.Select(d => d.HIDDevicePath).SequenceEqual(devices.Select(d => d.HIDDevicePath))) return;
            devices = now;
            OnBusylightChanged?.Invoke();
        }

        public IBusylightDevice[] GetAttachedBusylightDeviceList() => devices;

        public bool IsLightSupported => devices.Length > 0;
        public bool IsSoundSupported => devices.Length > 0;
        /// <summary>
        /// Here any light whose path contains omega, in any case, counts as an Omega; the device
        /// SDK tells the model from the hardware.
        /// </summary>
        public bool IsOmegaConnected => devices.Any(d => d.HIDDevicePath.IndexOf("omega", StringComparison.OrdinalIgnoreCase) >= 0);

        public void Terminate() => poll.Dispose();

        protected void Show(string path, string command)
        {
            foreach (var device in devices.Where(d => path == null || d.HIDDevicePath == path))
            {
                Console.WriteLine(device.HIDDevicePath + ": " + command);
            }
        }
    }

    public class KuandoSDK : SDK
    {
        public event Action OnHubModeChanged;
        public event Action<bool> KuandoBoxActivityDetected;

        public string mydatasource { get; set; }
        public string ActualEventType { get; set; }
        public string ActualEventName { get; set; }
        public string AlertEventType { get; set; }
        public string LightEventType { get; set; }
        public string PulseEventType { get; set; }
        public string ColorWithFlashEventType { get; set; }
        public string JingleEventType { get; set; }
        public bool AutomaticEndEventMode { get; set; }
        public byte DPI_Sensivity { get; set; }
        public byte DPI_Triggertime { get; set; }
        public byte DPI_Timeout { get; set; }

        /// <summary>
        /// Fixed at false in this stub, whatever hubmode the constructor gets, and OnHubModeChanged
        /// and KuandoBoxActivityDetected are never raised; the device SDK reports hub and input
        /// activity from the hardware.
        /// </summary>
        public bool IsHubConnected => false;
        public bool IsInputEventSupported => false;

        public KuandoSDK(bool hubmode, string datasource)
        {
            mydatasource = datasource;
        }

        static string Sound(int clip, int volume) => $", clip {clip}, volume {volume}";

        public void Light(BusylightColor color, string eventname) => LightSingleBL(color, null);
        public void LightSingleBL(BusylightColor color, string path) => Show(path, "Light " + color);
        public void Pulse(BusylightColor color, string eventname) => PulseSingleBL(color, null);
        public void PulseSingleBL(BusylightColor color, string path) => Show(path, "Pulse " + color);
        /// <summary>
        /// The steps are only printed here, not played on a lamp as the device SDK does.
        /// </summary>
        public void Pulse(PulseSequence sequence, string eventname) =>
            Show(null, $"Pulse {sequence.Color}, steps {sequence.Step1} {sequence.Step2} {sequence.Step3} {sequence.Step4} {sequence.Step5} {sequence.Step6} {sequence.Step7}");
        public void Blink(BusylightColor color, int ontime, int offtime, string eventname) => BlinkSingleBL(color, ontime, offtime, null);
        public void BlinkSingleBL(BusylightColor color, int ontime, int offtime, string path) => Show(path, $"Blink {color}, ontime {ontime}, offtime {offtime}");
        public void ColorWithFlash(BusylightColor color, BusylightColor flash, string eventname) => ColorWithFlashSingleBL(color, flash, null);
        public void ColorWithFlashSingleBL(BusylightColor color, BusylightColor flash, string path) => Show(path, $"ColorWithFlash {color}, flash {flash}");
        public void Alert(BusylightColor color, BusylightSoundClip clip, BusylightVolume volume, string eventname) => AlertSingleBL(color, clip, volume, null);
        public void AlertSingleBL(BusylightColor color, BusylightSoundClip clip, BusylightVolume volume, string path) => Show(path, "Alert " + color + Sound((int)clip, (int)volume));
        public void Alert2(BusylightColor color, BusylightSoundClip clip, BusylightVolume volume, byte repeatsteps, string eventname) => Alert2SingleBL(color, clip, volume, repeatsteps, null);
        public void Alert2SingleBL(BusylightColor color, BusylightSoundClip clip, BusylightVolume volume, byte repeatsteps, string path) => Show(path, "Alert2 " + color + Sound((int)clip, (int)volume) + ", steps " + repeatsteps);
        public void AlertSpecificTime(BusylightColor color, BusylightSoundClip clip, BusylightVolume volume, byte steps, string eventname) => AlertSpecificTimeSingleBL(color, clip, volume, steps, null);
        public void AlertSpecificTimeSingleBL(BusylightColor color, BusylightSoundClip clip, BusylightVolume volume, byte steps, string path) => Show(path, "AlertSpecificTime " + color + Sound((int)clip, (int)volume) + ", steps " + steps);
        public void AlertAndReturn(BusylightColor color, BusylightSoundClip clip, BusylightVolume volume, string eventname) => Show(null, "AlertAndReturn " + color + Sound((int)clip, (int)volume));
        public void Jingle(BusylightColor color, BusylightJingleClip clip, BusylightVolume volume, string eventname) => JingleSingleBL(color, clip, volume, null);
        public void JingleSingleBL(BusylightColor color, BusylightJingleClip clip, BusylightVolume volume, string path) => Show(path, "Jingle " + color + Sound((int)clip, (int)volume));
        public void JingleAndColor(BusylightColor color, BusylightJingleClip clip, BusylightVolume volume, string eventname) => JingleAndColorSingleBL(color, clip, volume, null);
        public void JingleAndColorSingleBL(BusylightColor color, BusylightJingleClip clip, BusylightVolume volume, string path) => Show(path, "JingleAndColor " + color + Sound((int)clip, (int)volume));
        public void Off() => Show(null, "Off");
        public void Logout() => Show(null, "Logout");
        public void EndEvent(string eventtype, string eventname) => Show(null, $"EndEvent {eventtype} {eventname}");
    }
}
