/*
 * Checks that AllPnPEntities returns one entry per device ID line, keeps each ID as written, and
 * parses the hex digits after VID_ and PID_. The IDs go into pnp_devices.txt in a new temporary
 * working directory, and the old directory is restored in finally.
 */
using System;
using System.IO;
using Xunit;

namespace Dorrenia.Tests
{
	public class USBClassTests
	{
		[Fact]
		public void ListsEveryEntityWithTheIdsOfItsDeviceId()
		{
			string oldDir = Environment.CurrentDirectory;
			Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			try
			{
				File.WriteAllText("pnp_devices.txt", "USB\\VID_0A12&PID_4007\\10090\nUSB\\VID_046D&PID_C52B\\5&1A2B\n");
				var entities = USBClass.AllPnPEntities;
				Assert.Equal(2, entities.Count);
				Assert.Equal("USB\\VID_0A12&PID_4007\\10090", entities[0].PNPDeviceID);
				// 2578 and 16391 are 0x0A12 and 0x4007 written in decimal.
				Assert.Equal(2578, entities[0].VendorID);
				Assert.Equal(16391, entities[0].ProductID);
				Assert.Equal(0x046D, entities[1].VendorID);
				Assert.Equal(0xC52B, entities[1].ProductID);
			}
			finally
			{
				Environment.CurrentDirectory = oldDir;
			}
		}
	}
}
