/*
 * Drives windows that frmInstantForm builds from .frm definitions and checks the controls,
 * settings and word data their commands change. Each test first calls Kit.Reset, because AppCore
 * is static and shared. Where a command should save, the test changes a value only in memory, runs
 * the command, resets and reloads the word file, so the value can only have come from disk.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DorteTec.Tests
{
    /// <summary>
    /// Windows built from .frm files by frmInstantForm and InstantForm, and the commands they run.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// This header names the fields of every FRM-V1 row by position. An empty value (two
        /// backslashes) leaves a field blank, as in the textbox row, whose command is empty before
        /// its parent grpOne.
        /// </summary>
        const string Template = @"\DEF-V1\frm\type\name\text\x\y\width\height\command\parent\items";

        [Fact]
        public void FrmFileBuildsAWindowWhoseButtonRunsACommand()
        {
            Kit.Reset();
            string words = Kit.LoadWords("cat,ねこ,2");
            // This setting fills %INI_Greeting% in the textbox row, which is read back as hello.
            AppCore.SetIniVal("Greeting", "hello");
            string frm = Kit.WriteFile(Kit.TempDir(), "test.frm", Template,
                @"\FRM-V1\frm\form\\Test window\0\0\300\200",
                @"\FRM-V1\frm\group\grpOne\One\8\8\280\80",
                @"\FRM-V1\frm\textbox\txtGreeting\%INI_Greeting%\8\20\100\22\\grpOne",
                @"\FRM-V1\frm\checkbox\ini_Flag\1\8\50\24\24\\grpOne",
                @"\FRM-V1\frm\combobox\cboPick\b\120\20\100\24\\grpOne\/a/b/c",
                @"\FRM-V1\frm\button\btnSave\Save\120\50\80\26\savescores\grpOne");
            var form = new frmInstantForm(frm);
            form.Show();
            var ifrm = Kit.Get<InstantForm>(form, "ifrm");

            Assert.Equal("Test window", form.Text);
            Assert.Equal("hello", ifrm.GetVar(form, "txtGreeting", ""));
            Assert.Equal("1", ifrm.GetVar(form, "ini_Flag", ""));
            Assert.Equal("b", ifrm.GetVar(form, "cboPick", ""));
            Assert.Equal(3, Kit.Find<ComboBox>(form, "cboPick").Items.Count);
            Assert.Equal("none", ifrm.GetVar(form, "nothing", "none"));

            // The score changes only in memory, so finding 7 after the reset and reload shows that
            // savescores wrote it out.
            AppCore.SetWordVar(0, "score", "7");
            Kit.Find<Button>(form, "btnSave").PerformClick();
            Kit.Reset();
            AppCore.loadFile(words, false, false);
            Assert.Equal(7, AppCore.GetWordVarI(0, "score"));
        }

        [Fact]
        public void GroupsStackAndFoldByTheirSetting()
        {
            Kit.Reset();
            // A stored 1 makes grpTwo start folded at height 32 instead of the 60 its row gives.
            AppCore.SetIniVal("GroupMin_Two", "1");
            string frm = Kit.WriteFile(Kit.TempDir(), "groups.frm", Template,
                @"\FRM-V1\frm\group\grpOne\One\8\8\280\80",
                @"\FRM-V1\frm\group\grpTwo\Two\8\300\280\60",
                @"\FRM-V1\frm\group\grpThree\Three\8\400\280\50");
            var form = new frmInstantForm(frm);
            var one = Kit.Find<GroupBox>(form, "grpOne");
            var two = Kit.Find<GroupBox>(form, "grpTwo");
            var three = Kit.Find<GroupBox>(form, "grpThree");

            Assert.Equal(80, one.Height);
            Assert.Equal(32, two.Height);
            // Group tops follow the group above with a 4-pixel gap, not the y values 300 and 400
            // in the file.
            Assert.Equal(one.Bottom + 4, two.Top);
            Assert.Equal(two.Bottom + 4, three.Top);

            // A click on a group flips its setting, and closing the window stores each group's
            // state from its height.
            Kit.Call(one, "OnClick", System.EventArgs.Empty);
            Assert.Equal(32, one.Height);
            Assert.Equal("1", AppCore.GetIniVal("GroupMin_One", ""));
            // This click unfolds grpTwo, so closing stores 0 for it while grpOne stays 1.
            Kit.Call(two, "OnClick", System.EventArgs.Empty);
            form.Show();
            form.Close();
            Assert.Equal("0", AppCore.GetIniVal("GroupMin_Two", ""));
            Assert.Equal("1", AppCore.GetIniVal("GroupMin_One", ""));
        }

        [Fact]
        public void FirstRunSetupWindowsAndWordFile()
        {
            Kit.Reset();
            var language = new frmInstantForm(AppCore.respath + "\\frm\\BootStrap.FRM");
            language.Show();
            Kit.Find<Button>(language, "btnNext").PerformClick();
            Assert.Equal("English", AppCore.GetIniVal("BootStrapLanguage", ""));

            var setup = new frmInstantForm(AppCore.respath + "\\frm\\BootStrap_English.frm");
            setup.Show();
            Kit.Find<Button>(setup, "btnDone").PerformClick();
            Assert.Equal("program", AppCore.GetIniVal("BootStrapSavePath", ""));
            Assert.Equal("yes", AppCore.GetIniVal("BootStrapDefaultWords", ""));
            Assert.Equal("Japanese", AppCore.GetIniVal("BootStrapStudyLanguage", ""));

            // Loads the word file that first-run setup yields: twelve words, since MaxData 11 is
            // the last index. The first word is cat and ねこ with an empty score, as
            // FrmResourceBuilder writes them.
            Kit.LoadFirstRunFile();
            Assert.Equal(11, AppCore.MaxData);
            Assert.Equal("cat", AppCore.GetWordVar(0, "english"));
            Assert.Equal("ねこ", AppCore.GetWordVar(0, "japanese"));
            Assert.Equal("", AppCore.GetWordVar(0, "score"));
            Assert.Equal("/english/japanese/romaji", AppCore.GetVar(AppCore.QuizLayout[0], "Sequence"));
            Assert.Equal("yes", AppCore.GetVar(AppCore.QuizLayout[0], "ValidForFlashcards"));
            Assert.Equal(4, AppCore.PuzzleLayout.Count(p => p != null));
            Assert.Equal("english", AppCore.GetIniVal("NativeLanugage", ""));
            Assert.Equal("English", AppCore.GetIniVal("PrimaryLanugage", ""));
            Assert.Equal("Japanese", AppCore.GetIniVal("StudyLanugage", ""));
        }

        [Fact]
        public void MainMenuOffersEveryCommandAndItsExitSavesTheWordFile()
        {
            Kit.Reset();
            string words = Kit.LoadWords("cat,ねこ,2");
            var menu = new frmInstantForm(AppCore.respath + "\\frm\\MainMenu.frm");
            menu.Show();

            // Gathers the command field of every line of the menu definition; each expected
            // command must be among them.
            var commands = File.ReadAllLines(AppCore.respath + "/frm/MainMenu.frm").Select(l => AppCore.GetVar(l, "command")).ToList();
            foreach (string c in new[] { "quiz", "mouseflash", "listeditor", "fileeditor", "dictionary", "showscoresform", "savescores",
                "randsort", "makewaves", "speechnone", "speechquiz", "speechall", "mute", "texttospeech", "texteditor",
                "onscreenkeyboard", "clock", "calculator", "charactermap", "unicodeconverter", "texttricks", "fileconverter",
                "resourcebuilder", "frmbmpbuilder", "applicationexit", "HLP_MainMenu" })
                Assert.Contains(c, commands);
            // Single requires exactly one FRM_ command. What follows the prefix is the settings
            // definition path, which must exist.
            string settings = commands.Single(c => c.StartsWith("FRM_")).Substring(4);
            Assert.True(File.Exists(settings));
            // The menu in the definition becomes the form's MainMenuStrip, which is reached below
            // through File and Exit.
            Assert.NotNull(menu.MainMenuStrip);

            // The value -3 exists only in memory until Exit saves the word file.
            AppCore.SetWordVar(0, "score", "-3");
            ((ToolStripMenuItem)menu.MainMenuStrip.Items["mnuFile"]).DropDownItems["mnuExit"].PerformClick();
            Assert.True(menu.IsDisposed || !menu.Visible);
            Kit.Reset();
            AppCore.loadFile(words, false, false);
            Assert.Equal(-3, AppCore.GetWordVarI(0, "score"));
        }

        [Fact]
        public void SettingsWindowStoresAndAppliesSettings()
        {
            Kit.Reset();
            string words = Kit.LoadWords("cat,ねこ,2");
            // This relative path resolves against the working directory of the test run.
            var form = new frmInstantForm("res/frm/Settings.frm");
            form.Show();
            // Each ini_ control stores the setting named after its prefix, such as UseRushMode
            // from ini_UseRushMode.
            Kit.Find<ComboBox>(form, "ini_UiTheme").Text = "shadow";
            Kit.Find<TextBox>(form, "ini_quizlength").Text = "6";
            Kit.Find<CheckBox>(form, "ini_UseRushMode").Checked = true;
            Kit.Find<Button>(form, "btnSave").PerformClick();

            Assert.Equal("shadow", AppCore.UiTheme);
            Assert.Equal("1", AppCore.GetIniVal("UseRushMode", ""));
            Kit.Reset();
            AppCore.loadFile(words, false, false);
            // After the reset and reload the settings are still present, so Save wrote them out.
            Assert.Equal("shadow", AppCore.GetIniVal("UiTheme", ""));
            Assert.Equal("6", AppCore.GetIniVal("quizlength", ""));

            // A settings window with a group before its other settings stores them all.
            form = new frmInstantForm(Kit.WriteFile(Kit.TempDir(), "grouped.frm", Template,
                @"\FRM-V1\frm\form\\Grouped\0\0\300\200",
                @"\FRM-V1\frm\group\grpOne\One\8\8\280\60",
                @"\FRM-V1\frm\textbox\ini_Inner\a\8\20\100\22\\grpOne",
                @"\FRM-V1\frm\textbox\ini_Outer\b\8\100\100\22",
                @"\FRM-V1\frm\button\btnSave\Save\198\140\88\28\formsaveiniandclose"));
            form.Show();
            // ini_Inner sits inside grpOne and ini_Outer on the form itself, so both nesting
            // levels are covered.
            Kit.Find<Button>(form, "btnSave").PerformClick();
            Assert.Equal("a", AppCore.GetIniVal("Inner", ""));
            Assert.Equal("b", AppCore.GetIniVal("Outer", ""));
        }

        [Fact]
        public void ScoresWindowShowsTheReport()
        {
            Kit.Reset();
            // Scores empty, 0 and 25 must each land in a different count, one word apiece.
            Kit.LoadWords("cat,ねこ,", "dog,いぬ,0", "fish,さかな,25");
            clsTextCommand.DoTextCommand(null, "showscoresform");
            // Kit.OpenForm fetches the report window that the command opened.
            var form = Kit.OpenForm<frmInstantForm>();
            string report = Kit.Find<TextBox>(form, "txtScores").Text;
            Assert.Contains("ZeroWords:1", report);
            Assert.Contains("Learned words:1", report);
            Assert.Contains("Pending words:1", report);

            // With no scored word yet there is no average to show.
            Kit.Reset();
            Kit.LoadWords("cat,ねこ,", "dog,いぬ,");
            clsTextCommand.DoTextCommand(null, "showscoresform");
            Assert.DoesNotContain("Average", Kit.Find<TextBox>(Kit.OpenForm<frmInstantForm>(), "txtScores").Text);
        }
    
        [Fact]
        public void HelpOpensTheSubjectInTheNamedBrowser()
        {
            Kit.Reset();
            // A stand-in browser that writes down the address it is given.
            string dir = Kit.TempDir();
            // The script writes its first argument to a file beside itself with .url added to its
            // name, so the test can read the address the program passed.
            string browser = Kit.WriteFile(dir, "browser.sh", "#!/bin/sh", "echo \"$1\" > \"$0.url\"");
            // chmod marks the script executable, so this test needs a Unix-like system.
            System.Diagnostics.Process.Start("chmod", "+x " + browser).WaitForExit();
            // Help starts the program named by the WebBrowser setting, with the address as its
            // argument.
            AppCore.SetIniVal("WebBrowser", browser);

            var menu = new frmInstantForm(AppCore.respath + "\\frm\\MainMenu.frm");
            menu.Show();
            menu.MainMenuStrip.Items["mnuHelp"].PerformClick();
            // Polls up to 100 times at 50 ms, about 5 seconds, because the browser runs as its own
            // process; the extra 100 ms lets echo finish the file.
            for (int i = 0; i < 100 && !File.Exists(browser + ".url"); i++)
                System.Threading.Thread.Sleep(50);
            System.Threading.Thread.Sleep(100);
            string url = File.ReadAllText(browser + ".url").Trim();
            Assert.Equal("file:///" + AppCore.respath + "/hlp/index.html#MainMenu", url);
            string page = File.ReadAllText(AppCore.respath + "/hlp/index.html");
            foreach (string subject in new[] { "MainMenu", "TimeChart", "UnicodeConverter", "WordlistEditor" })
                Assert.Contains("name=\"" + subject + "\"", page);
        }
    }
}
