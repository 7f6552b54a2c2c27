/*
 * Gives Windows Forms windows, menus and buttons a colour theme chosen by the string in
 * AppCore.UiTheme, and swaps control captions for entries from a language-pack file. ColorNum is
 * the colour table: index 0 is a main background, -2 a secondary background, 1 to 6 are foreground
 * colours, and -1 asks for the next foreground colour. ThemeUi walks a form's controls and
 * ThemeChildren recurses into containers. Both call ColorNum, ThemeButton and LangUI, and LangUI
 * gets its captions from GetTrans. Every -1 request reads and advances the shared
 * AppCore.UiSequence, so the order in which controls are visited decides which colour each one
 * gets.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DorteTec
{
    /// <summary>
    /// Every member is static, so nothing needs an instance; the public constructor does nothing.
    /// </summary>
    public class ThemeUtil
    {
        public ThemeUtil()
        {
        }

        /// <summary>
        /// Only the exact, case-sensitive string "red" gives pale red (255,200,200); any other
        /// value, "Red" included, gives pale green (200,255,200).
        /// </summary>
        public static Color mycolor(string lin)
        {
            if (lin.Equals("red"))
            {
                return Color.FromArgb(255, 255, 200, 200);
            }
            else
            {
                return Color.FromArgb(255, 200, 255, 200);
            }
        }

        public static Color ColorNum(int i, Control ctr)
        {
            // Under the default theme, text boxes and list boxes get the system window colour as
            // background instead of ButtonFace. The check uses the exact type, so subclasses of
            // TextBox or ListBox go on to the general table.
            if ((AppCore.UiTheme == "" || AppCore.UiTheme == "default") && i == 0)
            {
                if (ctr.GetType() == typeof(TextBox))
                {
                    return SystemColors.Window;
                }

                if (ctr.GetType() == typeof(ListBox))
                {
                    return SystemColors.Window;
                }
            }

            // Every other control, index and theme is resolved by the one-argument overload.
            return ColorNum(i);
        }

        public static Color ColorNum(int i)
        {
            // When AppCore.UiSequence is 1 or more, a -1 request takes its current value and then
            // advances it. For example, values 5, 6, 1 are handed out on three calls in a row,
            // because 7 wraps back to 1.
            if (AppCore.UiSequence >= 1 & i == -1)
            {
                i = AppCore.UiSequence;
                AppCore.UiSequence++;
                if (AppCore.UiSequence == 7)
                {
                    AppCore.UiSequence = 1;
                }
            }
            else if (i == -1)
            {
                // With no sequence active, the foreground index is picked at random from 1 to 6.
                // Any index that no theme below handles falls through to white at the end.
                i = (int)(VisualBasicCompat.Rnd() * 6.0) + 1;
            }

            // Indexes outside -2 and 0 to 6 match none of the theme checks and end at the final
            // white return. An unrecognised theme name also yields white for every index.
            if ((AppCore.UiTheme == "" || AppCore.UiTheme == "default") && (i == -2 | i == 0))
            {
                return SystemColors.ButtonFace;
            }

            if ((AppCore.UiTheme == "" || AppCore.UiTheme == "default") && (i == 1 | i == 2 | i == 3 | i == 4 | i == 5 | i == 6))
            {
                return SystemColors.ControlText;
            }

            if (AppCore.UiTheme == "shadow" && (i == -2 | i == 0))
            {
                return Color.FromArgb(255, 64, 64, 64);
            }

            if (AppCore.UiTheme == "shadow" && (i == 1 | i == 2 | i == 3 | i == 4 | i == 5 | i == 6))
            {
                return Color.FromArgb(255, 200, 200, 200);
            }

            if (AppCore.UiTheme == "spectrum" || AppCore.UiTheme == "radiant2")
            {
                // radiant2 uses dark grey for both backgrounds, while spectrum uses dark grey for
                // -2 and pure black for 0; both then share the saturated foreground colours.
                if (AppCore.UiTheme == "radiant2" && (i == 0 | i == -2))
                {
                    return Color.FromArgb(255, 48, 48, 48);
                }

                if (i == -2)
                {
                    return Color.FromArgb(255, 48, 48, 48);
                }

                if (i == 0)
                {
                    return Color.Black;
                }

                if (i == 1)
                {
                    return Color.Magenta;
                }

                if (i == 2)
                {
                    return Color.Yellow;
                }

                if (i == 3)
                {
                    return Color.Cyan;
                }

                if (i == 4)
                {
                    return Color.Red;
                }

                if (i == 5)
                {
                    return Color.Lime;
                }

                if (i == 6)
                {
                    return Color.DeepSkyBlue;
                }
            }

            // ember uses dark grey backgrounds and a red-to-yellow ramp: green rises from 0 at
            // index 1 to 255 at index 6.
            if (AppCore.UiTheme == "ember" && (i == -2 | i == 0))
            {
                return Color.FromArgb(255, 48, 48, 48);
            }

            if (AppCore.UiTheme == "ember" && i == 1)
            {
                return Color.FromArgb(255, 192, 0, 0);
            }

            if (AppCore.UiTheme == "ember" && i == 2)
            {
                return Color.FromArgb(255, 255, 0, 0);
            }

            if (AppCore.UiTheme == "ember" && i == 3)
            {
                return Color.FromArgb(255, 255, 64, 0);
            }

            if (AppCore.UiTheme == "ember" && i == 4)
            {
                return Color.FromArgb(255, 255, 128, 0);
            }

            if (AppCore.UiTheme == "ember" && i == 5)
            {
                return Color.FromArgb(255, 255, 192, 0);
            }

            if (AppCore.UiTheme == "ember" && i == 6)
            {
                return Color.FromArgb(255, 255, 255, 0);
            }

            // These three themes build foreground colours from two channel levels: r is the strong
            // channel and o the weak one. For highvis, r=255 and o=200, so index 4 gives
            // (255,255,200) pale yellow. For whiteout, r=95 and o=0, so index 3 gives (0,0,95)
            // dark blue on white backgrounds.
            if (AppCore.UiTheme == "highvis" || AppCore.UiTheme == "whiteout" || AppCore.UiTheme == "radiant")
            {
                int r = 255;
                int o = 0;
                if (AppCore.UiTheme == "highvis")
                {
                    if (i == 0)
                    {
                        return Color.Black;
                    }

                    if (i == -2)
                    {
                        return Color.FromArgb(255, 48, 48, 48);
                    }

                    r = 255;
                    o = 200;
                }

                if (AppCore.UiTheme == "whiteout")
                {
                    if (i == 0)
                    {
                        return Color.White;
                    }

                    if (i == -2)
                    {
                        return Color.White;
                    }

                    r = 95;
                    o = 0;
                }

                if (AppCore.UiTheme == "radiant")
                {
                    if (i == 0)
                    {
                        return Color.FromArgb(255, 32, 32, 32);
                    }

                    if (i == -2)
                    {
                        return Color.FromArgb(255, 48, 48, 48);
                    }

                    r = 255;
                    o = 200;
                }

                // Indexes 1 to 3 light one strong channel; 4 to 6 light two.
                if (i == 1 | i == -2)
                {
                    return Color.FromArgb(255, r, o, o);
                }
                else if (i == 2)
                {
                    return Color.FromArgb(255, o, r, o);
                }
                else if (i == 3)
                {
                    return Color.FromArgb(255, o, o, r);
                }
                else if (i == 4)
                {
                    return Color.FromArgb(255, r, r, o);
                }
                else if (i == 5)
                {
                    return Color.FromArgb(255, r, o, r);
                }
                else if (i == 6)
                {
                    return Color.FromArgb(255, o, r, r);
                }
            }

            return Color.White;
        }


        /// <summary>
        /// The file name passes through FilePaths.PathFix before being shown in quotes ahead of the
        /// translated "Not found" text.
        /// </summary>
        public static void ErrNotFound(string filen)
        {
            VisualBasicCompat.MsgBox("'" + FilePaths.PathFix(filen) + "' " + GetTrans("NotFound", "Not found", false));
        }
        
        /// <summary>
        /// The message holds the translated word "Error" followed by Exception.ToString(), which
        /// includes the exception type, its message and the stack trace.
        /// </summary>
        public static void ErrCatch(Exception ex)
        {
            VisualBasicCompat.MsgBox(GetTrans("Error", "Error", false) + ":" + ex.ToString());
        }
        
        /// <summary>
        /// Each ColorNum(-1) call advances the colour sequence, so neighbouring menu items can get
        /// different foreground colours. Top-level items get their colours only for a non-default
        /// theme; under the default theme only the strip itself is coloured.
        /// </summary>
        public static void ThemeMenu(MenuStrip mainpnl)
        {
            if (mainpnl is MenuStrip)
            {
                mainpnl.ForeColor = ColorNum(-1);
                mainpnl.BackColor = ColorNum(0);
                if (AppCore.UiTheme != "" && AppCore.UiTheme != "default" && mainpnl != null)
                {
                    // Separators are themed too; only menu items have drop-downs.
                    foreach (ToolStripItem subitem in mainpnl.Items)
                    {
                        subitem.ForeColor = ColorNum(-1);
                        subitem.BackColor = ColorNum(0);
                        if (subitem is ToolStripMenuItem && ((ToolStripMenuItem)subitem).HasDropDownItems)
                        {
                            // Resolves to the ToolStripMenuItem overload, which colours drop-down
                            // entries with the secondary background -2 rather than 0.
                            ThemeMenu((ToolStripMenuItem)subitem);
                        }
                    }
                }
            }
        }

        public static void OpenHelpPage(string subject)
        {
            // Builds a file URL to the bundled help index. Backslashes in the resource path become
            // forward slashes, and the subject becomes the page fragment, for example "#settings".
            string burl = "file:///" + AppCore.respath.Replace("\\", "/") + "/hlp/index.html#" + subject;
            string exe = "iexplore.exe";
            if (FilePaths.IsLinux)
            {
                exe = "firefox";
            }
            // The WebBrowser setting, when present, replaces the platform default browser.
            exe = AppCore.GetIniVal("WebBrowser", exe);
            try
            {
                // If the browser cannot be started, the exception is shown in a message box rather
                // than thrown to the caller.
                System.Diagnostics.Process.Start(exe, burl);
            }
            catch (Exception ex)
            {
                ErrCatch(ex);
            }
        }
        
        /// <summary>
        /// Recurses through nested drop-downs to any depth, giving every entry the next foreground
        /// colour and the secondary background.
        /// </summary>
        public static void ThemeMenu(ToolStripMenuItem mainpnl)
        {
            foreach (ToolStripItem subitem in mainpnl.DropDownItems)
            {
                subitem.ForeColor = ColorNum(-1);
                subitem.BackColor = ColorNum(-2);
                if (subitem is ToolStripMenuItem && ((ToolStripMenuItem)subitem).HasDropDownItems)
                {
                    ThemeMenu((ToolStripMenuItem)subitem);
                }
            }
        }
            
        public static void ThemeButton(Button btn)
        {
            // On non-Linux systems with a non-default theme and a Windows version of 6.0 or later,
            // only buttons still in Standard style become Popup; styles set explicitly elsewhere
            // are kept.
            if (!FilePaths.IsLinux && !(AppCore.UiTheme == "" || AppCore.UiTheme == "default"))
            {
                if (AppCore.WinVer >= 6.0)
                {
                    if (btn.FlatStyle == FlatStyle.Standard)
                        btn.FlatStyle = FlatStyle.Popup;
                }
            }

            // spectrum and highvis force Flat on every platform, overriding the Popup choice
            // above.
            if (AppCore.UiTheme == "spectrum" || AppCore.UiTheme == "highvis")
                btn.FlatStyle = FlatStyle.Flat;

            // The button image is recoloured pixel by pixel in place, so it is tinted with
            // btn.ForeColor. Callers must therefore set ForeColor before calling; ThemeUi and
            // ThemeChildren do.
            if (btn.Image != null)
            {
                Bitmap bmp = (Bitmap)btn.Image;
                // The ThemeUI_IconInvert setting, after AppCore.rangelimit, counts as on only when
                // the result equals "1".
                bool invert = AppCore.rangelimit(AppCore.GetIniVal("ThemeUI_IconInvert", ""), "1", "0").Equals("1");
                for (int x = 0; x < bmp.Width; x++)
                {
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        Color p = bmp.GetPixel(x, y);
                        Color p2 = p;
                        int a = p.A;
                        int pr = p.R;
                        int pg = p.G;
                        int pb = p.B;
                        // Only pixels with alpha above 16 are inverted, so almost fully
                        // transparent pixels keep their colour.
                        if (invert && a > 16)
                        {
                            pr = 255 - pr;
                            pg = 255 - pg;
                            pb = 255 - pb;
                        }

                        if (AppCore.UiTheme == "highvis" || AppCore.UiTheme == "radiant")
                        {
                            // Maps a channel sum from 0 to 765 onto a light grey from 127 to 255;
                            // for example, black (sum 0) becomes 127 and white becomes 255. The
                            // result then scales ForeColor, so with ForeColor (255,200,200) a
                            // black pixel becomes (127,99,99).
                            pr = (pr + pg + pb + 765) / 6;
                            pg = pr;
                            pb = pr;
                            // On Linux, channels are also multiplied by alpha; a pixel at alpha
                            // 128 keeps about half its brightness.
                            if (FilePaths.IsLinux)
                            {
                                pr = pr * a / 255;
                                pg = pg * a / 255;
                                pb = pb * a / 255;
                            }

                            p2 = Color.FromArgb(a, btn.ForeColor.R * pr / 255, btn.ForeColor.G * pg / 255, btn.ForeColor.B * pb / 255);
                        }
                        if (AppCore.UiTheme == "whiteout")
                        {
                            // Plain average grey. Pixels with alpha above 64 then take that grey
                            // as alpha, so darker pixels turn more transparent; an opaque
                            // (30,30,30) pixel ends with alpha 30.
                            pr = (pr + pg + pb) / 3;
                            if (a > 64)
                            {
                                a = pr;
                            }

                            pg = pr;
                            pb = pr;
                            if (FilePaths.IsLinux)
                            {
                                pr = pr * a / 255;
                                pg = pg * a / 255;
                                pb = pb * a / 255;
                            }

                            p2 = Color.FromArgb(a, btn.ForeColor.R * pr / 255, btn.ForeColor.G * pg / 255, btn.ForeColor.B * pb / 255);
                        }
                        if (AppCore.UiTheme == "shadow")
                        {
                            pr = (pr + pg + pb) / 3;
                            // Brighter pixels (average above 64) are half-faded, and the grey is
                            // used directly without ForeColor tinting.
                            if (pr > 64)
                            {
                                a = a / 2;
                            }

                            pg = pr;
                            pb = pr;
                            if (FilePaths.IsLinux)
                            {
                                pr = pr * a / 255;
                                pg = pg * a / 255;
                                pb = pb * a / 255;
                            }

                            p2 = Color.FromArgb(a, pr, pg, pb);
                        }
                        // ember skips greyscale and multiplies each original channel by the
                        // matching ForeColor channel.
                        if (AppCore.UiTheme == "ember")
                        {
                            if (FilePaths.IsLinux)
                            {
                                pr = pr * a / 255;
                                pg = pg * a / 255;
                                pb = pb * a / 255;
                            }

                            p2 = Color.FromArgb(a, btn.ForeColor.R * pr / 255, btn.ForeColor.G * pg / 255, btn.ForeColor.B * pb / 255);
                        }
                        if (AppCore.UiTheme == "spectrum" || AppCore.UiTheme == "radiant2")
                        {
                            pr = (pr + pg + pb + 765) / 6;
                            pg = pr;
                            pb = pr;
                            if (FilePaths.IsLinux)
                            {
                                pr = pr * a / 255;
                                pg = pg * a / 255;
                                pb = pb * a / 255;
                            }

                            p2 = Color.FromArgb(a, btn.ForeColor.R * pr / 255, btn.ForeColor.G * pg / 255, btn.ForeColor.B * pb / 255);
                        }

                        // Under the default theme or an unknown one, p2 is still the original
                        // pixel, so the image is left unchanged even when inversion is on.
                        bmp.SetPixel(x, y, p2);
                    }
                }
                btn.Image = bmp;
            }
        }


        public static void ThemeUi(Form th)
        {
            // Seeds the random source used by ColorNum(-1) when no colour sequence is active.
            VisualBasicCompat.Randomize();
            th.BackColor = ColorNum(0);
            // The UiOpacity setting passes through AppCore.rangelimitS with the bounds 0.5 and 1.0
            // and the value 0.0 before it becomes the form opacity.
            th.Opacity = AppCore.rangelimitS(AppCore.GetIniVal("UiOpacity", "1"), 0.5, 1.0, 0.0);
            foreach (Control subitem in th.Controls)
            {
                subitem.ForeColor = ColorNum(-1);
                subitem.BackColor = ColorNum(0, subitem);
                // Only the font family changes to AppCore.DefaultFont; each control keeps its own
                // size, style and unit.
                subitem.Font = new Font(AppCore.DefaultFont, subitem.Font.Size, subitem.Font.Style, subitem.Font.Unit);
                // ForeColor is set above before ThemeButton runs, because the button image is
                // tinted with it.
                if (subitem.GetType() == typeof(Button))
                {
                    ThemeButton((Button)subitem);
                }

                // Captions are translated only for controls whose exact type is Button, Label,
                // CheckBox, GroupBox or TabControl; subclasses and other controls keep their text.
                if (subitem.GetType() == typeof(Button))
                {
                    LangUI(subitem);
                }

                if (subitem.GetType() == typeof(Label))
                {
                    LangUI(subitem);
                }

                if (subitem.GetType() == typeof(CheckBox))
                {
                    LangUI(subitem);
                }

                if (subitem.GetType() == typeof(GroupBox))
                {
                    LangUI(subitem);
                }

                if (subitem.GetType() == typeof(TabControl))
                {
                    LangUI(subitem);
                }

                if (subitem.HasChildren)
                {
                    ThemeChildren(subitem);
                }
            }
        }
            
        public static void ThemeChildren(Control ctr)
        {
            // Controls named "hr", in any letter case, keep their colours.
            if (!ctr.Name.ToLower().Equals("hr"))
            {
                ctr.BackColor = ColorNum(0, ctr);
            }

            foreach (Control subitem in ctr.Controls)
            {
                subitem.Font = new Font(AppCore.DefaultFont, subitem.Font.Size, subitem.Font.Style, subitem.Font.Unit);
                // A child named "hr" still gets the default font but is not coloured, translated
                // or recursed into, so its descendants keep their own look.
                if (!subitem.Name.ToLower().Equals("hr"))
                {
                    subitem.ForeColor = ColorNum(-1);
                    subitem.BackColor = ColorNum(0, subitem);
                    if (subitem.GetType() == typeof(Button))
                    {
                        ThemeButton((Button)subitem);
                    }

                    if (subitem.GetType() == typeof(Button))
                    {
                        LangUI(subitem);
                    }

                    if (subitem.GetType() == typeof(Label))
                    {
                        LangUI(subitem);
                    }

                    if (subitem.GetType() == typeof(CheckBox))
                    {
                        LangUI(subitem);
                    }

                    if (subitem.GetType() == typeof(GroupBox))
                    {
                        LangUI(subitem);
                    }

                    if (subitem.GetType() == typeof(TabControl))
                    {
                        LangUI(subitem);
                    }

                    if (subitem.HasChildren)
                    {
                        ThemeChildren(subitem);
                    }
                }
            }
        }
        
        public static void LangUI(Control c)
        {
            // The control name and current text are both passed in, so the lookup can match on
            // either; line breaks are allowed in the result.
            c.Text = GetTrans(c.Name, c.Text, true);
        }

        /// <summary>
        /// Every "&lt;br&gt;" marker becomes a newline when allowed, otherwise a single space.
        /// </summary>
        public static string brfix(string lin, bool allowbr)
        {
            if (allowbr)
            {
                lin = lin.Replace("<br>", Environment.NewLine);
            }
            else
            {
                lin = lin.Replace("<br>", " ");
            }

            return lin;
        }
        
        /// <summary>
        /// Steps opacity up from 0 by 0.1 with a 20 ms pause and pending UI events processed at
        /// each step, then sets op exactly. For op = 1.0 that is about ten steps, roughly 200 ms.
        /// </summary>
        public static void FadeIn(Form form, double op)
        {
            double d = 0.0;
            while (d < op)
            {
                form.Opacity = d;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
                d += 0.1;
            }

            form.Opacity = op;
        }
        
        /// <summary>
        /// Steps down by 0.05 every 20 ms while opacity is above zero. No value is set after the
        /// loop, so the form keeps the last positive opacity it was given and is not closed or
        /// hidden.
        /// </summary>
        public static void FadeOut(Form form, double op)
        {
            double opacity = op;
            while (opacity > 0)
            {
                form.Opacity = opacity;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
                opacity -= 0.05;
            }
        }

        public static string GetTrans(string name, string defaulttext, bool allowbr)
        {
            // Names starting with "button", "label" or "group" (any case) are cleared, so such
            // controls are looked up by their text alone.
            if (VisualBasicCompat.Left(name.ToLower(), 6).Equals("button"))
                name = "";
            if (VisualBasicCompat.Left(name.ToLower(), 5).Equals("label"))
                name = "";
            if (VisualBasicCompat.Left(name.ToLower(), 5).Equals("group"))
                name = "";


            // The UiLangPack setting names a file in the mlui resource folder. If it is missing,
            // the default text comes back without "<br>" handling.
            string langpack = AppCore.GetIniVal("UiLangPack", "");
            if (!FilePaths.exists(AppCore.respath + "\\mlui\\" + langpack))
            {
                return defaulttext;
            }
            else
            {
                string mlipack = "";
                string byname = "";
                string bytext = "";
                StreamReader tf = new StreamReader(FilePaths.PathFix(AppCore.respath + "\\mlui\\" + langpack));
                while (tf.Peek() >= 0)
                {
                    string lin = tf.ReadLine();
                    string splitter = AppCore.GetSplitter(lin);
                    string id = StringSplitter.GetItem(lin, splitter, 1);
                    // Only lines whose first item is MLI-V1 are entries. The first entry's second
                    // item is kept as the pack name used when new entries are appended.
                    if (id.Equals("MLI-V1"))
                    {
                        if (mlipack == "")
                        {
                            mlipack = StringSplitter.GetItem(lin, splitter, 2);
                        }

                        string mliname = AppCore.GetVar(lin, "name");
                        string defaulttx2 = AppCore.GetVar(lin, "text");
                        // On each entry the text match is tried before the name match, and the
                        // first match with a non-empty string is returned at once. Both
                        // comparisons ignore case and skip entries with an empty field.
                        if (defaulttext.ToLower().Equals(defaulttx2.ToLower()) && defaulttx2 != "")
                        {
                            bytext = AppCore.GetVar(lin, "string");
                            if (bytext != "")
                            {
                                tf.Close();
                                return brfix(bytext, allowbr);
                            }
                        }

                        if (name.ToLower().Equals(mliname.ToLower()) && mliname != "")
                        {
                            byname = AppCore.GetVar(lin, "string");
                            if (byname != "")
                            {
                                tf.Close();
                                return brfix(byname, allowbr);
                            }
                        }
                    }
                    else
                    {
                        // Other lines are handed to AppCore.ReadWordLine together with the reader.
                        AppCore.ReadWordLine(lin, -1, true, ref tf);
                    }
                }

                tf.Close();
                if (byname != "")
                {
                    return brfix(byname, allowbr);
                }
                else if (bytext != "")
                {
                    return brfix(bytext, allowbr);
                }
                else
                {
                    // Nothing matched. If the DeveloperAddMluiUnk setting is above zero and there
                    // is a name or text, a new entry is appended to the pack in UTF-16. It records
                    // the text, the name and the untranslated text as the string, so it can later
                    // be edited into a translation.
                    if (name.Length > 0 || defaulttext.Length > 0)
                    {
                        if (VisualBasicCompat.CInt(AppCore.GetIniVal("DeveloperAddMluiUnk", "0")) > 0)
                        {
                            StreamWriter tf2 = new StreamWriter(FilePaths.PathFix(AppCore.respath + "\\mlui\\" + langpack), true, Encoding.GetEncoding("utf-16"));
                            string s = "\\MLI-V1\\" + mlipack + "\\";
                            s = AppCore.SetVar(s, "text", defaulttext);
                            s = AppCore.SetVar(s, "name", name);
                            s = AppCore.SetVar(s, "string", defaulttext);
                            tf2.WriteLine(s);
                            tf2.Close();
                        }
                    }

                    // The caller's own text is the final fallback, with "<br>" handled as
                    // requested.
                    return brfix(defaulttext, allowbr);
                }
            }
        }

    }
}
