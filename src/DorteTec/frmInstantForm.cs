/*
 * Builds a window from a form file, where lines tagged FRM-V1 describe the layout and all other
 * lines are read as word data. The window starts transparent and fades in to its loaded opacity
 * when shown. On closing it fades out and records which group boxes are collapsed. Commands raised
 * by the layout go through DoTextCommand, which handles prefixed and save/close commands before
 * passing the text to the global command handler and then to this window's EventOccured
 * subscribers.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace DorteTec
{
	public class frmInstantForm : Form
	{
		InstantForm ifrm;
		public event InstantFormEventOccured EventOccured;
		public double opacity2 = 0;

		public frmInstantForm(string filename)
		{
			if (!FilePaths.exists(filename))
			{
				ThemeUtil.ErrNotFound(filename);
				return;
			}

			ifrm = new InstantForm(this, false);
			ifrm.EventOccured += DoTextCommand;
			// GetSplitter picks each line's separator, and item 1 of the line tags its kind.
			// ReadWordLine receives the reader by reference.
			StreamReader sr = new StreamReader(FilePaths.PathFix(filename));

			while (sr.Peek() >= 0)
			{
				string lin = sr.ReadLine();
				string ch = AppCore.GetSplitter(lin);
				string id = StringSplitter.GetItem(lin, ch, 1);
				
				if (id.Equals("FRM-V1"))
					ifrm.fromstring(lin);
				else
					AppCore.ReadWordLine(lin, -1, true, ref sr);
			}

			sr.Close();
			ifrm.GroupSizerRefresh();

			if (!ifrm.formthemed) {
				ThemeUtil.ThemeUi(this);
				ThemeUtil.ThemeMenu(ifrm.menuStrip);
			}

			// The opacity set by the layout is kept so that FormShown can fade up to it from zero.
			opacity2 = this.Opacity;
			this.Opacity = 0;
			Shown += FormShown;
			FormClosing += FormClosingevt;
		}

		public void FormShown(object sender, EventArgs e)
		{
			((Form)sender).Opacity = 0;
			ThemeUtil.FadeIn((Form)sender, opacity2);
		}

		public void FormClosingevt(object sender, FormClosingEventArgs e)
		{
			ThemeUtil.FadeOut(this, Opacity);

			//save group sizes;
			foreach (Control ncnt in ifrm.RootControl.Controls)
			{
				if (ncnt.GetType() == typeof(GroupBox))
				{
					string collapsed = "0";
					// A group box 32 pixels tall or less counts as collapsed. Only direct children
					// of the root control are checked.
					if (ncnt.Height <= 32)
						collapsed = "1";

					AppCore.SetIniVal("GroupMin_" + ncnt.Text, collapsed);
				}
			}
		}

		public bool DoTextCommand(InstantForm sender, string lin)
		{
			// Everything after the four-character prefix is the argument, so "FRM_help.frm" opens
			// help.frm as a new window.
			if (VisualBasicCompat.Left(lin, 4) == "FRM_")
			{
				if (FilePaths.exists(VisualBasicCompat.Right(lin, VisualBasicCompat.Len(lin) - 4)))
					new frmInstantForm(VisualBasicCompat.Right(lin, VisualBasicCompat.Len(lin) - 4)).Show();
				else
					VisualBasicCompat.MsgBox("Cant find Form File '" + VisualBasicCompat.Right(lin, VisualBasicCompat.Len(lin) - 4) + "'");

				return true;
			}

			if (VisualBasicCompat.Left(lin, 4) == "APP_")
			{
				Process.Start(VisualBasicCompat.Right(lin, VisualBasicCompat.Len(lin) - 4));
				return true;
			}

			if (VisualBasicCompat.Left(lin, 4) == "HLP_")
			{
				ThemeUtil.OpenHelpPage(VisualBasicCompat.Right(lin, VisualBasicCompat.Len(lin) - 4));
				return true;
			}

			// Default Temp Command Actions;
			if (lin.ToLower() == "formsaveandclose")
				SaveAndClose(ifrm.RootControl, true);

			if (lin.ToLower() == "formsaveiniandclose")
			{
				SaveAndClose(ifrm.RootControl, false);
				AppCore.savescores(AppCore.WordFile);
				clsTextCommand.DoTextCommand(null, "reloadglobals");
			}
			else if (lin.ToLower() == "formclose")
				Close();

			if (clsTextCommand.DoTextCommand(sender, lin))
				return true;

			// When several handlers are subscribed, only the last one's return value is seen here.
			if (EventOccured != null)
			{
				if (EventOccured(sender, lin))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Walks the control tree recursively; any control named "ini_Key" stores its value under
		/// "Key". Close runs once, at the top, after the whole tree is saved.
		/// </summary>
		public void SaveAndClose(Control mainpnl, bool ramonly)
		{
			foreach (Control ncnt in mainpnl.Controls)
			{
				if (VisualBasicCompat.Left(ncnt.Name, 4).ToLower() == "ini_")
					AppCore.SetIniVal(VisualBasicCompat.Right(ncnt.Name, ncnt.Name.Length - 4), ifrm.GetVar(ifrm.RootControl, ncnt.Name, ""), ramonly);

				if (ncnt.HasChildren)
					SaveAndClose(ncnt, ramonly);
			}
			if (mainpnl == ifrm.RootControl)
				Close();
		}
	}
}
