/*
 * Starts the application. It stores a screen-size class and the OS in the settings store, checks
 * that the resource folder holds the main form files, and then picks the user's word file. A
 * command-line argument is taken first, a StudyUsr.dat in the data path overrides it, and the
 * current folder and then roaming AppData are tried next. If none is found, bootstrap dialogs
 * create a new word file. The file must be writable before it is loaded and a day-named backup
 * taken, and after the main menu closes the "ApplicationExit" command runs behind a wait popup.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace DorteTec
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			VisualBasicCompat.Randomize();

			// Classes 1 to 5 grow with the working area, which is the screen minus the taskbar.
			// Width and height must both reach a threshold, and each later test overwrites the
			// earlier ones. Example: a 1366x728 area passes 800x600 but fails 1024x768 on height,
			// so the class is 2.
			int screenclass = 1;

			if (Screen.PrimaryScreen.WorkingArea.Width >= 800)
				if (Screen.PrimaryScreen.WorkingArea.Height >= 600)
					screenclass = 2;

			if (Screen.PrimaryScreen.WorkingArea.Width >= 1024)
				if (Screen.PrimaryScreen.WorkingArea.Height >= 768)
					screenclass = 3;

			if (Screen.PrimaryScreen.WorkingArea.Width >= 1280)
				if (Screen.PrimaryScreen.WorkingArea.Height >= 1024)
					screenclass = 4;

			if (Screen.PrimaryScreen.WorkingArea.Width >= 1600)
				if (Screen.PrimaryScreen.WorkingArea.Height >= 1200)
					screenclass = 5;

			AppCore.SetIniVal("ScreenResolution", screenclass.ToString());

			if (FilePaths.IsLinux == false)
			{
				// Keeps only major.minor of the version, so "10.0.19045.0" becomes "10.0" and is
				// stored as the number 10.
				string osversion = StringSplitter.GetItem(Environment.OSVersion.Version.ToString(), ".", 0) + "." + StringSplitter.GetItem(Environment.OSVersion.Version.ToString(), ".", 1);
				AppCore.WinVer = VisualBasicCompat.CDbl(osversion);
			}

			if (FilePaths.exists("mypaths.dat"))
			{
				AppCore.loadFile(FilePaths.PathFix("mypaths.dat"), false, true);
				clsTextCommand.DoTextCommand(null, "reloadglobals");
			}
			else {
				// Without mypaths.dat, resources default to the res folder beside the executable.
				AppCore.respath = Path.GetDirectoryName(Application.ExecutablePath) + FilePaths.slash + "res";
			}

			// Both files are required; startup stops with a message if either is missing.
			if (!FilePaths.exists(AppCore.respath + "\\frm\\MainMenu.frm")
				|| !FilePaths.exists(AppCore.respath + "\\frm\\about.txt"))
			{
				VisualBasicCompat.MsgBox(ThemeUtil.GetTrans("SystemFilesMissing", "System Files Not Found! Please read instructions and reinstall", false));
				return;
			}

			if (FilePaths.IsLinux)
			{
				if (Environment.OSVersion.Version.Major >= 10) // MAC OS
					AppCore.SetIniVal("OS", "osx", true);
				else
					AppCore.SetIniVal("OS", "linux", true);
			}
			else
				AppCore.SetIniVal("OS", "windows", true);


			AppCore.WordFile = ""; // trick to find bootstrap

			// Check for parameters (drag and dropped word file);
			string[] arg = System.Environment.GetCommandLineArgs();
			if (arg != null)
			{
				// Index 0 is the program path, so the scan starts at 1. Any argument containing
				// "safe" in any letter case sets safe mode, and otherwise the last remaining
				// argument becomes the word file.
				for (int i = 1; i <= arg.GetUpperBound(0); i++)
				{
					if (arg[i].ToLower().Contains("safe"))
					{
						AppCore.safety = 1;
					}
					else
					{
						AppCore.WordFile = arg[i];
					}
				}
			}

			// A StudyUsr.dat in the data path replaces even a file given on the command line. The
			// later checks run only while no file has been chosen.
			if (AppCore.datapath.Length > 0)
			{
				if (FilePaths.exists(AppCore.datapath + FilePaths.slash + "StudyUsr.dat"))
				{
					AppCore.WordFile = FilePaths.addslash(AppCore.datapath) + "StudyUsr.dat";
				}
			}

			if (AppCore.WordFile == "")
			{
				if (FilePaths.exists("StudyUsr.dat"))
				{
					AppCore.WordFile = "StudyUsr.dat";
				}
			}

			if (AppCore.WordFile == "")
			{
				if (FilePaths.exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\DorteTec\\StudyUsr.dat"))
				{
					AppCore.WordFile = FilePaths.PathFix(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\DorteTec\\StudyUsr.dat");
				}
			}

			// The first dialog must leave BootStrapLanguage set, and an empty value ends the
			// program. Its answers then select the language-specific dialog and the config files
			// written into the new word file.
			if (AppCore.WordFile == "") // new user bootstrap;
			{
				new frmInstantForm(AppCore.respath + "\\frm\\BootStrap.FRM").ShowDialog();
				string language = AppCore.GetIniVal("BootStrapLanguage", "");
				if (language == "")
				{
					return;
				}
			
				new frmInstantForm(AppCore.respath + "\\frm\\BootStrap_" + language + ".frm").ShowDialog();

				string NewPath = AppCore.GetIniVal("BootStrapSavePath", "");
				string useexamples = AppCore.GetIniVal("BootStrapDefaultWords", "");
				string studylanguage = AppCore.GetIniVal("BootStrapStudyLanguage", "");

				// A data path takes priority, and "program" gives the bare relative name
				// StudyUsr.dat. Any other answer creates DorteTec and its Bak subfolder under
				// roaming AppData.
				if(AppCore.datapath != "")
				{
					NewPath = AppCore.datapath;
					NewPath = FilePaths.addslash(NewPath) + "StudyUsr.dat";
				}
				else if (NewPath == "program")
				{
					NewPath = "StudyUsr.dat";
				}
				else {
					string bspath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
					bspath = FilePaths.addslash(bspath)+ "DorteTec";
					Directory.CreateDirectory(bspath);
					Directory.CreateDirectory(FilePaths.addslash(bspath) + "Bak");
					NewPath = FilePaths.addslash(bspath) + "StudyUsr.dat";
				}
			
				AppCore.AppendFile(AppCore.respath + "\\cfg\\BootstrapLearn" + studylanguage + ".cfg", NewPath, false);
				AppCore.AppendFile(AppCore.respath + "\\cfg\\BootstrapNative" + language + ".cfg", NewPath, true);

				if (useexamples == "yes")
				{
					AppCore.AppendFile(AppCore.respath + "\\cfg\\BootstrapWordlist.csv", NewPath, true);

				}

				AppCore.WordFile = NewPath;
			}

			if (!FilePaths.exists(AppCore.WordFile))
			{
				ThemeUtil.ErrNotFound(AppCore.WordFile);
				Application.Exit();
				return;
			}

			// Both the file and its folder must be writable, because scores are saved back into
			// this file and backups are written beside it.
			if (new FileInfo(AppCore.WordFile).IsReadOnly)
			{
				VisualBasicCompat.MsgBox(AppCore.WordFile + ThemeUtil.GetTrans("isreadonly", " is read only, Must be writable", false));
				return;
			}

			DirectoryInfo diwordfile = new DirectoryInfo(new FileInfo(AppCore.WordFile).Directory.ToString());
			// A folder's attributes always hold Directory too, so only the ReadOnly flag is tested.
			if ((diwordfile.Attributes & FileAttributes.ReadOnly) != 0)
			{
				VisualBasicCompat.MsgBox(AppCore.WordFile + ThemeUtil.GetTrans("folderisreadonly", " is in a read only folder, Must be writable", false));
				return;
			}

			AppCore.loadFile(AppCore.WordFile, false, false);
			if (AppCore.MaxData == -1)
				AppCore.AddFilePoint("WRD");

			// Backups happen only when a Bak folder already exists next to the word file. The name
			// uses the day of the month, so the 5th of any month yields Day_5.bak.
			string bkfolder = new FileInfo(AppCore.WordFile).Directory.ToString() + "\\Bak";
			if (Directory.Exists(bkfolder))
			{
				DateTime dt = DateTime.Now;
				string dayname = "Day_" + dt.Day;
				AppCore.savescores(bkfolder + "\\" + dayname + ".bak");
			}

			clsTextCommand.DoTextCommand(null, "reloadglobals");

			// Blocks until the main menu closes; the lines after it run at shutdown.
			Application.Run(new frmInstantForm(AppCore.respath + FilePaths.slash + "frm" + FilePaths.slash + "MainMenu.frm"));

			TextBox box = null;
			// The popup is shown and refreshed before the exit command so its wait message is
			// painted while that command runs.
			Form pframe = VisualBasicCompat.PopForm(AppCore.version, "Please Wait.. Saving", "nobuttons", ref box);
			pframe.Show();
			pframe.Refresh();
			clsTextCommand.DoTextCommand(null, "ApplicationExit");
			pframe.Close();

			return;
		}
	}
}
