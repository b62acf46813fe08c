using System;
using System.IO;

namespace DynamicLink
{
	public static class Launcher
	{
		/// <summary>
		/// The full path of documentation\index.xml in the folder that holds the program.
		/// </summary>
		public static string FindHelpFiles()
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "documentation", "index.xml");
		}
	}
}
