/*
 * Runs the main window on a free port. One test attaches a second light while the window is open
 * and checks that it is listed and shows the last command; the other takes the port first and
 * checks that the window shows the server's error and still lists the light.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Zentadex.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void AttachedLightShowsTheLastCommandAndIsListed()
        {
            string file = TestSupport.Devices("light-a");
            BLProperties.http_port = TestSupport.FreePort();
            var output = TestSupport.CaptureOutput();
            var form = new frmBusylightMain();
            form.Show();
            try
            {
                TestSupport.Send("POST", "http://localhost:" + BLProperties.http_port + "/", "{\"action\":\"Light\",\"parameter\":\"{\\\"BlueRgbValue\\\":30}\"}");
                // The SDK rereads the file about once a second and raises the change on its timer
                // thread; the window replays the last command on light-b and posts the list
                // refresh to the UI thread.
                File.AppendAllLines(file, new[] { "light-b" });
                var list = (ListBox)form.Controls["lstDevices"];
                // BeginInvoke needs this thread's messages pumped, hence DoEvents, waiting at most
                // 10 seconds for both lights.
                for (var until = DateTime.Now.AddSeconds(10); list.Items.Count < 2 && DateTime.Now < until; Thread.Sleep(50))
                {
                    Application.DoEvents();
                }
                Assert.Equal(new[] { "light-a", "light-b" }, list.Items.Cast<string>());
                Assert.Contains("light-b: Light red 0, green 0, blue 30", output.ToString());
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void TakenPortIsToldInTheWindowAndTheProgramGoesOn()
        {
            Environment.SetEnvironmentVariable("BUSYLIGHT_STUB_DEVICES", null);
            var blocker = new TcpListener(IPAddress.Loopback, 0);
            blocker.Start();
            // A loopback listener already holding the port makes the server fail to start; OnError
            // is raised inside the form's constructor and http_enabled ends false.
            BLProperties.http_port = ((IPEndPoint)blocker.LocalEndpoint).Port;
            Exception raised = null;
            Action<Exception> seen = e => raised = e;
            HttpServer.HttpServer.OnError += seen;
            try
            {
                var form = new frmBusylightMain();
                form.Show();
                Assert.NotNull(raised);
                Assert.False(BLProperties.http_enabled);
                Assert.Equal(raised.Message, form.Controls["lblError"].Text);
                Assert.Equal(new[] { "stub-0" }, ((ListBox)form.Controls["lstDevices"]).Items.Cast<string>());
                form.Close();
            }
            finally
            {
                HttpServer.HttpServer.OnError -= seen;
                // http_enabled and OnError are shared statics, so both are restored for later
                // tests.
                BLProperties.http_enabled = true;
                blocker.Stop();
            }
        }
    }
}
