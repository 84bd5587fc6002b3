// Stand-in for System.Management (WMI), which Mono leaves unimplemented: only the members that
// USBClass calls. It answers Win32_PnPEntity, the one class asked for, from pnp_devices.txt in the
// working directory, one PNPDeviceID a line, read afresh at every query; no file means no devices.
using System;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
	public class ManagementObjectSearcher : IDisposable
	{
		private const string DevicesFile = "pnp_devices.txt";

		public ManagementObjectSearcher(string queryString)
		{
		}

		public ManagementObjectCollection Get()
		{
			ManagementObjectCollection entities = new ManagementObjectCollection();
			if (File.Exists(DevicesFile))
			{
				foreach (string line in File.ReadAllLines(DevicesFile))
				{
					if (line.Trim().Length > 0)
						entities.Add(new ManagementObject(line.Trim()));
				}
			}
			return entities;
		}

		public void Dispose()
		{
		}
	}

	public class ManagementObjectCollection : List<ManagementObject>
	{
	}

	public class ManagementObject
	{
		private readonly string pnpDeviceId;

		public ManagementObject(string pnpDeviceId)
		{
			this.pnpDeviceId = pnpDeviceId;
		}

		public object this[string propertyName]
		{
			get { return propertyName == "PNPDeviceID" ? pnpDeviceId : null; }
		}
	}
}
