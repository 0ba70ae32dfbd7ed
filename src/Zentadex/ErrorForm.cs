/*
 * Shows an exception's message, source and stack trace on separate lines in one label; the single
 * button closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace Zentadex
{
    public partial class ErrorForm : Form
    {
        public ErrorForm(Exception ex)
        {
            this.InitializeComponent();
            this.label2.Text = ex.Message + Environment.NewLine + ex.Source + Environment.NewLine + ex.StackTrace;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
