/*
 * Lets tests run MainForm against a headset that exists only as a line in pnp_devices.txt. Each
 * Headset switches into a fresh temporary working directory, points both firmware URL variables at
 * a local address, shows the form and returns once its connect timer is enabled. Tests then write
 * device lines with Plug, place upgrade.bat with Flasher, and reach private handlers and fields by
 * reflection. Until pumps window messages, so form timers keep firing while a test waits. Dispose
 * closes the form and restores the previous directory, but leaves WorkDir on disk.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Dorrenia.Tests
{
	// Runs MainForm as Program.Main does, in a working directory of its own, with the stand-in
	// headset listed in pnp_devices.txt and the firmware addresses pointed at this machine.
	public class Headset : IDisposable
	{
		public const string Device = @"USB\VID_0A12&PID_4007\";
		/// <summary>
		/// A random name gives each instance its own pnp_devices.txt and upgrade.bat.
		/// </summary>
		public readonly string WorkDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string oldDir = Environment.CurrentDirectory;
		public MainForm Form;

		public Headset(string serverUrl = null)
		{
			Directory.CreateDirectory(WorkDir);
			Environment.CurrentDirectory = WorkDir;
			// Without a server URL, the address uses a port found free, and no server is started
			// on it.
			string url = serverUrl ?? "http://127.0.0.1:" + FreePort();
			Environment.SetEnvironmentVariable("FW_REMOTE_URL", url + "/panda_firmware");
			Environment.SetEnvironmentVariable("FW_RESET_REMOTE_URL", url + "/headphones/panda/d0/DORRENIA_Panda_v1.0.0.90.bin");
			Form = new MainForm();
			Form.Show();
			// Throws TimeoutException if the timer is not enabled within 20 seconds.
			Until(() => Get<System.Windows.Forms.Timer>("connect_timer").Enabled);
		}

		public static readonly string Stubs = FindStubs(AppDomain.CurrentDomain.BaseDirectory);
		private static string server;

		private static string FindStubs(string dir)
		{
			// Walks up from the base directory. TrimEnd('/') keeps a trailing slash from returning
			// the same directory. If no stubs directory exists, the root yields null and
			// Path.Combine throws.
			return Directory.Exists(Path.Combine(dir, "stubs")) ? Path.Combine(dir, "stubs") : FindStubs(Path.GetDirectoryName(dir.TrimEnd('/')));
		}

		// the firmware-server stand-in serving stubs/firmware, started once for all tests
		public static string Server()
		{
			// Later calls, from any instance, reuse the first server's URL.
			if (server == null)
			{
				int port = FreePort();
				Process python = Process.Start(new ProcessStartInfo("python3", Path.Combine(Stubs, "firmware_server.py") + " " + port) { UseShellExecute = false, RedirectStandardError = true });
				python.BeginErrorReadLine();
				EventHandler stop = (s, e) => { if (!python.HasExited) python.Kill(); };
				AppDomain.CurrentDomain.DomainUnload += stop;
				AppDomain.CurrentDomain.ProcessExit += stop;
				// Returns once a TCP connection succeeds, meaning the script is listening.
				Until(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } });
				server = "http://127.0.0.1:" + port;
			}
			return server;
		}

		public static int FreePort()
		{
			// Port 0 lets the OS pick a port. It is released again so the caller can bind it.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public void Plug(string version)
		{
			// The root line is always written. A null version writes no headset line, which reads
			// as unplugged; version "x" adds Device + "x".
			File.WriteAllText("pnp_devices.txt", @"ROOT\HTREE\ROOT\0" + "\n" + (version == null ? "" : Device + version + "\n"));
		}

		// the flasher stand-in from stubs/, or a script of the test's own, as upgrade.bat in the working directory
		public void Flasher(string script = null)
		{
			if (script == null)
				File.Copy(Path.Combine(Stubs, "upgrade.bat"), "upgrade.bat");
			else
				File.WriteAllText("upgrade.bat", "#!/bin/sh\n" + script);
			// Without the execute bit, the script could not be run.
			Process.Start("chmod", "+x upgrade.bat").WaitForExit();
		}

		public void Click(string button)
		{
			// For example, Click("ok") invokes private ok_Click with Form as sender.
			Call(button + "_Click", Form, EventArgs.Empty);
		}

		// answers the next message box with the given button; returns what it said, once answered
		public Func<string> Answer(DialogResult answer)
		{
			string text = null;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			// Ticks only while messages are pumped. Any open form other than the main one is taken
			// as the message box, and setting its DialogResult closes it.
			timer.Tick += (s, e) =>
			{
				foreach (Form box in Application.OpenForms)
				{
					if (box != Form)
					{
						timer.Stop();
						text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
						box.DialogResult = answer;
						break;
					}
				}
			};
			timer.Start();
			// Yields null until a box has been answered.
			return () => text;
		}

		public void Tick()
		{
			Call("connect_timer_Tick", Form, EventArgs.Empty);
		}

		public T Get<T>(string field)
		{
			// An unknown field name makes GetField return null, so GetValue throws
			// NullReferenceException.
			return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		public object Call(string method, params object[] args)
		{
			return typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);
		}

		public bool Shows(string panel)
		{
			return Get<Control>(panel).Visible;
		}

		// pumps the window's messages, so that its timer ticks, until the condition holds
		public static void Until(Func<bool> condition, int seconds = 20)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!condition())
			{
				if (DateTime.Now > end)
					throw new TimeoutException();
				// Without DoEvents, timer ticks and message boxes would never run.
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		public void Dispose()
		{
			Form.Close();
			Form.Dispose();
			Environment.CurrentDirectory = oldDir;
		}
	}
}
