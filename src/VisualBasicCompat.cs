using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;

/// <summary>
/// The Visual Basic runtime calls the program was written with; most hand on to
/// Microsoft.VisualBasic. Positions in Mid and InStr count from 1.
/// </summary>
static class VisualBasicCompat
{
	// Math.Round rounds half to even, as CInt does, so 2.5 gives 2 and 3.5 gives 4.
	public static int CInt(double val)
	{
		return (int)Math.Round(val);
	}

	// Text is read as Val reads it: "12abc" gives 12, and "" or any other text gives 0.
	public static int CInt(string val)
	{
		return CInt(Conversion.Val(val));
	}

	public static double CDbl(string val)
	{
		return Conversion.Val(val);
	}

	public static bool CBool(string val)
	{
		return val.Trim().ToLower() == "true" || CDbl(val) != 0;
	}

	public static float Rnd()
	{
		return VBMath.Rnd();
	}

	public static void Randomize()
	{
		VBMath.Randomize();
	}

	public static void MsgBox(string text)
	{
		Interaction.MsgBox(text);
	}

	/// <summary>
	/// The callers pass the title first, unlike Interaction.InputBox.
	/// </summary>
	public static string InputBox(string title, string prompt, string def)
	{
		return Interaction.InputBox(prompt, title, def);
	}

	public static string Left(string s, int length)
	{
		return Strings.Left(s, length);
	}

	public static string Right(string s, int length)
	{
		return Strings.Right(s, length);
	}

	public static string Mid(string s, int start, int length)
	{
		return Strings.Mid(s, start, length);
	}

	public static int Len(string s)
	{
		return Strings.Len(s);
	}

	public static int InStr(string s, string find)
	{
		return Strings.InStr(s, find);
	}

	public static string Chr(int code)
	{
		return Strings.Chr(code).ToString();
	}

	public static string ChrW(int code)
	{
		return Strings.ChrW(code).ToString();
	}

	public static int AscW(string s)
	{
		return Strings.AscW(s);
	}

	public static string Trim(string s)
	{
		return Strings.Trim(s);
	}

	public static string LCase(string s)
	{
		return Strings.LCase(s);
	}

	/// <summary>
	/// Substring that never throws: the part of the range outside s is cut, so
	/// SafeSub("abc", 2, 5) gives "c" and a length of 0 or less gives "".
	/// </summary>
	public static string SafeSub(string s, int start, int length)
	{
		if (s == null)
			return "";
		if (start < 0)
		{
			length += start;
			start = 0;
		}
		if (start + length > s.Length)
			length = s.Length - start;
		if (length <= 0)
			return "";
		return s.Substring(start, length);
	}

	public static string NoCaseReplace(string s, string find, string replacement)
	{
		// Replace gives null for an empty result.
		return Strings.Replace(s, find, replacement, 1, -1, CompareMethod.Text) ?? "";
	}

	public static bool StringGT(string a, string b)
	{
		return string.CompareOrdinal(a, b) > 0;
	}

	public static string nz(string s)
	{
		return s ?? "";
	}

	public static void Rename(string from, string to)
	{
		File.Move(from, to);
	}

	public static void Kill(string path)
	{
		File.Delete(path);
	}

	/// <summary>
	/// Makes a small window, not yet shown, that shows text in a text box and hands that box back
	/// in box. The style "nobuttons" leaves out the OK button.
	/// </summary>
	public static Form PopForm(string title, string text, string style, ref TextBox box)
	{
		Form frm = new Form();
		frm.Text = title;
		frm.StartPosition = FormStartPosition.CenterScreen;
		frm.ClientSize = new System.Drawing.Size(320, 120);
		box = new TextBox();
		box.Multiline = true;
		box.ReadOnly = true;
		box.Dock = DockStyle.Fill;
		box.Text = text;
		frm.Controls.Add(box);
		if (style != "nobuttons")
		{
			Button ok = new Button();
			ok.Text = "OK";
			ok.Dock = DockStyle.Bottom;
			ok.Click += delegate { frm.Close(); };
			frm.Controls.Add(ok);
			frm.AcceptButton = ok;
		}
		return frm;
	}

	/// <summary>
	/// Shows text in a window without buttons and closes it after ms milliseconds.
	/// </summary>
	public static void PopFormTime(string title, string text, int ms)
	{
		TextBox box = null;
		Form frm = PopForm(title, text, "nobuttons", ref box);
		frm.Show();
		DateTime until = DateTime.Now.AddMilliseconds(ms);
		while (DateTime.Now < until)
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(20);
		}
		frm.Close();
	}
}
