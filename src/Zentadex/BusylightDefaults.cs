/*
 * Holds the default colour channels, in-call pulse steps and alert volume for one brightness
 * profile. BusyLight.SetBrightness creates one per profile, and the BusyLight state methods pass
 * its fields as the defaults for their Registry reads.
 */
namespace Zentadex
{
    class BusylightDefaults
    {
        /// <summary>
        /// These initializers equal the constructor's default branch. The constructor overwrites
        /// every field except default_volume.
        /// </summary>
        internal int default_busy_red = 100;
        internal int default_free_green = 100;
        internal int default_ringing_blue = 100;
        internal int default_IMAlert_blue = 100;
        internal int default_missedConversationAlert_blue = 100;
        internal int default_away_red = 100;
        internal int default_away_green = 100;
        internal int default_dnd_red = 67;
        internal int default_dnd_green = 2;
        internal int default_dnd_blue = 100;
        internal int default_busyincall_red = 100;
        internal int default_busyincall_step1 = 4;
        internal int default_busyincall_step2 = 40;
        internal int default_busyincall_step3 = 85;
        internal int default_busyincall_step4 = 100;
        internal int default_busyincall_step5 = 85;
        internal int default_busyincall_step6 = 45;
        internal int default_busyincall_step7 = 12;
        /// <summary>
        /// Left alone by the constructor; BusyLight.SetDefaultVolume replaces it with 25 or 75
        /// after construction.
        /// </summary>
        internal int default_volume = 75;

        internal BusylightDefaults(BusylightBrigthness brightness)
        {
            switch (brightness)
            {
                // Normal roughly halves the High values, so busy red 100 becomes 50, but the
                // missed-alert blue stays at 100.
                case BusylightBrigthness.Normal:
                    this.default_busy_red = 50;
                    this.default_free_green = 50;
                    this.default_ringing_blue = 50;
                    this.default_IMAlert_blue = 50;
                    this.default_missedConversationAlert_blue = 100;
                    this.default_away_red = 18;
                    this.default_away_green = 16;
                    this.default_dnd_red = 40;
                    this.default_dnd_green = 1;
                    this.default_dnd_blue = 60;
                    this.default_busyincall_red = 50;
                    // The seven pulse steps rise to the busyincall red value and fall again: 7,
                    // 21, 36, 50, 36, 21, 10, peaking at 50.
                    this.default_busyincall_step1 = 7;
                    this.default_busyincall_step2 = 21;
                    this.default_busyincall_step3 = 36;
                    this.default_busyincall_step4 = 50;
                    this.default_busyincall_step5 = 36;
                    this.default_busyincall_step6 = 21;
                    this.default_busyincall_step7 = 10;
                    break;
                // Low roughly quarters the High values: busy red is 25, the pulse steps peak at
                // 25, and the missed-alert blue is 50.
                case BusylightBrigthness.Low:
                    this.default_busy_red = 25;
                    this.default_free_green = 25;
                    this.default_ringing_blue = 25;
                    this.default_IMAlert_blue = 25;
                    this.default_missedConversationAlert_blue = 50;
                    this.default_away_red = 9;
                    this.default_away_green = 8;
                    this.default_dnd_red = 20;
                    this.default_dnd_green = 1;
                    this.default_dnd_blue = 30;
                    this.default_busyincall_red = 25;
                    this.default_busyincall_step1 = 3;
                    this.default_busyincall_step2 = 10;
                    this.default_busyincall_step3 = 18;
                    this.default_busyincall_step4 = 25;
                    this.default_busyincall_step5 = 18;
                    this.default_busyincall_step6 = 10;
                    this.default_busyincall_step7 = 5;
                    break;
                // High and any other enum value land here, restoring the initializer values.
                default:
                    this.default_busy_red = 100;
                    this.default_free_green = 100;
                    this.default_ringing_blue = 100;
                    this.default_IMAlert_blue = 100;
                    this.default_missedConversationAlert_blue = 100;
                    this.default_away_red = 100;
                    this.default_away_green = 100;
                    this.default_dnd_red = 67;
                    this.default_dnd_green = 2;
                    this.default_dnd_blue = 100;
                    this.default_busyincall_red = 100;
                    this.default_busyincall_step1 = 4;
                    this.default_busyincall_step2 = 40;
                    this.default_busyincall_step3 = 85;
                    this.default_busyincall_step4 = 100;
                    this.default_busyincall_step5 = 85;
                    this.default_busyincall_step6 = 45;
                    this.default_busyincall_step7 = 12;
                    break;
            }
        }
    }
}
