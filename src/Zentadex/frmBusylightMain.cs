/*
 * The program's main window. It makes BusyLight, hands its SDK object to BLProperties, starts the
 * HTTP server, lists the attached lights and tells why the server could not start; closing it
 * stops the server and detaches the device.
 */
using System;
using System.Windows.Forms;

namespace Zentadex
{
    public partial class frmBusylightMain : Form
    {
        internal BusyLight busyLight;

        public frmBusylightMain()
        {
            this.InitializeComponent();
            this.Text = this.notifyIcon.Text = LocalizationUtil.GetLocString(LocalizationUtil.LocString.Software_found_header);
            this.Icon = this.notifyIcon.Icon = Properties.Resources.bl;
            this.lblConnectedDevices.Text = LocalizationUtil.GetLocString(LocalizationUtil.LocString.ConnectedDevices);

            busyLight = new BusyLight(this);
            busyLight.BusyLightChanged += this.busyLight_BusyLightChanged;
            BLProperties.busylight = busyLight.busylight;
            HttpServer.HttpServer.OnError += this.httpServer_OnError;
            if (BLProperties.http_enabled)
            {
                Program.httpServer = new HttpServer.HttpServer("http://+:" + BLProperties.http_port + "/");
            }
            this.ShowDevices();
        }

        private void ShowDevices()
        {
            this.lstDevices.Items.Clear();
            foreach (var device in BLProperties.busylight.GetAttachedBusylightDeviceList())
            {
                this.lstDevices.Items.Add(device.HIDDevicePath);
            }
        }

        /// <summary>
        /// Raised on the SDK's thread when a light is attached or removed: the last command shows
        /// again on the lights now attached, and the list is refreshed on the UI thread.
        /// </summary>
        private void busyLight_BusyLightChanged(object sender, EventArgs e)
        {
            BusylightManager.BusylightManager.SynchronizeLight();
            this.BeginInvoke(new MethodInvoker(this.ShowDevices));
        }

        private void httpServer_OnError(Exception e)
        {
            this.lblError.Text = e.Message;
        }

        private void frmBusylightMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.httpServer?.Stop();
            busyLight.Detach();
        }
    }
}
