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
				h.Plug("10090");
				h.Tick();
				Assert.True(h.Shows("update_panel"));
				Assert.False(h.Shows("connect_panel"));
				Assert.Equal("Current Version:10090", h.Get<Label>("lb_curverion").Text);
				Assert.False(h.Get<Button>("bt_reset").Enabled);
				Assert.Equal("Error:Can not get firmware file at network.", h.Get<Label>("lb_errormsg").Text);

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
	}
}
