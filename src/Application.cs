/*
 * Loads the help index into HelpManager at startup and stores the first command-line argument
 * under APPLICATION, both for the main window to read.
 */
using DynamicLink;
using System;
using System.IO;
using System.Windows;

namespace Help
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		protected override void OnStartup(StartupEventArgs e)
		{
			try
			{
				var indexfile = Launcher.FindHelpFiles();
				if (File.Exists(indexfile))
				{
					HelpSystem.HelpManager.Load(indexfile);
				}
				else
				{
					Properties["ERROR"] = new Exception("Could not find index file documentation\\index.xml.");
				}
			}
			catch (Exception exc)
			{
				// A load failure is stored under ERROR rather than rethrown, so the window still
				// opens and can report it.
				Properties["ERROR"] = exc;
			}

			if (e.Args.Length != 0)
			{
				Properties["APPLICATION"] = e.Args[0];
			}

			base.OnStartup(e);
		}		
	}
}
