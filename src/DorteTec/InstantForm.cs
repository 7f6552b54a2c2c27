using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DorteTec
{
	public delegate bool InstantFormEventOccured(InstantForm sender, string lin);

	/// <summary>
	/// Builds a window's controls from FRM-V1 lines. Each line names its fields through its own
	/// template: type, name, text, x, y, width, height, command, parent and items.
	/// </summary>
	public class InstantForm
	{
		public Form RootForm;
		public Control RootControl;
		public MenuStrip menuStrip = null;
		public bool formthemed;
		public event InstantFormEventOccured EventOccured;

		// Group boxes in file order, each with its full height in Tag.
		List<GroupBox> groups = new List<GroupBox>();
		Dictionary<string, ToolStripMenuItem> menuItems = new Dictionary<string, ToolStripMenuItem>();

		public InstantForm(Form root, bool themed)
		{
			RootForm = root;
			RootControl = root;
			formthemed = themed;
		}

		void DoCommand(string command)
		{
			if (EventOccured != null)
				EventOccured(this, command);
		}

		public void fromstring(string lin)
		{
			string type = AppCore.GetVar(lin, "type").ToLower();
			string name = AppCore.GetVar(lin, "name");
			string text = AppCore.DoStringVars(AppCore.GetVar(lin, "text"), "", "%");
			string command = AppCore.GetVar(lin, "command");
			string parent = AppCore.GetVar(lin, "parent");
			string items = AppCore.GetVar(lin, "items");
			int width = VisualBasicCompat.CInt(AppCore.GetVar(lin, "width"));
			int height = VisualBasicCompat.CInt(AppCore.GetVar(lin, "height"));

			// A control named ini_Key starts with the stored setting Key; the text is its default.
			if (VisualBasicCompat.Left(name, 4).ToLower() == "ini_")
				text = AppCore.GetIniVal(name.Substring(4), text);

			Control ctl;
			switch (type)
			{
				case "form":
					RootForm.Text = text;
					RootForm.ClientSize = new Size(width, height);
					return;
				case "menu":
					ToolStripMenuItem item = new ToolStripMenuItem(text);
					item.Name = name;
					item.Click += delegate { if (command != "") DoCommand(command); };
					// The first menu line makes the strip that all menu items hang on.
					if (menuStrip == null)
					{
						menuStrip = new MenuStrip();
						RootForm.Controls.Add(menuStrip);
						RootForm.MainMenuStrip = menuStrip;
					}
					ToolStripMenuItem owner;
					if (menuItems.TryGetValue(parent, out owner))
						owner.DropDownItems.Add(item);
					else
						menuStrip.Items.Add(item);
					menuItems[name] = item;
					return;
				case "label":
					ctl = new Label();
					break;
				case "button":
					ctl = new Button();
					ctl.Click += delegate { DoCommand(command); };
					break;
				case "textbox":
					TextBox box = new TextBox();
					if (height > 30)
					{
						box.Multiline = true;
						box.ScrollBars = ScrollBars.Both;
					}
					ctl = box;
					break;
				case "checkbox":
					CheckBox check = new CheckBox();
					check.Checked = text == "1";
					text = "";
					ctl = check;
					break;
				case "combobox":
					ComboBox combo = new ComboBox();
					for (int i = 1; i <= StringSplitter.CountItems(items); i++)
						combo.Items.Add(StringSplitter.GetItem(items, i));
					ctl = combo;
					break;
				case "group":
					GroupBox group = new GroupBox();
					group.Tag = height;
					group.Click += delegate
					{
						string key = "GroupMin_" + group.Text;
						AppCore.SetIniVal(key, AppCore.GetIniVal(key, "0") == "1" ? "0" : "1");
						GroupSizerRefresh();
					};
					groups.Add(group);
					ctl = group;
					break;
				default:
					return;
			}

			ctl.Name = name;
			ctl.Text = text;
			ctl.SetBounds(VisualBasicCompat.CInt(AppCore.GetVar(lin, "x")), VisualBasicCompat.CInt(AppCore.GetVar(lin, "y")), width, height);
			Control[] container = parent == "" ? new Control[0] : RootControl.Controls.Find(parent, true);
			if (container.Length > 0)
				container[0].Controls.Add(ctl);
			else
				RootControl.Controls.Add(ctl);
		}

		/// <summary>
		/// Gives each group its collapsed height (32) or its full height by its GroupMin_ setting,
		/// and stacks the groups one under another in file order.
		/// </summary>
		public void GroupSizerRefresh()
		{
			int top = -1;
			foreach (GroupBox group in groups)
			{
				if (AppCore.GetIniVal("GroupMin_" + group.Text, "0") == "1")
					group.Height = 32;
				else
					group.Height = (int)group.Tag;

				if (top >= 0)
					group.Top = top;
				top = group.Bottom + 4;
			}
		}

		/// <summary>
		/// The value of the control called name anywhere under parent: the text of a text box,
		/// combo box or label, "1" or "0" for a check box, or def when there is no such control.
		/// </summary>
		public string GetVar(Control parent, string name, string def)
		{
			Control[] found = parent.Controls.Find(name, true);
			if (found.Length == 0)
				return def;
			if (found[0] is CheckBox)
				return ((CheckBox)found[0]).Checked ? "1" : "0";
			return found[0].Text;
		}
	}
}
