/*
 * Wraps one KuandoSDK instance and turns presence and chat events into light, pulse, flash and
 * sound commands on the attached device. Each state method records the new state in
 * _actualPresence, reads colours and volumes from Registry with the brightness profile in
 * defaultvalues as the defaults, and posts an SDK event under a named event type. ResetDevice must
 * run before anything else, because it creates both the SDK object and defaultvalues, which every
 * other member reads. _actualPresence lets Ringing and BusyInCallSequence ignore repeats and keeps
 * NewIM quiet during a call. The sound checks pass it back through DisplayPresence to reshow the
 * light afterwards.
 */
using System;
using System.Threading;
using Busylight;
using melsaTor.BusylightManager;

namespace Zentadex
{
    class BusyLight
    {
        /// <summary>
        /// Name this client gives the SDK; ResetDevice passes it both to the KuandoSDK constructor
        /// and to mydatasource.
        /// </summary>
        private const string mydatasourcename = "HTTP_Standalone";

        /// <summary>
        /// Passed as the default to the IMVolume read in NewIM and to the Volume read in
        /// SetIMSoundCheck; the general alert default lives in defaultvalues instead.
        /// </summary>
        internal int default_IM_volume = 100;

        /// <summary>
        /// Brightness-specific default colours, pulse steps and volume. SetBrightness replaces it
        /// on every ResetDevice, which also drops any earlier default_volume change until
        /// SetDefaultVolume runs again.
        /// </summary>
        internal BusylightDefaults defaultvalues;

        /// <summary>
        /// Holds the same profile that SetBrightness built defaultvalues from.
        /// </summary>
        internal BusylightBrigthness selectedBrightness;
        /// <summary>
        /// Unknown is what Off records, which is distinct from a null _actualPresence.
        /// </summary>
        internal enum PresenceState { Unknown, Available, Ringing, Busy, Away, DoNotDisturb, BusyInCallSequence };
        /// <summary>
        /// Last state requested, or null after construction and after ResetInternalPresence.
        /// Ringing and BusyInCallSequence compare against it to skip repeats, NewIM checks it to
        /// stay silent during a call, and the sound checks hand it to DisplayPresence.
        /// </summary>
        private PresenceState? _actualPresence = null;
        private frmBusylightMain _parent = null;

        /// <summary>
        /// SDK object for the device; each ResetDevice replaces it and attaches handlers to the new
        /// instance.
        /// </summary>
        internal KuandoSDK busylight;
        /// <summary>
        /// Static, so one flag covers every instance. When it is true, Busy, Free, Away and
        /// doNotDisturb post the state colour together with the MissedCallAlert colour through
        /// ColorWithFlash, instead of a steady Light.
        /// </summary>
        internal static bool MissedSignalling;

        /// <summary>
        /// Raised with this instance as sender whenever the SDK reports a device change or a hub
        /// mode change.
        /// </summary>
        internal event EventHandler BusyLightChanged;

        private BusylightHubDataSourceParameter bls_broadsoft = new BusylightHubDataSourceParameter
                                                                    {
                                                                        DataSourceName = mydatasourcename,
                                                                        eventnames =
                                                                            new
                                                                                System.Collections.Generic.
                                                                                Dictionary
                                                                                <string,BusylightEventType>{
                                                                                                               {
                                                                                                                   "Presence",
                                                                                                                   new
                                                                                                                       BusylightEventType
                                                                                                                       {
                                                                                                                           IsAlertPriority =true,
                                                                                                                           EventNames
                                                                                                                               =
                                                                                                                               new
                                                                                                                                   System.Collections.Generic.
                                                                                                                                   List
                                                                                                                                   <string>{
                                                                                                                                               "Available",
                                                                                                                                               "Busy",
                                                                                                                                               "On-The-Phone",
                                                                                                                                               "Away",
                                                                                                                                               "Do-Not-Disturb",
                                                                                                                                               "In-a-Conference"
                                                                                                                                           }
                                                                                                                       }
                                                                                                               },
                                                                                                               {
                                                                                                                   "Alert",
                                                                                                                   new
                                                                                                                       BusylightEventType
                                                                                                                       {
                                                                                                                           IsAlertPriority = true,
                                                                                                                           EventNames =
                                                                                                                               new
                                                                                                                                   System.Collections.
                                                                                                                                   Generic.List
                                                                                                                                   <string>{
                                                                                                                                               "Call Alert",
                                                                                                                                               "Test"
                                                                                                                                           }
                                                                                                                       }
                                                                                                               }
                                                                                                           }
                                                                    };

