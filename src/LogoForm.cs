/*
 * Shows a borderless black 600 by 300 window, centred, with the logo zoomed to fit and no taskbar
 * button, and closes it after two seconds. The constructor starts a timer whose first tick stops
 * it and sets DialogResult to OK, which ends a ShowDialog call on this form.
 */
using System;
using System.Windows.Forms;
namespace Dorrenia
{
	public class LogoForm : Form
	{
		private System.Windows.Forms.Timer close_timer = new System.Windows.Forms.Timer();

		public LogoForm()
		{
			this.BackColor = System.Drawing.Color.Black;
			this.BackgroundImage = global::Dorrenia.Properties.Resources.dorrenia_logo_l;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.ClientSize = new System.Drawing.Size(600, 300);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

			close_timer.Interval = 2000;
			close_timer.Tick += new System.EventHandler(this.close_timer_Tick);
			close_timer.Start();
		}

		private void close_timer_Tick(object sender, EventArgs e)
		{
			close_timer.Stop();
			this.DialogResult = DialogResult.OK;
		}
	}
}
