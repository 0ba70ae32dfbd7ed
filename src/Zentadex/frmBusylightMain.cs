/*
 * The program's main window. It makes BusyLight, hands its SDK object to BLProperties, starts the
 * HTTP server and lists the attached lights; closing it stops the server and detaches the device.
 */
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
            BLProperties.busylight = busyLight.busylight;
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

        private void frmBusylightMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.httpServer?.Stop();
            busyLight.Detach();
        }
    }
}