        private BusylightHubPriorityParameter priority_BroadsoftAlert = new BusylightHubPriorityParameter
                                                                            {
                                                                                enabled = true,
                                                                                IsAlertPriority=true,
                                                                                sender = mydatasourcename,
                                                                                eventtype = "Alert",
                                                                                eventnames =new System.Collections.Generic.List<string>()
                                                                            };

        private BusylightHubPriorityParameter priority_BroadsoftPresence = new BusylightHubPriorityParameter
                                                                               {
                                                                                   enabled = true,
                                                                                   IsAlertPriority = false,
                                                                                   sender = mydatasourcename,
                                                                                   eventtype = "Presence",
                                                                                   eventnames = new System.Collections.Generic.List<string>()
                                                                               };


        /// <summary>
        /// ResetDevice has to come first because SetVolumeCheck reads defaultvalues. Passing false
        /// makes both checks only log and read settings, so no sound is played at start-up.
        /// </summary>
        internal BusyLight(frmBusylightMain parent)
        {
            _parent=parent;
            ResetDevice();
            SetVolumeCheck(false);
            SetSoundCheck(false);
            LogDefaultValues();
        }

        /// <summary>
        /// Creates and configures a new SDK instance and can be called again to rebuild it.
        /// _actualPresence keeps the previous state unless ResetInternalPresence is also called.
        /// </summary>
        internal void ResetDevice()
        {
            Logger.WriteLine("Busylight.ResetDevice called");
            busylight = new KuandoSDK(true, mydatasourcename);

            busylight.OnBusylightChanged += Busylight_OnBusylightChanged;
            busylight.OnHubModeChanged += Busylight_OnHubModeChanged;
            
            busylight.KuandoBoxActivityDetected += busylight_KuandoBoxActivityDetected;

            busylight.mydatasource = mydatasourcename;

            // Maps each kind of SDK call to an event type: Alert and Jingle post under Alert,
            // while Light, Pulse and ColorWithFlash post under Presence. StopRinging, StopIM and
            // the sound checks end events by these same type names, and Ringing briefly switches
            // PulseEventType.
            busylight.AlertEventType = "Alert";
            busylight.LightEventType = "Presence";
            busylight.PulseEventType = "Presence";
            busylight.ColorWithFlashEventType = "Presence";
            busylight.JingleEventType = "Alert";
            busylight.AutomaticEndEventMode = true;

            // SetBrightness must precede SetDefaultVolume, because it creates the defaultvalues
            // object that SetDefaultVolume writes into. Both read IsOmegaConnected from the new
            // SDK instance.
            SetBrightness();
            
            SetDefaultVolume();
        }

        /// <summary>
        /// Clearing the state makes the next Ringing or BusyInCallSequence call act even if that
        /// same state was the last one requested.
        /// </summary>
        internal void ResetInternalPresence()
        {
            this._actualPresence = null;
        }

        internal void LogDefaultValues()
        {
        }

        /// <summary>
        /// Write-only; it picks a DPI_Sensivity and DPI_Triggertime byte pair for the SDK. Profiles
        /// 1 and 2 use fixed pairs, and 3 reads both bytes from the Kuandobox_Custom_* settings. 0
        /// or any other number falls to the default pair.
        /// </summary>
        internal int KuandoboxSensivity
        {
            set
            {
                switch (value)
                {
                    case 1:
                        busylight.DPI_Sensivity = 0x05;
                        busylight.DPI_Triggertime = 0x55;
                        break;
                    case 2:
                        busylight.DPI_Sensivity = 0x03;
                        busylight.DPI_Triggertime = 0xFA;
                        break;
                    case 3:
                        // The cast keeps only the low eight bits of the stored DWORD, so a stored
                        // 0x103 is sent as 0x03.
                        busylight.DPI_Sensivity = (byte)Registry.GetDwordValue("Kuandobox_Custom_DPI_Sensivity", 0x03);
                        busylight.DPI_Triggertime = (byte)Registry.GetDwordValue("Kuandobox_Custom_DPI_Triggertime", 0x02);
                        break;
                    case 0:
                    default:
                        busylight.DPI_Sensivity = 0x02;
                        busylight.DPI_Triggertime = 0xFA;
                        break;
                }
            }
        }
        /// <summary>
        /// Write-only; the cast to byte keeps the low eight bits, so 300 is sent as 44.
        /// </summary>
        internal int KuandoboxFadeouttime
        {
            set
            {
                busylight.DPI_Timeout = (byte)value;
            }
        }

