/*
 * Lists every Plug and Play entity that a WMI Win32_PnPEntity query returns, with vendor and
 * product numbers cut from each device ID. Each read of AllPnPEntities runs a new query and builds
 * a fresh list. HexPart turns the four hex digits after "VID_" or "PID_" into an int, and gives 0
 * when the ID lacks them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Management;
using System.Text.RegularExpressions;
namespace Dorrenia
{
	public class PnPEntityInfo
	{
		public String PNPDeviceID { get; set; }
		public int VendorID { get; set; }
		public int ProductID { get; set; }
	}

	public static class USBClass
	{
		//every Plug and Play device that WMI lists, e.g. USB\VID_0A12&PID_4007\10090
		public static List<PnPEntityInfo> AllPnPEntities
		{
			get
			{
				List<PnPEntityInfo> entities = new List<PnPEntityInfo>();
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity"))
				{
					foreach (ManagementObject entity in searcher.Get())
					{
						PnPEntityInfo info = new PnPEntityInfo();
						// For a missing or non-string property, `as` yields null; HexPart then
						// searches an empty string, so both IDs become 0.
						info.PNPDeviceID = entity["PNPDeviceID"] as String;
						info.VendorID = HexPart(info.PNPDeviceID, "VID_");
						info.ProductID = HexPart(info.PNPDeviceID, "PID_");
						entities.Add(info);
					}
				}
				return entities;
			}
		}

		private static int HexPart(String deviceId, String prefix)
		{
			// Only the first match counts, and it takes exactly four hex digits, so
			// USB\VID_046D&PID_C52B\5&1A2B gives 0x046D = 1133 and 0xC52B = 50475; the trailing
			// 1A2B is skipped because it has no prefix.
			Match m = Regex.Match(deviceId ?? "", prefix + "([0-9A-Fa-f]{4})");
			return m.Success ? int.Parse(m.Groups[1].Value, NumberStyles.HexNumber) : 0;
		}
	}
}
