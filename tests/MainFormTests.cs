/*
 * Each test builds a Headset and drives MainForm through its Plug, Tick, Click, Answer and Flasher
 * calls. It then asserts which panels show and what the labels, buttons and the written
 * DORRENIA_Panda.bin hold. Flasher takes a shell script whose output, waits and exit set up
 * progress, errors and hangs. Tests given Headset.Server() expect firmware to be found; the rest
 * expect network or download errors.
 */
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Dorrenia.Tests
{
	public class MainFormTests
	{
		[Fact]
		public void StartsOnTheConnectPanelAfterTheSplash()
		{
			using (Headset h = new Headset())
			{
				Assert.Equal(FormBorderStyle.FixedDialog, h.Form.FormBorderStyle);
				Assert.True(h.Shows("connect_panel"));
				Assert.False(h.Shows("update_panel") || h.Shows("proc_panel") || h.Shows("finish_panel"));
			}
		}

		[Fact]
		public void PluggedHeadsetShowsItsVersionAndUnpluggedGoesBack()
		{
			using (Headset h = new Headset())
			{
				// A plugged 10090 shows as the current version. Without Headset.Server(), reset
				// stays disabled and the network error is shown.
				h.Plug("10090");
				h.Tick();
				Assert.True(h.Shows("update_panel"));
				Assert.False(h.Shows("connect_panel"));
				Assert.Equal("Current Version:10090", h.Get<Label>("lb_curversion").Text);
				Assert.False(h.Get<Button>("bt_reset").Enabled);
				Assert.Equal("Error:Can not get firmware file at network.", h.Get<Label>("lb_errormsg").Text);

				// After Plug(null) and another tick, the connect panel is expected again.
				h.Plug(null);
				h.Tick();
				Assert.True(h.Shows("connect_panel"));
				Assert.False(h.Shows("update_panel"));
			}
		}

		[Fact]
		public void OlderFirmwareThanTheServersOffersTheUpdate()
		{
			using (Headset h = new Headset(Headset.Server()))
			{
				// Against the server, 10090 counts as older and the update is offered. In the next
				// test, 10091 counts as up to date: update is disabled and reset is enabled.
				h.Plug("10090");
				h.Tick();
				Assert.True(h.Shows("update_panel"));
				Assert.True(h.Shows("update_available"));
				Assert.False(h.Shows("update_uptodate"));
				Assert.True(h.Get<Button>("bt_update").Enabled);
			}
		}

		[Fact]
		public void TheServersFirmwareIsUpToDate()
		{
			using (Headset h = new Headset(Headset.Server()))
			{
				h.Plug("10091");
				h.Tick();
				Assert.True(h.Shows("update_uptodate"));
				Assert.False(h.Shows("update_available"));
				Assert.False(h.Get<Button>("bt_update").Enabled);
				Assert.True(h.Get<Button>("bt_reset").Enabled);
			}
		}

		[Fact]
		public void UpdateFlashesTheNewestFirmwareAndFinishes()
		{
			using (Headset h = new Headset(Headset.Server()))
			{
				h.Flasher();
				h.Plug("10090");
				h.Tick();
				h.Click("bt_update");
				Assert.True(h.Shows("proc_panel"));
				var seen = new System.Collections.Generic.HashSet<string>();
				Headset.Until(() =>
				{
					seen.Add(h.Shows("lb_rebooting") ? "rebooting" : h.Get<Label>("lbPercent").Text);
					return h.Shows("finish_panel");
				}, 40);
				Assert.Contains(seen, text => text.EndsWith("%") && text != "0%" && text != "100%");
				Assert.Contains("rebooting", seen);
				Assert.Equal(File.ReadAllBytes(Path.Combine(Headset.Stubs, "firmware", "DORRENIA_Panda_v1.0.0.91.bin")), File.ReadAllBytes("DORRENIA_Panda.bin"));
			}
			// a fractional percent where the decimal separator is a comma
			CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
			try
			{
				using (Headset h = new Headset(Headset.Server()))
				{
					// The script prints 40.4% and then sleeps, so under de-DE the label is
					// expected to read 40%, with rebooting not shown.
					h.Flasher("read answer\necho '40.4% completed'\nexec sleep 30\n");
					h.Plug("10090");
					h.Tick();
					h.Click("bt_update");
					Headset.Until(() => h.Get<Label>("lbPercent").Text == "40%", 5);
					Assert.False(h.Shows("lb_rebooting"));
				}
			}
			finally
			{
				CultureInfo.DefaultThreadCurrentCulture = null;
			}
		}

		[Fact]
		public void ResetAnsweredOkFlashesTheOldFirmware()
		{
			using (Headset h = new Headset(Headset.Server()))
			{
				h.Flasher();
				h.Plug("10091");
				h.Tick();
				// The value Answer returns is called after the click and must give the question
				// text that was answered.
				var asked = h.Answer(DialogResult.OK);
				h.Click("bt_reset");
				Assert.Equal("Current version will revert back to 10090?", asked());
				Headset.Until(() => h.Shows("finish_panel"));
				Assert.Equal(File.ReadAllBytes(Path.Combine(Headset.Stubs, "firmware", "headphones", "panda", "d0", "DORRENIA_Panda_v1.0.0.90.bin")), File.ReadAllBytes("DORRENIA_Panda.bin"));
			}
		}

		[Fact]
		public void ResetCancelledLeavesTheUpdatePanel()
		{
			using (Headset h = new Headset(Headset.Server()))
			{
				h.Flasher();
				h.Plug("10091");
				h.Tick();
				// Cancelling the question must keep the up-to-date update panel and write no
				// DORRENIA_Panda.bin.
				h.Answer(DialogResult.Cancel);
				h.Click("bt_reset");
				Assert.True(h.Shows("update_panel"));
				Assert.True(h.Shows("update_uptodate"));
				Assert.False(File.Exists("DORRENIA_Panda.bin"));
			}
		}

		/// <summary>
		/// The failure tests below share this helper. It clicks, waits until the error label holds
		/// exactly the expected text, then requires the update panel with that label visible.
		/// </summary>
		private static void UpdateFails(Headset h, string button, string error)
		{
			h.Click(button);
			Headset.Until(() => h.Get<Label>("lb_errormsg").Text == error);
			Assert.True(h.Shows("update_panel"));
			Assert.True(h.Get<Label>("lb_errormsg").Visible);
		}

		[Fact]
		public void HeadsetGoneWhenFlashingStartsIsNotResponding()
		{
			using (Headset h = new Headset(Headset.Server()))
			{
				h.Flasher();
				h.Plug("10090");
				h.Tick();
				// Plug(null) comes after the tick but before the click, so the update starts with
				// no device.
				h.Plug(null);
				UpdateFails(h, "bt_update", "Error:Device is not responding (reset the device and retry).");
			}
			// the flasher's error as its last line before it exits
			using (Headset h = new Headset(Headset.Server()))
			{
				// The script's own line lacks the "Error:" prefix and the closing full stop, yet
				// the same label text as in the unplugged case is expected.
				h.Flasher("read answer\necho 'Error running upgradebin command: Device is not responding (reset the device and retry)'\n");
				h.Plug("10090");
				h.Tick();
				UpdateFails(h, "bt_update", "Error:Device is not responding (reset the device and retry).");
			}
		}

		[Fact]
		public void NoFlasherFailsTheUpdate()
		{
			using (Headset h = new Headset(Headset.Server()))
			{
				// Without a Flasher call, the update is expected to fail with the generic message.
				h.Plug("10090");
				h.Tick();
				UpdateFails(h, "bt_update", "Error:Update device firmware failed. Try again.");
			}
		}

		[Fact]
		public void FlasherEndingUnder94IsRunTwiceThenFails()
		{
			using (Headset h = new Headset(Headset.Server()))
			{
				// Each run appends a line to runs, prints 50%, then waits on a key after the pause
				// prompt. Two lines in runs show the flash was started twice before the
				// not-finished error.
				h.Flasher("read answer\necho run >> runs\necho '50% completed'\necho pause\necho 'Press any key to continue . . .'\nread key\n");
				h.Plug("10090");
				h.Tick();
				UpdateFails(h, "bt_update", "Error:Update device firmware not finish. Try again.");
				Assert.Equal(2, File.ReadAllLines("runs").Length);
			}
		}

		[Fact]
		public void ResetWithoutTheServerFailsTheDownload()
		{
			// Without Headset.Server(), the reset's download must fail with the wifi message.
			using (Headset h = new Headset())
			{
				h.Flasher();
				h.Plug("10091");
				h.Tick();
				h.Answer(DialogResult.OK);
				UpdateFails(h, "bt_reset", "Error:Download device firmware failed. Please check your wifi.");
			}
		}

		[Fact]
		public void ClosingStopsTheFlasher()
		{
			using (Headset h = new Headset(Headset.Server()))
			{
				// exec keeps the shell's process ID, so pid holds the sleeping process's ID. After
				// bt_cancel disposes the form, that process must be gone, or show an empty /proc
				// cmdline as a Linux zombie does.
				h.Flasher("read answer\necho $$ > pid\nexec sleep 60\n");
				h.Plug("10090");
				h.Tick();
				h.Click("bt_update");
				Headset.Until(() => File.Exists("pid") && File.ReadAllText("pid").Trim().Length > 0);
				int pid = int.Parse(File.ReadAllText("pid").Trim());
				h.Click("bt_cancel");
				Assert.True(h.Form.IsDisposed);
				Headset.Until(() => !File.Exists("/proc/" + pid + "/cmdline") || File.ReadAllText("/proc/" + pid + "/cmdline") == "", 5);
			}
		}

		[Fact]
		public void TheLogoShowsTheVersion()
		{
			using (Headset h = new Headset())
			{
				var said = h.Answer(DialogResult.OK);
				// Clicking pictureBox1 is expected to show "Version 1.6", answered with OK.
				h.Click("pictureBox1");
				Assert.Equal("Version 1.6", said());
			}
		}
	}
}