        void busylight_KuandoBoxActivityDetected(bool obj)
        {
        }
        /// <summary>
        /// Cleared by the first hub mode change seen while a hub is connected, and stays true until
        /// then.
        /// </summary>
        bool firsthubchangedcall = true;
        /// <summary>
        /// Forwards SDK changes to BusyLightChanged; the null check covers the case where nothing
        /// has subscribed.
        /// </summary>
        private void Busylight_OnBusylightChanged()
        {
            if (BusyLightChanged != null)
            {
                BusyLightChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raises BusyLightChanged on every call, whether or not this is the first one.
        /// </summary>
        private void Busylight_OnHubModeChanged()
        {
            if (firsthubchangedcall)
            {
                if (busylight.IsHubConnected)
                {
                    firsthubchangedcall = false;
                }
            }
            Busylight_OnBusylightChanged();
        }

        /// <summary>
        /// Reads from the SDK instance current at the time, so after ResetDevice it reports on the
        /// new one; IsSoundSupported and KuandoBoxExists behave the same way.
        /// </summary>
        internal bool BusyLightExists
        {
            get
            {
                return busylight.IsLightSupported;
            }
        }

        internal bool IsSoundSupported
        {
            get
            {
                return busylight.IsSoundSupported;
            }
        }

        internal bool KuandoBoxExists
        {
            get
            {
                return busylight.IsInputEventSupported;
            }
        }

        /// <summary>
        /// Shows the Busy colour. Red defaults to default_busy_red (50 under the Normal profile),
        /// and blue and green default to 0. Colours are read on every call, so changed settings
        /// apply the next time a state is set.
        /// </summary>
        internal void Busy()
        {
            Logger.WriteLine("Busylight.Busy called");
            this._actualPresence = PresenceState.Busy;
            if (busylight != null)
            {
                Logger.WriteLine("Busylight.Busy device found, proceeding");
                BusylightColor busyLightColor = new BusylightColor
                                                                      {
                                                                          BlueRgbValue = Registry.GetDwordValue("Busy", "Blue", 0),
                                                                          RedRgbValue = Registry.GetDwordValue("Busy", "Red", this.defaultvalues.default_busy_red),
                                                                          GreenRgbValue = Registry.GetDwordValue("Busy", "Green", 0)
                                                                      };
                // Second colour used only when MissedSignalling is set; Free, Away and
                // doNotDisturb read the same MissedCallAlert settings.
                BusylightColor missedColor = new BusylightColor
                {
                    BlueRgbValue = Registry.GetDwordValue("MissedCallAlert", "Blue", this.defaultvalues.default_missedConversationAlert_blue),
                    RedRgbValue = Registry.GetDwordValue("MissedCallAlert", "Red", 0),
                    GreenRgbValue = Registry.GetDwordValue("MissedCallAlert", "Green", 0)
                };
                // The event names posted by the state methods (Busy, Available, Away,
                // Do-Not-Disturb, On-The-Phone) all go under the Presence type set in ResetDevice.
                if (BusyLight.MissedSignalling)
                {
                    busylight.ColorWithFlash(busyLightColor, missedColor, "Busy");
                }
                else
                {
                    busylight.Light(busyLightColor, "Busy");
                }
            }
            else
            {
                Logger.WriteLine("Busylight.Busy no device found.");
            }
        }

        /// <summary>
        /// Same steps as Busy but with the Free settings. Green defaults to default_free_green, so
        /// the Normal profile gives green 50 with red and blue at 0.
        /// </summary>
        internal void Free()
        {
            Logger.WriteLine("Busylight.Free called");
            this._actualPresence = PresenceState.Available;

            if (busylight != null)
            {
                Logger.WriteLine("Busylight.Free device found, proceeding");
                BusylightColor busyLightColor = new BusylightColor
                                                                      {
                                                                          BlueRgbValue = Registry.GetDwordValue("Free", "Blue", 0),
                                                                          RedRgbValue = Registry.GetDwordValue("Free", "Red", 0),
                                                                          GreenRgbValue = Registry.GetDwordValue("Free", "Green", this.defaultvalues.default_free_green)
                                                                      };
                BusylightColor missedColor = new BusylightColor
                {
                    BlueRgbValue = Registry.GetDwordValue("MissedCallAlert", "Blue", this.defaultvalues.default_missedConversationAlert_blue),
                    RedRgbValue = Registry.GetDwordValue("MissedCallAlert", "Red", 0),
                    GreenRgbValue = Registry.GetDwordValue("MissedCallAlert", "Green", 0)
                };

                if (BusyLight.MissedSignalling)
                {
                    busylight.ColorWithFlash(busyLightColor, missedColor, "Available");
                }
                else
                {
                    busylight.Light(busyLightColor, "Available");
                }
            }
            else
            {
                Logger.WriteLine("Busylight.Free no device found.");
            }
        }

        /// <summary>
        /// Ends the Call Alert event under the Alert type. This matches both the sounding alert and
        /// the muted pulse that Ringing posts.
        /// </summary>
        internal void StopRinging()
        {
            Logger.WriteLine("Busylight.Ringing called");
            busylight.EndEvent("Alert", "Call Alert");
        }

        /// <summary>
        /// Starts the call alert once per ringing period. Repeated calls while _actualPresence is
        /// already Ringing do nothing, so the alert is not restarted.
        /// </summary>
        internal void Ringing()
        {
            Logger.WriteLine("Busylight.Ringing called");
            if (this._actualPresence != PresenceState.Ringing)
            {
                // Captured before the next line overwrites the state; read after that point it
                // would always see Ringing and never mute.
                bool wasAway = this._actualPresence == PresenceState.Away;
                this._actualPresence = PresenceState.Ringing;

                if (busylight != null)
                {
                    Logger.WriteLine("Busylight.Ringing device found, proceeding");
                    BusylightColor busyLightColor = new BusylightColor
                                                                          {
                                                                              BlueRgbValue = Registry.GetDwordValue("Ringing", "Blue", this.defaultvalues.default_ringing_blue),
                                                                              RedRgbValue = Registry.GetDwordValue("Ringing", "Red", 0),
                                                                              GreenRgbValue = Registry.GetDwordValue("Ringing", "Green", 0)
                                                                          };
                    // Pulse without sound when away and mute on away is set
                    bool muteOnAway = Registry.GetDwordValue("MuteOnAway", 0) > 0;
                    // Muted only when the previous state was Away and MuteOnAway is above 0.
                    // PulseEventType is switched to Alert for this one call, so the pulse is
                    // posted as an Alert/Call Alert event that StopRinging ends. It is then
                    // restored so presence pulses keep the Presence type.
                    if (wasAway && muteOnAway)
                    {
                        busylight.PulseEventType = "Alert";
                        busylight.Pulse(busyLightColor, "Call Alert");
                        busylight.PulseEventType = "Presence";
                    }
                    else
                    {
                        // Volume and clip are stored as DWORDs and cast to the SDK enums;
                        // SoundClip defaults to 5 here.
                        BusylightVolume volume = (BusylightVolume)Registry.GetDwordValue("Volume", this.defaultvalues.default_volume);
                        BusylightSoundClip sound = (BusylightSoundClip)Registry.GetDwordValue("SoundClip", 5);
                        // The stored length is multiplied by 8, and 0 (the default) selects Alert
                        // without a length. For example, a stored 3 gives 24, passed to Alert2 as
                        // a byte, which keeps only the low eight bits of the product.
                        int maxringinglength = Registry.GetDwordValue("MaxRingingAlertLength", 0) * 8;
                        if (maxringinglength == 0)
                        {
                            busylight.Alert(busyLightColor, sound, volume, "Call Alert");
                        }
                        else
                        {
                            busylight.Alert2(busyLightColor, sound, volume, (byte)maxringinglength, "Call Alert");                            
                        }
                    }
                    
                }
                else
                {
                    Logger.WriteLine("Busylight.Ringing no device found.");
                }
            }
        }

        /// <summary>
        /// Ends the New IM event that NewIM posts under AlertEventType.
        /// </summary>
        internal void StopIM()
        {
            Logger.WriteLine("Busylight.StopIM called");
            busylight.EndEvent(busylight.AlertEventType, "New IM");
        }

        /// <summary>
        /// Plays the IM jingle unless IMAlert holds something other than 1, or the state is Ringing
        /// or BusyInCallSequence, so a chat alert never replaces a call indication.
        /// </summary>
        internal void NewIM()
        {
            Logger.WriteLine("Busylight.NewIM called");
            bool IMAlert = Registry.GetDwordValue("IMAlert", 1) == 1;


            if (IMAlert)
            {
                Logger.WriteLine("NewIM activated");
                if (!(this._actualPresence == BusyLight.PresenceState.Ringing | this._actualPresence == BusyLight.PresenceState.BusyInCallSequence))
                {
                    Logger.WriteLine("Busylight NewIM sent, because actualpresence is " + this._actualPresence);

                    if (busylight != null)
                    {
                        Logger.WriteLine("NewIM device found, now sending commands.");
                        bool IMAlertWithSound = Registry.GetDwordValue("IMAlertWithSound", 1) == 1;
                        BusylightColor busyLightColor = new BusylightColor
                                                                              {
                                                                                  BlueRgbValue = Registry.GetDwordValue("IMAlert", "Blue", this.defaultvalues.default_IMAlert_blue),
                                                                                  RedRgbValue = Registry.GetDwordValue("IMAlert", "Red", 0),
                                                                                  GreenRgbValue = Registry.GetDwordValue("IMAlert", "Green", 0)
                                                                              };
                        // Stays 0 when IMAlertWithSound is not 1, which gives a silent colour
                        // jingle. Otherwise IMVolume is used when it exists, with
                        // default_IM_volume as its default, and the general Volume setting is used
                        // only when IMVolume is absent.
                        BusylightVolume volume = 0;
                        if (IMAlertWithSound)
                        {
                            if (Registry.ValueExists("IMVolume"))
                            {
                                volume = (BusylightVolume)Registry.GetDwordValue("IMVolume", default_IM_volume);
                            }
                            else
                            {
                                volume = (BusylightVolume)Registry.GetDwordValue("Volume", this.defaultvalues.default_volume);
                            }
                        }
                        Logger.WriteLine("NewIM, volume: " + volume);
                        // The clip is fixed here; only the colour and volume come from settings.
                        busylight.Jingle(busyLightColor, BusylightJingleClip.LoudForTime_1secs, volume, "New IM");
                    }
                }
                else
                {
                    Logger.WriteLine("Busylight NewIM not sent, because actualpresence is " + this._actualPresence);
                }
            }
            else
            {
                Logger.WriteLine("Busylight NewIM deactivated in registry");
            }
        }

        internal void MissedCall()
        {
        }

        /// <summary>
        /// Same steps as Busy but with the Away settings. Red and green default to default_away_red
        /// and default_away_green (18 and 16 under Normal), and blue defaults to 0.
        /// </summary>
        internal void Away()
        {
            Logger.WriteLine("Busylight.Away called");
            this._actualPresence = PresenceState.Away;

            if (busylight != null)
            {
                Logger.WriteLine("Busylight.Away device found, proceeding");
                BusylightColor busyLightColor = new BusylightColor
                                                        {
                                                            BlueRgbValue = Registry.GetDwordValue("Away", "Blue", 0),
                                                            RedRgbValue = Registry.GetDwordValue("Away", "Red", this.defaultvalues.default_away_red),
                                                            GreenRgbValue = Registry.GetDwordValue("Away", "Green", this.defaultvalues.default_away_green)
                                                        };
                BusylightColor missedColor = new BusylightColor
                {
                    BlueRgbValue = Registry.GetDwordValue("MissedCallAlert", "Blue", this.defaultvalues.default_missedConversationAlert_blue),
                    RedRgbValue = Registry.GetDwordValue("MissedCallAlert", "Red", 0),
                    GreenRgbValue = Registry.GetDwordValue("MissedCallAlert", "Green", 0)
                };

                if (BusyLight.MissedSignalling)
                {
                    busylight.ColorWithFlash(busyLightColor, missedColor, "Away");
                }
                else
                {
                    busylight.Light(busyLightColor, "Away");
                }
            }
            else
            {
                Logger.WriteLine("Busylight.Away no device found.");
            }
        }

        /// <summary>
        /// Records Unknown rather than null, so a later DisplayPresence of the stored state calls
        /// Off again.
        /// </summary>
        internal void Off()
        {
            Logger.WriteLine("Busylight.Off called");
            this._actualPresence = PresenceState.Unknown;

            if (busylight != null)
            {
                Logger.WriteLine("Busylight.Off device found, proceeding");
                busylight.Off();
            }
            else
            {
                Logger.WriteLine("Busylight.Off no device found.");
            }
        }

        /// <summary>
        /// Same steps as Busy but with the DoNotDisturb settings. All three channels have
        /// brightness defaults: 40, 1 and 60 under Normal.
        /// </summary>
        internal void doNotDisturb()
        {
            Logger.WriteLine("Busylight.doNotDisturb called");
            this._actualPresence = PresenceState.DoNotDisturb;

            if (busylight != null)
            {
                Logger.WriteLine("Busylight.doNotDisturb device found, proceeding");
                BusylightColor busyLightColor = new BusylightColor
                                                                      {
                                                                          BlueRgbValue = Registry.GetDwordValue("DoNotDisturb", "Blue", this.defaultvalues.default_dnd_blue),
                                                                          RedRgbValue = Registry.GetDwordValue("DoNotDisturb", "Red", this.defaultvalues.default_dnd_red),
                                                                          GreenRgbValue = Registry.GetDwordValue("DoNotDisturb", "Green", this.defaultvalues.default_dnd_green)
                                                                      };
                BusylightColor missedColor = new BusylightColor
                {
                    BlueRgbValue = Registry.GetDwordValue("MissedCallAlert", "Blue", this.defaultvalues.default_missedConversationAlert_blue),
                    RedRgbValue = Registry.GetDwordValue("MissedCallAlert", "Red", 0),
                    GreenRgbValue = Registry.GetDwordValue("MissedCallAlert", "Green", 0)
                };

                if (BusyLight.MissedSignalling)
                {
                    busylight.ColorWithFlash(busyLightColor, missedColor, "Do-Not-Disturb");
                }
                else
                {
                    busylight.Light(busyLightColor, "Do-Not-Disturb");
                }
            }
            else
            {
                Logger.WriteLine("Busylight.doNotDisturb no device found.");
            }
        }

        /// <summary>
        /// Builds a seven-step pulse from the BusyInCallSequence settings and posts it under
        /// On-The-Phone, with PulseEventType left as Presence. Under Normal the steps are 7, 21,
        /// 36, 50, 36, 21, 10, rising to the red default of 50 and falling again. It leaves
        /// _actualPresence alone; BusyInCallSequence sets the state before calling it.
        /// </summary>
        internal void PulseInACall()
        {
            Logger.WriteLine("Busylight.DoPulseTest called");
            PulseSequence busyInCallPulse = new PulseSequence()
                                                     {
                                                         Color = new BusylightColor
                                                                     {
                                                                         RedRgbValue = Registry.GetDwordValue("BusyInCallSequence", "Red", this.defaultvalues.default_busyincall_red),
                                                                         GreenRgbValue = Registry.GetDwordValue("BusyInCallSequence", "Green", 0),
                                                                         BlueRgbValue = Registry.GetDwordValue("BusyInCallSequence", "Blue", 0)
                                                                     },
                                                         Step1 = Registry.GetDwordValue("BusyInCallSequence", "Step1", this.defaultvalues.default_busyincall_step1),
                                                         Step2 = Registry.GetDwordValue("BusyInCallSequence", "Step2", this.defaultvalues.default_busyincall_step2),
                                                         Step3 = Registry.GetDwordValue("BusyInCallSequence", "Step3", this.defaultvalues.default_busyincall_step3),
                                                         Step4 = Registry.GetDwordValue("BusyInCallSequence", "Step4", this.defaultvalues.default_busyincall_step4),
                                                         Step5 = Registry.GetDwordValue("BusyInCallSequence", "Step5", this.defaultvalues.default_busyincall_step5),
                                                         Step6 = Registry.GetDwordValue("BusyInCallSequence", "Step6", this.defaultvalues.default_busyincall_step6),
                                                         Step7 = Registry.GetDwordValue("BusyInCallSequence", "Step7", this.defaultvalues.default_busyincall_step7)
                                                     };
            busylight.Pulse(busyInCallPulse, "On-The-Phone");
        }

        /// <summary>
        /// Shows the in-call indication once per call; repeated calls while the state is already
        /// BusyInCallSequence do nothing.
        /// </summary>
        internal void BusyInCallSequence()
        {
            Logger.WriteLine("Busylight.BusyInCallSequence called");
            if (this._actualPresence != PresenceState.BusyInCallSequence)
            {
                this._actualPresence = PresenceState.BusyInCallSequence;

                if (busylight != null)
                {
                    Logger.WriteLine("Busylight.BusyInCallSequence device found, proceeding");
                    BusylightColor busyLightColor = new BusylightColor
                                                                          {
                                                                              BlueRgbValue = Registry.GetDwordValue("BusyInCallSequence", "Blue", 0),
                                                                              RedRgbValue = Registry.GetDwordValue("BusyInCallSequence", "Red", this.defaultvalues.default_busyincall_red),
                                                                              GreenRgbValue = Registry.GetDwordValue("BusyInCallSequence", "Green", 0)
                                                                          };
                    // Only the exact, case-sensitive text Pulse selects the pulse sequence. Any
                    // other stored text, even pulse in lower case, shows the steady colour built
                    // above, which is used only in that branch.
                    string busyColourType = Registry.GetStringValue("BusyInACallColor", "Pulse");
                    if (busyColourType.Equals("Pulse"))
                    {
                        PulseInACall();
                    }
                    else
                    {
                        busylight.Light(busyLightColor, "On-The-Phone");
                    }
                }
                else
                {
                    Logger.WriteLine("Busylight.BusyInCallSequence no device found.");
                }
            }
        }

        /// <summary>
        /// With playSound true, it sounds the stored SoundClip in red at the stored Volume as a
        /// Test event. It then blocks the calling thread for five seconds, ends the event and
        /// reshows the last state through DisplayPresence. With false it only logs and reads
        /// SoundClip.
        /// </summary>
        internal void SetSoundCheck(bool playSound)
        {
            Logger.WriteLine("Busylight.SetSoundCheck called");
            BusylightSoundClip sound = (BusylightSoundClip)Registry.GetDwordValue("SoundClip", 1);

            if (playSound)
            {
                BusylightVolume volume = (BusylightVolume)Registry.GetDwordValue("Volume", this.defaultvalues.default_volume);

                busylight.AlertAndReturn(BusylightColor.Red, sound, volume, "Test");
                Thread.Sleep(5000);
                busylight.EndEvent(busylight.AlertEventType,"Test");

                this.DisplayPresence(this._actualPresence);
            }
        }

        /// <summary>
        /// Plays Ding5_3Sec in the IM colour as a Test event. Volume comes from the general Volume
        /// setting, with default_IM_volume as its default, or is 0 when IMAlertWithSound is not 1.
        /// It neither waits nor reshows the state afterwards.
        /// </summary>
        internal void SetIMSoundCheck()
        {
            Logger.WriteLine("Busylight.SetIMSoundCheck called");
            if (busylight != null)
            {
                bool IMAlertWithSound = Registry.GetDwordValue("IMAlertWithSound", 1) == 1;
                BusylightColor busyLightColor = new BusylightColor
                                                    {
                                                        BlueRgbValue = Registry.GetDwordValue("IMAlert", "Blue", this.defaultvalues.default_IMAlert_blue),
                                                        RedRgbValue = Registry.GetDwordValue("IMAlert", "Red", 0),
                                                        GreenRgbValue = Registry.GetDwordValue("IMAlert", "Green", 0)
                                                    };

                BusylightVolume volume = 0;
                if (IMAlertWithSound)
                {
                    volume = (BusylightVolume)Registry.GetDwordValue("Volume", default_IM_volume);
                }

                busylight.Jingle(busyLightColor, BusylightJingleClip.Ding5_3Sec, volume, "Test");
            }
            else
            {
                Logger.WriteLine("Busylight.SetImSoundCheck no device found.");
            }
        }

        /// <summary>
        /// With playSound true, it sounds the stored clip in red as a Test event, blocks for two
        /// seconds, then reshows the last state; this method does not end the Test event. With
        /// false it only logs and reads Volume.
        /// </summary>
        internal void SetVolumeCheck(bool playSound)
        {
            Logger.WriteLine("Busylight.SetVolumeCheck called");
            BusylightVolume volume = (BusylightVolume)Registry.GetDwordValue("Volume", this.defaultvalues.default_volume);
            if (playSound)
            {
                BusylightSoundClip sound = (BusylightSoundClip)Registry.GetDwordValue("SoundClip", 5);

                busylight.AlertAndReturn(BusylightColor.Red, sound, volume, "Test");
                Thread.Sleep(2000);
                this.DisplayPresence(this._actualPresence);
            }
        }

        /// <summary>
        /// Sets _actualPresence to the given state, then calls the matching state method, which
        /// assigns it again. Null and Unknown both turn the light off.
        /// </summary>
        private void DisplayPresence(PresenceState? presence)
        {
            Logger.WriteLine("Busylight.DisplayPresence called");
            
            this._actualPresence = presence;

            if (presence.HasValue)
            {
                switch (presence.Value)
                {
                    case PresenceState.Available:
                        this.Free();
                        break;
                    case PresenceState.Busy:
                        this.Busy();
                        break;
                    case PresenceState.Ringing:
                        this.Ringing();
                        break;
                    case PresenceState.Unknown:
                        this.Off();
                        break;
                    case PresenceState.DoNotDisturb:
                        this.doNotDisturb();
                        break;
                    case PresenceState.BusyInCallSequence:
                        this.BusyInCallSequence();
                        break;
                    case PresenceState.Away:
                        this.Away();
                        break;
                    default:
                        Logger.WriteLine("DisplayPresence: presence " + presence.Value + " ignored.");
                        break;
                }
            }
            else
            {
                Off();
            }
        }

        /// <summary>
        /// Calls Terminate on the current SDK instance; ResetDevice is the only member here that
        /// creates a new one.
        /// </summary>
        internal void Detach()
        {
            Logger.WriteLine("Busylight.Detach called");
            busylight.Terminate();
        }

        /// <summary>
        /// A stored DefaultBrightness of 0 or more wins and is cast straight to the enum; below 0,
        /// including the -1 passed as the default, falls through. Next comes High when
        /// IsOmegaConnected is true, else Normal. Each branch replaces defaultvalues, so
        /// SetDefaultVolume must run afterwards.
        /// </summary>
        internal void SetBrightness()
        {
            int profile = Registry.GetDwordValue("DefaultBrightness", -1);
            if (profile >= 0)
            {
                this.defaultvalues = new BusylightDefaults((BusylightBrigthness)profile);
                this.selectedBrightness = (BusylightBrigthness)profile;
                return;
            }
            if (busylight.IsOmegaConnected)
            {
                this.defaultvalues = new BusylightDefaults(BusylightBrigthness.High);
                this.selectedBrightness = BusylightBrigthness.High;
                return;
            }
            this.defaultvalues = new BusylightDefaults(BusylightBrigthness.Normal);
            this.selectedBrightness = BusylightBrigthness.Normal;
        }

        /// <summary>
        /// Overrides default_volume with 25 when IsOmegaConnected is true, otherwise 75. It writes
        /// into the object SetBrightness created, so running it first would throw a
        /// NullReferenceException.
        /// </summary>
        private void SetDefaultVolume()
        {
            if (busylight.IsOmegaConnected)
            {
                this.defaultvalues.default_volume = 25;
                return;
            }
            this.defaultvalues.default_volume = 75;
        }

        /// <summary>
        /// Parses a seven-character colour string whose first character is skipped; for example,
        /// #FF8000 gives red 255, green 128, blue 0. A string shorter than seven characters makes
        /// Substring throw ArgumentOutOfRangeException, non-hex digits make int.Parse throw
        /// FormatException, and extra trailing characters are ignored.
        /// </summary>
        internal static BusylightColor ConvertFromColorString(string colorstring)
        {
            BusylightColor busyLightColor = BusylightColor.Off;
            int red = int.Parse(colorstring.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
            int green = int.Parse(colorstring.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
            int blue = int.Parse(colorstring.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
            busyLightColor.BlueRgbValue = blue;
            busyLightColor.GreenRgbValue = green;
            busyLightColor.RedRgbValue = red;
            return busyLightColor;
        }
    }
}
