/*
 * Starts the program by running MainForm's message loop on a single-threaded apartment thread, as
 * Windows Forms requires.
 */
using System;
using System.Windows.Forms;
namespace Dorrenia
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
