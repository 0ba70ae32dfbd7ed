/*
 * Starts the program as a user would: the main window serves a GET until closed, a second start is
 * refused while the single-instance mutex is held, and default brightness and volume follow the
 * light model and the registry setting.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Zentadex.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainFormListsTheLightAndServesAGetLightUntilClosed()
        {
            // With the variable unset the one light stub-0 is attached.
            Environment.SetEnvironmentVariable("BUSYLIGHT_STUB_DEVICES", null);
            BLProperties.http_port = TestSupport.FreePort();
            var output = TestSupport.CaptureOutput();
            string url = "http://localhost:" + BLProperties.http_port + "/?action=light&red=100";

            var form = new frmBusylightMain();
            form.Show();
            Assert.Equal(new[] { "stub-0" }, ((ListBox)form.Controls["lstDevices"]).Items.Cast<string>());
            Assert.Equal("{ \"response\": \"OK\"}", TestSupport.Send("GET", url).body);
            Assert.Contains("stub-0: Light red 100, green 0, blue 0", output.ToString());

            form.Close();
            // Closing the window stops the server, so no response comes back and Send throws.
            Assert.Throws<WebException>(() => TestSupport.Send("GET", url));
        }

        [Fact]
        public void SecondStartIsRefusedWithAMessage()
        {
            // Holding this named mutex makes the entry point find another instance running.
            using (new Mutex(true, "DF2EB36F-9A02-4A69-A8F7-F49C188DC471"))
            {
                var shown = new System.Collections.Generic.List<string>();
                // The entry point blocks while its message box is open, so a UI timer closes every
                // open form after 500 ms and records its type and title.
                var timer = new System.Windows.Forms.Timer { Interval = 500 };
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                    {
                        shown.Add(box.GetType().Name + ": " + box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                typeof(frmBusylightMain).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
                Assert.Equal(new[] { "MessageBoxForm: Busylight HTTP" }, shown);
            }
        }

        /// <summary>
        /// No setting gives Normal on a regular light and High on an Omega, whose volume is 25
        /// either way; the DWORD 2 gives Low, Low's value in BusylightBrigthness.
        /// </summary>
        [Theory]
        [InlineData(null, "stub-0", "Normal", 75)]
        [InlineData(null, "Omega-1", "High", 25)]
        [InlineData(2, "Omega-1", "Low", 25)]
        public void ResetDevicePicksBrightnessAndVolume(int? setting, string light, string brightness, int volume)
        {
            TestSupport.Devices(light);
            var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Busylight");
            if (setting.HasValue) key.SetValue("DefaultBrightness", setting.Value, Microsoft.Win32.RegistryValueKind.DWord);
            try
            {
                var busyLight = new BusyLight(null);
                // Only the choices made in the constructor are checked, so the lights are detached
                // at once.
                busyLight.Detach();
                Assert.Equal(brightness, busyLight.selectedBrightness.ToString());
                Assert.Equal(volume, busyLight.defaultvalues.default_volume);
            }
            finally
            {
                // DeleteValue with false does not throw when the value is absent, so rows without
                // a setting clean up too.
                key.DeleteValue("DefaultBrightness", false);
            }
        }
    }
}
