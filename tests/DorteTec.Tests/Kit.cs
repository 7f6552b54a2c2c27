using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorteTec;
using Xunit;

// Windows Forms and AppCore's static word list are shared by every test, so the tests run one at
// a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorteTec.Tests
{
    /// <summary>
    /// Test helpers: a clean AppCore, word files of the test's own, and reflection to reach the
    /// windows' private controls and handlers.
    /// </summary>
    static class Kit
    {
        public static readonly string BaseDir = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Closes the windows a test left open and empties AppCore, as a fresh start of the
        /// program would find it, with the shipped res/ folder and the output folder as the
        /// working folder.
        /// </summary>
        public static void Reset()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Dispose();
            foreach (Array a in new Array[] { AppCore.WordArray, AppCore.FileData, AppCore.QuizLayout, AppCore.QuizLayoutRam,
                AppCore.PuzzleLayout, AppCore.PuzzleLayoutRam, AppCore.ArrayTemplate, AppCore.ArrayTemplateName,
                AppCore.ArrayTemplateRam, AppCore.iniVar, AppCore.iniVal, AppCore.iniRam })
                Array.Clear(a, 0, a.Length);
            AppCore.FileDataLoc = 0;
            AppCore.MaxData = -1;
            AppCore.ValidScoreVars = ";";
            AppCore.WordFile = null;
            AppCore.safety = 0;
            AppCore.DeveloperMode = 0;
            AppCore.ScoreBlankVal = "999";
            AppCore.UiTheme = "";
            AppCore.speech = 3;
            AppCore.mute = 1;
            AppCore.cached_Pending = 999;
            AppCore.cached_totalweight = -1;
            AppCore.flashcardform = null;
            AppCore.respath = Path.Combine(BaseDir, "res");
            Environment.CurrentDirectory = BaseDir;
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dortetec-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string WriteFile(string dir, string name, params string[] lines)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// Writes and loads a word file: the templates, one quiz layout over english and japanese,
        /// the native language, and the given words as "english,japanese,score".
        /// </summary>
        public static string LoadWords(params string[] words)
        {
            var lines = new[] {
                @"\DEF-V1\ini\IniVar\IniVal",
                @"\INI-V1\ini\NativeLanugage\english",
                @"\DEF-V1\word\english\japanese\score",
                @"\DEF-V1\qzl\Sequence\ScoreVar\SpeechSequence\ValidForFlashcards",
                @"\QZL-V1\qzl\/english/japanese\score\/%english%/%japanese%\yes",
                @"\DEF-V1\puz\type",
                @"\PUZ-V1\puz\none",
            }.Concat(words.Select(w => ",WRD-V1,word," + w));
            string file = WriteFile(TempDir(), "words.dat", lines.ToArray());
            AppCore.loadFile(file, false, false);
            return file;
        }

        /// <summary>
        /// Builds the first-run word file from res/cfg the way Program does for a new user who
        /// takes the example words, and loads it.
        /// </summary>
        public static string LoadFirstRunFile()
        {
            string file = Path.Combine(TempDir(), "StudyUsr.dat");
            AppCore.AppendFile(AppCore.respath + "\\cfg\\BootstrapLearnJapanese.cfg", file, false);
            AppCore.AppendFile(AppCore.respath + "\\cfg\\BootstrapNativeEnglish.cfg", file, true);
            AppCore.AppendFile(AppCore.respath + "\\cfg\\BootstrapWordlist.csv", file, true);
            AppCore.loadFile(file, false, false);
            return file;
        }

        public static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static void Set(object o, string field, object value)
        {
            o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Answers the next input box with reply, as a user would type it, from a timer on this
        /// thread that runs while the box waits.
        /// </summary>
        public static void AnswerInputBox(string reply)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Text == AppCore.version);
                if (box == null) return;
                timer.Dispose();
                box.Controls.OfType<TextBox>().First().Text = reply;
                ((Button)box.AcceptButton).PerformClick();
            };
            timer.Start();
        }

        public static T OpenForm<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Last();
        }
    }
}
