namespace Zentadex
{
    partial class frmBusylightMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblConnectedDevices = new System.Windows.Forms.Label();
            this.lstDevices = new System.Windows.Forms.ListBox();
            this.lblError = new System.Windows.Forms.Label();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.SuspendLayout();
            // 
            // lblConnectedDevices
            // 
            this.lblConnectedDevices.AutoSize = true;
            this.lblConnectedDevices.Location = new System.Drawing.Point(12, 9);
            this.lblConnectedDevices.Name = "lblConnectedDevices";
            // 
            // lstDevices
            // 
            this.lstDevices.Location = new System.Drawing.Point(12, 30);
            this.lstDevices.Name = "lstDevices";
            this.lstDevices.Size = new System.Drawing.Size(360, 95);
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.Location = new System.Drawing.Point(12, 131);
            this.lblError.Name = "lblError";
            // 
            // notifyIcon
            // 
            this.notifyIcon.Visible = true;
            // 
            // frmBusylightMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 155);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.lstDevices);
            this.Controls.Add(this.lblConnectedDevices);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmBusylightMain";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmBusylightMain_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblConnectedDevices;
        private System.Windows.Forms.ListBox lstDevices;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.NotifyIcon notifyIcon;
    }
}
