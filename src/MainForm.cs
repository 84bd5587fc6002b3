/*
 * Drives a wizard-style firmware updater for one USB device, moving through four panels: connect,
 * update, progress and finish. A one-second UI timer polls the enumerated PnP entities, reads the
 * device's version from its device ID, and compares it with a version parsed from the file name
 * that the firmware URL redirects to. Clicking update or reset deletes the old local file and
 * starts a worker thread. That thread downloads the image, runs a batch script and turns the
 * script's output lines into a percentage and an error code. The worker and the timer share only
 * the fields `cur_proc_percent`, `error_code` and `isFinish`; the timer reads them on each tick to
 * redraw the chart, show errors or switch panels.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using System.Threading;
using System.Windows.Forms;
namespace Dorrenia
{
	public class MainForm : Form
	{
		/// <summary>
		/// True while a reset is running. It makes `DownloadFWFile` fetch the reset URL, and it
		/// selects the "Reset" wording of the -3 message.
		/// </summary>
		private bool isReset = false;
		private int cur_step = 0;   //  0:connect  1:update 2:progress 3:finish
		private bool isConnect = false;
		private const int ERROR_FILE_NOT_FOUND = 2;
		private const int ERROR_ACCESS_DENIED = 5;
		private int cur_proc_percent = 0;
		private int count_per_94 = 0;
		/// <summary>
		/// Besides the codes above, the worker sets 1 once the download is done and flashing
		/// starts. It sets -3 when a retried run still ends below 94 percent, and -4 when the
		/// script reports a non-responding device. Zero means no pending state.
		/// </summary>
		private int error_code = 0;  //-1:upgradebin error
                                     //-2:download xxxx.bin error
        private bool isFinish = false;
		/// <summary>
		/// Allows exactly one automatic rerun of `UpdateFW`. It is cleared again when the second
		/// run also falls short.
		/// </summary>
		private int retry_count = 0;     //error retry count

        private IContainer components;

        /// <summary>
        /// The environment variables override the default URLs. Only the file name at the end of
        /// the final, post-redirect URL is used for version comparison.
        /// </summary>
        private String FW_remoteUrl = Environment.GetEnvironmentVariable("FW_REMOTE_URL") ?? "https://firmware.example/panda_firmware";
        private String FW_filename = "DORRENIA_Panda.bin";
        private String FW_reset_remoteUrl = Environment.GetEnvironmentVariable("FW_RESET_REMOTE_URL") ?? "https://firmware.example/headphones/panda/d0/DORRENIA_Panda_v1.0.0.90.bin";

		private String FW_version = "V00000";
		/// <summary>
		/// One shared Process instance is reused for every run. `closeProcess` kills it before a
		/// new run starts and again when the form closes.
		/// </summary>
		private Process process = new System.Diagnostics.Process();

		public MainForm()
		{
			this.InitializeComponent();
			initUI();
		}
		private void MainForm_Load(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// The four panels are stacked at the same spot just below the 108-pixel header, so only
		/// their visibility, set by `ShowPanel`, decides which screen shows.
		/// </summary>
		private void initUI()
		{

			cur_step = 0;
			img_download.Visible = true;
			img_update.Visible = false;
			lb_rebooting.Visible = false;
			this.ShowPanel(cur_step);

			connect_panel.Location = new Point(0, 109);
			update_panel.Location = new Point(0, 109);
			proc_panel.Location = new Point(0, 109);
			finish_panel.Location = new Point(0, 109);

			lb_curversion.Text = "";
		}

		/// <summary>
		/// Device polling begins only if the logo dialog returns OK. Otherwise the timer never
		/// starts and the connect panel stays up.
		/// </summary>
		private void MainForm_Shown(object sender, EventArgs e)
		{
			LogoForm frmLogo = new LogoForm();
			if (frmLogo.ShowDialog() == DialogResult.OK)
			{
				//修改錶單框線
				FormBorderStyle = FormBorderStyle.FixedDialog;
                //得到USB的資訊
                connect_timer.Start();
			}
		}
		/// <summary>
		/// Every case hides all but one panel, and unknown steps fall to the connect panel.
		/// Entering step 2 also resets the progress captions to the download image. The step is
		/// stored last, so the timer's branching follows whatever was shown.
		/// </summary>
		private void ShowPanel(int step)
		{
			switch (step)
			{
				case 0:
				default:
					{
						connect_panel.Visible = true;
						update_panel.Visible = false;
						proc_panel.Visible = false;
						finish_panel.Visible = false;
					}
					break;
				case 1:
					{

						connect_panel.Visible = false;
						update_panel.Visible = true;
						proc_panel.Visible = false;
						finish_panel.Visible = false;

					}
					break;
				case 2:
					{
						img_download.Visible = true;
						img_update.Visible = false;
						lb_rebooting.Visible = false;

                        connect_panel.Visible = false;
						update_panel.Visible = false;
						proc_panel.Visible = true;
						finish_panel.Visible = false;

					}
					break;
				case 3:
					{
						connect_panel.Visible = false;
						update_panel.Visible = false;
						proc_panel.Visible = false;
						finish_panel.Visible = true;
					}
					break;
			}
			this.cur_step = step;
		}
		/// <summary>
		/// Runs on the UI thread every 1000 ms. While on the progress panel it turns the worker's
		/// shared state into UI. A negative error code shows its message, zeroes the chart and
		/// returns to the update panel. Because that changes the step away from 2, each failure is
		/// shown once, and `error_code` stays set until the next click clears it.
		/// </summary>
		private void connect_timer_Tick(object sender, EventArgs e)
		{
            CheckDeviceIsLive();

			//process udpate
			if (cur_step == 2)
			{
				if (this.error_code == -1)
				{//Error:Update device firmware failed. Try again.
                    lb_errormsg.Visible = true;
					lb_errormsg.Text = "Error:Update device firmware failed. Try again.";
					cur_proc_percent = 0;
					this.DrawPieChart(cur_proc_percent);
                    this.ShowPanel(1);
					return;
				}
                if (this.error_code == -2)
                {//Error:Download device firmware failed. Try again.
                    lb_errormsg.Visible = true;
                    lb_errormsg.Text = "Error:Download device firmware failed. Please check your wifi.";
                    cur_proc_percent = 0;
                    this.DrawPieChart(cur_proc_percent);
                    this.ShowPanel(1);
                    return;
                }
                if (this.error_code == -3)
                {//Error:Update device firmware not end. Try again.
                    lb_errormsg.Visible = true;
                    if (this.isReset)
                    {
                        lb_errormsg.Text = "Error:Reset device firmware not finish. Try again.";
                    }
                    else
                    {
                        lb_errormsg.Text = "Error:Update device firmware not finish. Try again.";
                    }

                    cur_proc_percent = 0;
                    this.DrawPieChart(cur_proc_percent);
                    this.ShowPanel(1);
                    return;
                }
                if (this.error_code == -4)
                {//Error:Device is not responding (reset the device and retry).
                    lb_errormsg.Visible = true;
                    lb_errormsg.Text = "Error:Device is not responding (reset the device and retry).";
                    cur_proc_percent = 0;
                    this.DrawPieChart(cur_proc_percent);
                    this.ShowPanel(1);
                    return;
                }
                if (this.error_code == -5)
                {//Your FW version is up to date.
                    lb_errormsg.Visible = true;
                    lb_errormsg.Text = "Your FW version is up to date.";
                    cur_proc_percent = 0;
                    this.DrawPieChart(cur_proc_percent);
                    this.ShowPanel(1);
                    return;
                }
                if (this.error_code == -6)
                {//Error:Can not get fiemware file at network.
                    lb_errormsg.Visible = true;
                    lb_errormsg.Text = "Error:Can not get fiemware file at network.";
                    cur_proc_percent = 0;
                    this.DrawPieChart(cur_proc_percent);
                    this.ShowPanel(1);
                    return;
                }
				// Atomically swaps 1 for 0 so the "download done, now updating" caption change
				// happens on a single tick, even though the worker thread writes the same field.
				if (Interlocked.CompareExchange(ref error_code, 0, 1) == 1)
				{
					img_download.Visible = false;
                    img_update.Visible = true;
					lb_rebooting.Visible = false;
                    DrawPieChart(1);
                }
				// From 94 percent on, both stage images are hidden and only the rebooting notice
				// shows.
				if (cur_proc_percent >= 94)
				{
					img_download.Visible = false;
					img_update.Visible = false;
					lb_rebooting.Visible = true;
					count_per_94++;
				}

				lb_errormsg.Visible = false;
				lb_errormsg.Text = "";

				DrawPieChart(cur_proc_percent);

				// Here 160 lies outside the chart's 0–100 range. In practice the panel switches to
				// finish when the worker sets `isFinish`.
				if (cur_proc_percent >= 160 || this.isFinish == true)
				{
					img_download.Visible = true;
					img_update.Visible = false;
					lb_rebooting.Visible = false;
					this.ShowPanel(3);
				}
			}
		}
		/// <summary>
		/// Scans every entity on each tick. An entity counts only if its ID contains the product
		/// segment and both numeric IDs match. The version shown is the text after the last
		/// backslash of that ID, so an ID ending in "\10090" yields "10090".
		/// </summary>
		private void CheckDeviceIsLive()
		{
            bool isHasDevice = false;
			foreach (PnPEntityInfo pnp in USBClass.AllPnPEntities)
            {
                if(pnp.PNPDeviceID != null && pnp.PNPDeviceID.Contains("PID_4007\\") )
                {
          
                    if (pnp.PNPDeviceID != null && pnp.PNPDeviceID.Contains("PID_4007\\") && pnp.ProductID == 16391 && pnp.VendorID == 2578)
                    {
                        try
                        {
                            isConnect = true;
                            isHasDevice = true;
                            String v= pnp.PNPDeviceID.Substring(pnp.PNPDeviceID.LastIndexOf("\\") + 1).Trim();
                            if(v != null && v.Length >0)
                            {
                                FW_version = v;
                                lb_curversion.Text = "Current Version:" + FW_version;
                            }
                        }
                        catch (Exception ex)
                        {
                        
                        }
                    }
                }
                
            }


            if (!isHasDevice)
                isConnect = false;

            // On disconnect, the update panel falls back to connect, while the finish panel stays.
            // A running update on step 2 is not interrupted here.
            if(isConnect == false)
			{
				if(this.cur_step == 1 || this.cur_step == 3)
				{
					if(this.cur_step != 3)
                        this.ShowPanel(0);
				}
			}
			else
			{
				// The first tick that sees the device on the connect panel runs the network
				// version check synchronously on the UI thread, then shows the update panel.
				if(isConnect == true && this.cur_step ==0)
				{
					CheckVersion();
                    this.ShowPanel(1);
				}
			}
			// Reset is disabled when the device already reports the version the reset prompt
			// names.
			if (FW_version == "10090")
				this.bt_reset.Enabled = false;
			else
				this.bt_reset.Enabled = true;

		}

        /// <summary>
        /// While the query runs, only the "checking" image shows and update is disabled.
        /// Afterwards, an equal version shows "up to date", while a different one enables update. A
        /// null or blank result shows the network error and leaves update disabled.
        /// </summary>
        private void CheckVersion()
		{
			this.bt_update.Enabled = false;
			this.update_available.Visible = false;
			this.update_uptodate.Visible = false;
			this.update_update.Visible = true;

			String fileversion = DownloadFWFileAndGetFileVersion();
			if (fileversion != null && fileversion.Trim().Length > 0)
			{
				Console.WriteLine("fileversion:" + fileversion);
				Console.WriteLine("FW_version:" + FW_version);
				if (fileversion == FW_version)
				{
					this.bt_update.Enabled = false;
					this.update_available.Visible = false;
					this.update_uptodate.Visible = true;
					this.update_update.Visible = false;
				}
				else
				{
					this.bt_update.Enabled = true;
					this.update_available.Visible = true;
					this.update_uptodate.Visible = false;
					this.update_update.Visible = false;
				}
            }
			else
			{
				lb_errormsg.Visible = true;
				lb_errormsg.Text = "Error:Can not get firmware file at network.";
			}
		}

        /// <summary>
        /// The version is queried again at click time. If it now matches the device, no update
        /// starts, and the screen switches to "up to date" instead.
        /// </summary>
        private void bt_update_Click(object sender, EventArgs e)
		{
			this.isReset = false;
			String fileversion = DownloadFWFileAndGetFileVersion();
			if (fileversion != null && fileversion.Trim().Length > 0)
			{
				Console.WriteLine("fileversion:" + fileversion);
				Console.WriteLine("FW_version:" + FW_version);
                if (fileversion == FW_version)
				{
					this.bt_update.Enabled = false;
					this.update_available.Visible = false;
					this.update_uptodate.Visible = true;
					this.update_update.Visible = false;
				}
				else
				{
					lb_errormsg.Visible = false;
					lb_errormsg.Text = "";
					error_code = 0;
					this.ShowPanel(2);
					this.start_update();
				}
			}
			else
			{
				lb_errormsg.Visible = true;
				lb_errormsg.Text = "Error:Can not get firmware file at network.";
			}

		}
		/// <summary>
		/// Only writes each entry of the named event log to the console. It changes no state.
		/// </summary>
		private void getFWVersionByLog()
		{
			EventLog eventLog= new EventLog();
			eventLog.Log = "Microsoft-Windows-Kernel-PnP";
			
			foreach (EventLogEntry entry in eventLog.Entries)
			{
				Console.WriteLine("entry.Message==>" + entry.Message + "<==");
				Console.WriteLine("entry.EventID==>" + entry.EventID + "<==");
			}

		}
		private void bt_cancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Values from 0 to 100 split the doughnut into filled and remaining parts. For example, 42
		/// gives 42 filled, 58 black and the label "42%". Anything outside that range, such as 160
		/// or -1, draws 0%.
		/// </summary>
		private void DrawPieChart(int value)
		{
			int first = 0;
			int second = 100;

			if (value >= 0 && value <= 100)
			{
				first = value;
				second = 100 - value;
			}
			this.lbPercent.Text = first + "%";

			this.chart1.Series[0].Points[0].YValues = new double[] { first };
			this.chart1.Series[0].Points[1].YValues = new double[] { second };
		}


		/// <summary>
		/// A leftover local file is deleted first. If the file is locked, the IOException is
		/// ignored and the download later overwrites it. The counters and chart are zeroed before
		/// the worker thread starts, so the timer never sees a stale percentage.
		/// </summary>
		private void start_update()
		{
			try
			{//file in use error
				if (System.IO.File.Exists(this.FW_filename))
				{
					System.IO.File.Delete(FW_filename);
				}
			}
			catch (System.IO.IOException e)
			{
			}
			count_per_94 = 0;
			this.isFinish = false;

			this.cur_proc_percent = 0;
			this.DrawPieChart(cur_proc_percent);

			closeProcess();
			Thread th = new Thread(this.UpdateFW);
			th.Start();
		}
		/// <summary>
		/// Kill throws if the process was never started or has already exited. That exception is
		/// swallowed, so this is safe to call at any time.
		/// </summary>
		private void closeProcess()
		{
			try
			{
				if (process != null)
				{
					Console.Write("kill...");
					process.Kill();
				}
			}
			catch (Exception ex)
			{
			}
		}
		/// <summary>
		/// Writes to the relative `FW_filename`, which is the process working directory. Success is
		/// judged by the file existing afterwards, and any exception yields false.
		/// </summary>
		private bool DownloadFWFile(bool isReset = false)
		{
			try
			{
				using (WebClient httpFile = new WebClient())
				{
					String download_file = isReset?this.FW_reset_remoteUrl: this.FW_remoteUrl;
					httpFile.DownloadFile(download_file, this.FW_filename);
				}
                if (System.IO.File.Exists(this.FW_filename))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex) {

                Console.WriteLine("DownloadFWFile error:" + ex.Message);
              return false;
			}
	}
        /// <summary>
        /// Fetches only the response to learn the redirected URL, without downloading the image.
        /// The last path segment is uppercased and stripped of the prefix, dots and "BIN". For
        /// example, ".../X_v1.0.0.90.bin" with the expected prefix becomes "10090", which matches
        /// the device ID's format. Any failure returns null.
        /// </summary>
        private String DownloadFWFileAndGetFileVersion()
        {
            try
            {
                WebRequest request = WebRequest.Create(this.FW_remoteUrl);
                request.Credentials = CredentialCache.DefaultCredentials;
                WebResponse response = request.GetResponse();

                Console.WriteLine("==>" + response.ResponseUri.AbsoluteUri);
                Console.WriteLine("==>" + response.ResponseUri.LocalPath);
                String uri = response.ResponseUri.AbsoluteUri;
                String filename = uri.Substring(uri.LastIndexOf("/") + 1).ToUpper();
                Console.WriteLine("uri:" + uri);
                Console.WriteLine("filename:" + filename);
                response.Close();

                filename = filename.Replace("DORRENIA_Panda_v".ToUpper(), "");
                filename = filename.Replace(".", "");
                filename = filename.Replace("BIN", "");
                Console.WriteLine("filename:" + filename);
                return filename;
            }
            catch (Exception ex)
            {

                Console.WriteLine("DownloadFWFile error:" + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Same lookup against the reset URL, but it returns the uppercased file name without
        /// stripping it.
        /// </summary>
        private String DownloadResetFWFileAndGetFileVersion()
		{
			try
			{
				WebRequest request = WebRequest.Create(this.FW_reset_remoteUrl);
				request.Credentials = CredentialCache.DefaultCredentials;
				WebResponse response = request.GetResponse();
				Console.WriteLine("==> reset " + response.ResponseUri.AbsoluteUri);
				Console.WriteLine("==> reset " + response.ResponseUri.LocalPath);
				String uri = response.ResponseUri.AbsoluteUri;
                String filename = uri.Substring(uri.LastIndexOf("/") + 1).ToUpper();
				Console.WriteLine("uri:" + uri);
				Console.WriteLine("filename:" + filename);
				response.Close();
				return filename;
			}
			catch (Exception ex)
			{

                Console.WriteLine("DownloadFWFile reset error:" + ex.Message);
				return null;
			}
		}
        /// <summary>
        /// Runs on the worker thread and communicates only through the shared fields. The script
        /// gets "Y" on stdin, and stdout is read line by line until it closes, a "pause" line
        /// appears or a non-responding error appears.
        /// </summary>
        private void UpdateFW()
		{
			try
			{
                if (!DownloadFWFile(isReset))
				{
					error_code = -2;
					return;
				}
				// Signals the timer to switch to the update caption (see the CompareExchange in
				// `connect_timer_Tick`).
				error_code = 1;
				process.Close();
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.CreateNoWindow = true;
				process.StartInfo.RedirectStandardInput = true;
				process.StartInfo.RedirectStandardOutput = true;
				process.StartInfo.RedirectStandardError = false;
				process.StartInfo.FileName = "upgrade.bat";
				process.Start();
				process.StandardInput.WriteLine("Y");
				process.StandardInput.AutoFlush = false;

				StreamReader SOUT = process.StandardOutput;
				String line = SOUT.ReadLine();
				while (line != null)
				{
					if (!string.IsNullOrEmpty(line))
					{
                        Console.WriteLine("=>" + line);
						// The text before the first "%" is parsed with the invariant culture and
						// rounded. For example, "42.4% completed" gives 42, and "0% completed" is
						// raised to 1.
						if (line.Contains("% completed"))
						{
							int start = 0;
							int end = line.IndexOf("%");
							String r = line.Substring(start, end);
							if (isNumber(r))
							{
								int p = int.Parse(Math.Round(double.Parse(r, System.Globalization.CultureInfo.InvariantCulture)).ToString());
								if (p <= 0)
									p = 1;
								this.cur_proc_percent = p;
							}
						}
						if (line.Contains("upgradebin succeeded"))
						{
							this.cur_proc_percent = 100;
						}
						if (line.Contains("reboot"))
						{
							//reboot
							cur_proc_percent = 100;
						}
						if (line.Contains("Error running upgradebin command: Device is not responding (reset the device and retry)"))
						{
							//device is not right  
							error_code = -4;
							closeProcess();
							break;
						}
						// A "pause" line marks the script's end. A newline answers it so the
						// script can exit, and error code 0 lets the completion check below decide
						// the outcome.
						if (line.Contains("pause"))
						{
							this.process.StandardInput.WriteLine("\n");
							error_code = 0;
							break;
						}
						Console.WriteLine(line);
					}
					line = SOUT.ReadLine();
				}
				SOUT.Close();

                Console.WriteLine("Reader end");

                if (process != null)
				{
					process.Close();
				}

                Console.WriteLine("process.Close");
                Console.WriteLine("cur_proc_percent:" + cur_proc_percent);
                Console.WriteLine("error_code:" + error_code);

                // A clean end below 94 percent reruns the whole download and flash once by
                // recursion. A second shortfall sets -3. At 94 or more, `isFinish` tells the timer
                // to show the finish panel.
                if (this.error_code == 0)
				{
					//finish 94
					if (this.cur_proc_percent < 94)
					{
						if (this.retry_count == 0)
						{
							this.retry_count++;
							this.UpdateFW();
						}
						else
						{
							this.retry_count = 0;
							this.error_code = -3;
						}
					}
					else
					{
						this.isFinish = true;
						this.error_code = 0;
						closeProcess();
						Console.Write("finish...");
					}
				}
			}
			catch (Win32Exception e)
			{
				if (e.NativeErrorCode == ERROR_FILE_NOT_FOUND)
				{
					Console.WriteLine(e.Message + ". 檢查檔案路徑.");
				}
				else if (e.NativeErrorCode == ERROR_ACCESS_DENIED)
				{
					Console.WriteLine(e.Message + ". 你沒有許可權操作檔案.");
				}
				this.error_code = -1;
				closeProcess();
                Console.WriteLine("Win32Exception:" + e.Message);
			}
		}

		/// <summary>
		/// Uses the invariant culture so "37.5" parses with a dot on any system locale.
		/// </summary>
		private bool isNumber(string text)
		{
			try
			{
				Double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
				return true;
			}
			catch (Exception ex) //catch exception
			{
				return false;
			}
		}
		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{

		}
		/// <summary>
		/// Kills a still-running script so it does not outlive the window.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			closeProcess();
		}

		private void bt_back_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// MouseMove sets the same hover image because MouseHover fires only after the pointer
		/// rests. Leave restores the normal image.
		/// </summary>
		private void bt_update_MouseHover(object sender, EventArgs e)
		{
			this.bt_update.Image = global::Dorrenia.Properties.Resources.btn_update_1;

		}

		private void bt_update_MouseLeave(object sender, EventArgs e)
		{
			this.bt_update.Image = global::Dorrenia.Properties.Resources.btn_update_0;
		}

		private void bt_cancel_MouseHover(object sender, EventArgs e)
		{
			this.bt_cancel.Image = global::Dorrenia.Properties.Resources.btn_exit_1;
		}

		private void bt_cancel_MouseLeave(object sender, EventArgs e)
		{
			this.bt_cancel.Image = global::Dorrenia.Properties.Resources.btn_exit_0;
		}

		private void bt_update_MouseMove(object sender, MouseEventArgs e)
		{
			this.bt_update.Image = global::Dorrenia.Properties.Resources.btn_update_1;
		}

		private void bt_cancel_MouseMove(object sender, MouseEventArgs e)
		{
			this.bt_cancel.Image = global::Dorrenia.Properties.Resources.btn_exit_1;
		}

		private void pictureBox1_Click(object sender, EventArgs e)
		{
			MessageBox.Show("Version 1.6" );
		}
		public void saveToLogFile(String log)
		{
		}

		/// <summary>
		/// After confirmation, this follows the same path as an update, but the set `isReset` makes
		/// the worker download the reset image. No version comparison is made first.
		/// </summary>
		private void bt_reset_Click(object sender, EventArgs e)
		{
			String reset_warning_msg = "Current version will revert back to 10090?";
			if (MessageBox.Show(reset_warning_msg, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
			{
				this.isReset = true;
				lb_errormsg.Visible = false;
				lb_errormsg.Text = "";
				error_code = 0;
				this.ShowPanel(2);
				this.start_update();
			}
		}

		private void bt_reset_MouseHover(object sender, EventArgs e)
		{
			this.bt_reset.Image = global::Dorrenia.Properties.Resources.btn_reset_1;
		}

		private void bt_reset_MouseLeave(object sender, EventArgs e)
		{
			this.bt_reset.Image = global::Dorrenia.Properties.Resources.btn_reset_0;
		}

		private void bt_reset_MouseMove(object sender, MouseEventArgs e)
		{
			this.bt_reset.Image = global::Dorrenia.Properties.Resources.btn_reset_1;
		}

		private PictureBox pictureBox1;
		private Panel panel1;
		private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
		private Panel proc_panel;
		private Label lbPercent;
		private Panel connect_panel;
		/// <summary>
		/// Ticks every 1000 ms on the UI thread. It starts from `MainForm_Shown`.
		/// </summary>
		private System.Windows.Forms.Timer connect_timer;
		private Panel update_panel;
		private Button bt_cancel;
		private Button bt_update;
		private Panel finish_panel;
		private Button bt_back;
		private Label lb_errormsg;
		private PictureBox p0_title_img;
		private PictureBox pictureBox3;
		private PictureBox update_available;
		private PictureBox img_download;
		private PictureBox pictureBox5;
		private PictureBox img_update;
		private Label lb_curversion;
		private PictureBox update_uptodate;
		private PictureBox update_update;
		private Label lb_rebooting;
		private Button bt_reset;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls. The chart holds exactly two doughnut points, the colored progress
		/// and the black remainder, starting at 270 degrees. `DrawPieChart` rewrites them by index
		/// 0 and 1, so the order they are added in matters.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();

			System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();

			System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint2 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(50D, 75D);

			System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint3 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(50D, 25D);

			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));

			this.panel1 = new System.Windows.Forms.Panel();

			this.p0_title_img = new System.Windows.Forms.PictureBox();

			this.pictureBox1 = new System.Windows.Forms.PictureBox();

			this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();

			this.proc_panel = new System.Windows.Forms.Panel();

			this.lb_rebooting = new System.Windows.Forms.Label();

			this.img_download = new System.Windows.Forms.PictureBox();

			this.img_update = new System.Windows.Forms.PictureBox();

			this.lbPercent = new System.Windows.Forms.Label();

			this.connect_panel = new System.Windows.Forms.Panel();

			this.pictureBox3 = new System.Windows.Forms.PictureBox();

			this.connect_timer = new System.Windows.Forms.Timer(this.components);

			this.update_panel = new System.Windows.Forms.Panel();

			this.bt_reset = new System.Windows.Forms.Button();

			this.update_update = new System.Windows.Forms.PictureBox();

			this.update_uptodate = new System.Windows.Forms.PictureBox();

			this.lb_curversion = new System.Windows.Forms.Label();

			this.update_available = new System.Windows.Forms.PictureBox();

			this.lb_errormsg = new System.Windows.Forms.Label();

			this.bt_cancel = new System.Windows.Forms.Button();

			this.bt_update = new System.Windows.Forms.Button();

			this.finish_panel = new System.Windows.Forms.Panel();

			this.pictureBox5 = new System.Windows.Forms.PictureBox();

			this.bt_back = new System.Windows.Forms.Button();

			this.panel1.SuspendLayout();

			((System.ComponentModel.ISupportInitialize)(this.p0_title_img)).BeginInit();

			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();

			((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();

			this.proc_panel.SuspendLayout();

			((System.ComponentModel.ISupportInitialize)(this.img_download)).BeginInit();

			((System.ComponentModel.ISupportInitialize)(this.img_update)).BeginInit();

			this.connect_panel.SuspendLayout();

			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();

			this.update_panel.SuspendLayout();

			((System.ComponentModel.ISupportInitialize)(this.update_update)).BeginInit();

			((System.ComponentModel.ISupportInitialize)(this.update_uptodate)).BeginInit();

			((System.ComponentModel.ISupportInitialize)(this.update_available)).BeginInit();

			this.finish_panel.SuspendLayout();

			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();

			this.SuspendLayout();

			this.panel1.BackColor = System.Drawing.Color.Black;

			this.panel1.Controls.Add(this.p0_title_img);

			this.panel1.Controls.Add(this.pictureBox1);

			this.panel1.Location = new System.Drawing.Point(0, 0);

			this.panel1.Name = "panel1";

			this.panel1.Size = new System.Drawing.Size(900, 108);

			this.panel1.TabIndex = 1;

			this.p0_title_img.Image = global::Dorrenia.Properties.Resources.img_title;

			this.p0_title_img.InitialImage = global::Dorrenia.Properties.Resources.dorrenia_logo_l;

			this.p0_title_img.Location = new System.Drawing.Point(297, 36);

			this.p0_title_img.Name = "p0_title_img";

			this.p0_title_img.Size = new System.Drawing.Size(570, 35);

			this.p0_title_img.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;

			this.p0_title_img.TabIndex = 1;

			this.p0_title_img.TabStop = false;

			this.pictureBox1.Image = global::Dorrenia.Properties.Resources.dorrenia_logo_s;

			this.pictureBox1.InitialImage = global::Dorrenia.Properties.Resources.dorrenia_logo_l;

			this.pictureBox1.Location = new System.Drawing.Point(29, 36);

			this.pictureBox1.Name = "pictureBox1";

			this.pictureBox1.Size = new System.Drawing.Size(150, 35);

			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;

			this.pictureBox1.TabIndex = 0;

			this.pictureBox1.TabStop = false;

			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);

			// chart1

			this.chart1.BackColor = System.Drawing.Color.Transparent;

			chartArea1.BackColor = System.Drawing.Color.Transparent;

			chartArea1.Name = "ChartArea1";

			this.chart1.ChartAreas.Add(chartArea1);

			this.chart1.Location = new System.Drawing.Point(288, 15);

			this.chart1.Name = "chart1";

			series1.ChartArea = "ChartArea1";

			series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Doughnut;

			series1.Color = System.Drawing.Color.White;

			series1.CustomProperties = "DoughnutRadius=5, PieStartAngle=270";
			series1.IsVisibleInLegend = false;
			series1.Name = "Series1";
			dataPoint2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(207)))), ((int)(((byte)(65)))));
			dataPoint3.Color = System.Drawing.Color.Black;

			series1.Points.Add(dataPoint2);

			series1.Points.Add(dataPoint3);
			series1.ShadowOffset = 1;
			this.chart1.Series.Add(series1);
			this.chart1.Size = new System.Drawing.Size(323, 302);

			this.chart1.TabIndex = 5;

			this.chart1.Text = "pie_chart";

			// proc_panel

			this.proc_panel.Controls.Add(this.lb_rebooting);

			this.proc_panel.Controls.Add(this.img_download);

			this.proc_panel.Controls.Add(this.img_update);

			this.proc_panel.Controls.Add(this.lbPercent);

			this.proc_panel.Controls.Add(this.chart1);

			this.proc_panel.Location = new System.Drawing.Point(29, 348);

			this.proc_panel.Name = "proc_panel";

			this.proc_panel.Size = new System.Drawing.Size(900, 492);

			this.proc_panel.TabIndex = 6;

			// lb_rebooting

			this.lb_rebooting.Font = new System.Drawing.Font("Helvetica CE 55 Roman", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lb_rebooting.Location = new System.Drawing.Point(38, 344);

			this.lb_rebooting.Name = "lb_rebooting";

			this.lb_rebooting.Size = new System.Drawing.Size(846, 45);

			this.lb_rebooting.TabIndex = 13;

			this.lb_rebooting.Text = "Device(s) rebooting, waiting for 60 seconds...";

			this.lb_rebooting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			// img_download

			this.img_download.Image = global::Dorrenia.Properties.Resources._04_progress_text;

			this.img_download.InitialImage = global::Dorrenia.Properties.Resources.dorrenia_logo_l;

			this.img_download.Location = new System.Drawing.Point(290, 336);

			this.img_download.Name = "img_download";

			this.img_download.Size = new System.Drawing.Size(323, 68);

			this.img_download.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;

			this.img_download.TabIndex = 11;

			this.img_download.TabStop = false;

			// img_update

			this.img_update.Image = global::Dorrenia.Properties.Resources._05_progress_text;

			this.img_update.InitialImage = global::Dorrenia.Properties.Resources.dorrenia_logo_l;

			this.img_update.Location = new System.Drawing.Point(288, 336);

			this.img_update.Name = "img_update";

			this.img_update.Size = new System.Drawing.Size(323, 68);

			this.img_update.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

			this.img_update.TabIndex = 12;

			this.img_update.TabStop = false;

			// lbPercent

			this.lbPercent.Font = new System.Drawing.Font("Helvetica CE 55 Roman", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbPercent.Location = new System.Drawing.Point(373, 148);

			this.lbPercent.Name = "lbPercent";

			this.lbPercent.Size = new System.Drawing.Size(168, 45);

			this.lbPercent.TabIndex = 6;

			this.lbPercent.Text = "0%";

			this.lbPercent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			// connect_panel

			this.connect_panel.Controls.Add(this.pictureBox3);

			this.connect_panel.Location = new System.Drawing.Point(356, 124);

			this.connect_panel.Name = "connect_panel";

			this.connect_panel.Size = new System.Drawing.Size(900, 492);

			this.connect_panel.TabIndex = 7;

			// pictureBox3

			this.pictureBox3.Image = global::Dorrenia.Properties.Resources._02_connect_text;

			this.pictureBox3.InitialImage = global::Dorrenia.Properties.Resources.dorrenia_logo_l;

			this.pictureBox3.Location = new System.Drawing.Point(33, 58);

			this.pictureBox3.Name = "pictureBox3";

			this.pictureBox3.Size = new System.Drawing.Size(834, 372);

			this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;

			this.pictureBox3.TabIndex = 2;

			this.pictureBox3.TabStop = false;

			// connect_timer

			this.connect_timer.Interval = 1000;

			this.connect_timer.Tick += new System.EventHandler(this.connect_timer_Tick);

			// update_panel

			this.update_panel.Controls.Add(this.bt_reset);

			this.update_panel.Controls.Add(this.update_update);

			this.update_panel.Controls.Add(this.update_uptodate);

			this.update_panel.Controls.Add(this.lb_curversion);

			this.update_panel.Controls.Add(this.update_available);

			this.update_panel.Controls.Add(this.lb_errormsg);

			this.update_panel.Controls.Add(this.bt_cancel);

			this.update_panel.Controls.Add(this.bt_update);

			this.update_panel.Location = new System.Drawing.Point(44, 124);

			this.update_panel.Name = "update_panel";

			this.update_panel.Size = new System.Drawing.Size(900, 492);

			this.update_panel.TabIndex = 8;

			// bt_reset

			this.bt_reset.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));

			this.bt_reset.FlatAppearance.BorderSize = 0;

			this.bt_reset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;

			this.bt_reset.Font = new System.Drawing.Font("Helvetica", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bt_reset.ForeColor = System.Drawing.Color.White;

			this.bt_reset.Image = global::Dorrenia.Properties.Resources.btn_reset_0;

			this.bt_reset.Location = new System.Drawing.Point(315, 372);

			this.bt_reset.Name = "bt_reset";

			this.bt_reset.Size = new System.Drawing.Size(225, 56);

			this.bt_reset.TabIndex = 14;

			this.bt_reset.UseVisualStyleBackColor = false;

			this.bt_reset.Click += new System.EventHandler(this.bt_reset_Click);

			this.bt_reset.MouseLeave += new System.EventHandler(this.bt_reset_MouseLeave);

			this.bt_reset.MouseHover += new System.EventHandler(this.bt_reset_MouseHover);

			this.bt_reset.MouseMove += new System.Windows.Forms.MouseEventHandler(this.bt_reset_MouseMove);

			// update_update

			this.update_update.Image = global::Dorrenia.Properties.Resources._03_update_text3;

			this.update_update.InitialImage = global::Dorrenia.Properties.Resources.dorrenia_logo_l;

			this.update_update.Location = new System.Drawing.Point(31, 21);

			this.update_update.Name = "update_update";

			this.update_update.Size = new System.Drawing.Size(789, 122);

			this.update_update.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;

			this.update_update.TabIndex = 13;

			this.update_update.TabStop = false;

			// update_uptodate

			this.update_uptodate.Image = global::Dorrenia.Properties.Resources._03_update_text2;

			this.update_uptodate.InitialImage = global::Dorrenia.Properties.Resources.dorrenia_logo_l;

			this.update_uptodate.Location = new System.Drawing.Point(31, 21);

			this.update_uptodate.Name = "update_uptodate";

			this.update_uptodate.Size = new System.Drawing.Size(789, 122);

			this.update_uptodate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

			this.update_uptodate.TabIndex = 12;

			this.update_uptodate.TabStop = false;

			// lb_curversion

			this.lb_curversion.Cursor = System.Windows.Forms.Cursors.Arrow;

			this.lb_curversion.Font = new System.Drawing.Font("Helvetica CE 55 Roman", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lb_curversion.ForeColor = System.Drawing.Color.Black;

			this.lb_curversion.Location = new System.Drawing.Point(45, 171);

			this.lb_curversion.Name = "lb_curversion";

			this.lb_curversion.Size = new System.Drawing.Size(785, 33);

			this.lb_curversion.TabIndex = 11;

			this.lb_curversion.Text = "Current Version:1.0.0";

			// update_available

			this.update_available.Image = global::Dorrenia.Properties.Resources._03_update_text;

			this.update_available.InitialImage = global::Dorrenia.Properties.Resources.dorrenia_logo_l;

			this.update_available.Location = new System.Drawing.Point(33, 21);

			this.update_available.Name = "update_available";

			this.update_available.Size = new System.Drawing.Size(789, 122);

			this.update_available.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

			this.update_available.TabIndex = 10;

			this.update_available.TabStop = false;

			// lb_errormsg

			this.lb_errormsg.Cursor = System.Windows.Forms.Cursors.Arrow;

			this.lb_errormsg.Font = new System.Drawing.Font("Helvetica CE 55 Roman", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lb_errormsg.ForeColor = System.Drawing.Color.Red;

			this.lb_errormsg.Location = new System.Drawing.Point(52, 226);

			this.lb_errormsg.Name = "lb_errormsg";

			this.lb_errormsg.Size = new System.Drawing.Size(778, 64);

			this.lb_errormsg.TabIndex = 9;

			this.lb_errormsg.Text = "Update";

			this.lb_errormsg.Visible = false;

			// bt_cancel

			this.bt_cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(31)))), ((int)(((byte)(31)))));

			this.bt_cancel.FlatAppearance.BorderSize = 0;

			this.bt_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;

			this.bt_cancel.Font = new System.Drawing.Font("Helvetica", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bt_cancel.ForeColor = System.Drawing.Color.White;

			this.bt_cancel.Image = global::Dorrenia.Properties.Resources.btn_exit_0;

			this.bt_cancel.Location = new System.Drawing.Point(574, 372);

			this.bt_cancel.Name = "bt_cancel";

			this.bt_cancel.Size = new System.Drawing.Size(225, 56);

			this.bt_cancel.TabIndex = 8;

			this.bt_cancel.UseVisualStyleBackColor = false;

			this.bt_cancel.Click += new System.EventHandler(this.bt_cancel_Click);

			this.bt_cancel.MouseLeave += new System.EventHandler(this.bt_cancel_MouseLeave);

			this.bt_cancel.MouseHover += new System.EventHandler(this.bt_cancel_MouseHover);

			this.bt_cancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.bt_cancel_MouseMove);

			// bt_update

			this.bt_update.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(207)))), ((int)(((byte)(65)))));

			this.bt_update.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;

			this.bt_update.Cursor = System.Windows.Forms.Cursors.Default;

			this.bt_update.FlatAppearance.BorderSize = 0;

			this.bt_update.FlatStyle = System.Windows.Forms.FlatStyle.Flat;

			this.bt_update.Font = new System.Drawing.Font("Helvetica", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bt_update.Image = global::Dorrenia.Properties.Resources.btn_update_0;

			this.bt_update.Location = new System.Drawing.Point(49, 372);

			this.bt_update.Name = "bt_update";

			this.bt_update.Size = new System.Drawing.Size(225, 56);

			this.bt_update.TabIndex = 7;

			this.bt_update.UseVisualStyleBackColor = false;

			this.bt_update.Click += new System.EventHandler(this.bt_update_Click);

			this.bt_update.MouseLeave += new System.EventHandler(this.bt_update_MouseLeave);

			this.bt_update.MouseHover += new System.EventHandler(this.bt_update_MouseHover);

			this.bt_update.MouseMove += new System.Windows.Forms.MouseEventHandler(this.bt_update_MouseMove);

			// finish_panel

			this.finish_panel.Controls.Add(this.pictureBox5);

			this.finish_panel.Controls.Add(this.bt_back);

			this.finish_panel.Location = new System.Drawing.Point(274, 153);

			this.finish_panel.Name = "finish_panel";

			this.finish_panel.Size = new System.Drawing.Size(900, 492);

			this.finish_panel.TabIndex = 9;

			// pictureBox5

			this.pictureBox5.Image = global::Dorrenia.Properties.Resources._06_completed_text;

			this.pictureBox5.InitialImage = global::Dorrenia.Properties.Resources.dorrenia_logo_l;

			this.pictureBox5.Location = new System.Drawing.Point(33, 58);

			this.pictureBox5.Name = "pictureBox5";

			this.pictureBox5.Size = new System.Drawing.Size(769, 124);

			this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;

			this.pictureBox5.TabIndex = 8;

			this.pictureBox5.TabStop = false;

			// bt_back

			this.bt_back.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(207)))), ((int)(((byte)(65)))));

			this.bt_back.Font = new System.Drawing.Font("AkzidenzGrotesk", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bt_back.Image = global::Dorrenia.Properties.Resources.btn_exit_0;

			this.bt_back.Location = new System.Drawing.Point(676, 406);

			this.bt_back.Name = "bt_back";

			this.bt_back.Size = new System.Drawing.Size(192, 60);

			this.bt_back.TabIndex = 7;

			this.bt_back.UseVisualStyleBackColor = false;

			this.bt_back.Click += new System.EventHandler(this.bt_back_Click);

			// MainForm

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;

			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));

			this.ClientSize = new System.Drawing.Size(900, 600);

			this.Controls.Add(this.update_panel);

			this.Controls.Add(this.connect_panel);

			this.Controls.Add(this.proc_panel);

			this.Controls.Add(this.finish_panel);

			this.Controls.Add(this.panel1);

			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;

			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));

			this.MaximizeBox = false;

			this.MinimizeBox = false;

			this.Name = "MainForm";

			this.ShowIcon = false;

			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

			this.Text = "DORRENIA";

			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);

			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);

			this.Load += new System.EventHandler(this.MainForm_Load);

			this.Shown += new System.EventHandler(this.MainForm_Shown);

			this.panel1.ResumeLayout(false);

			((System.ComponentModel.ISupportInitialize)(this.p0_title_img)).EndInit();

			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();

			((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();

			this.proc_panel.ResumeLayout(false);

			((System.ComponentModel.ISupportInitialize)(this.img_download)).EndInit();

			((System.ComponentModel.ISupportInitialize)(this.img_update)).EndInit();

			this.connect_panel.ResumeLayout(false);

			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();

			this.update_panel.ResumeLayout(false);

			((System.ComponentModel.ISupportInitialize)(this.update_update)).EndInit();

			((System.ComponentModel.ISupportInitialize)(this.update_uptodate)).EndInit();

			((System.ComponentModel.ISupportInitialize)(this.update_available)).EndInit();

			this.finish_panel.ResumeLayout(false);

			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();

			this.ResumeLayout(false);

		}
	}
}
