/*
 * Drives the study windows end to end. Each test resets AppCore's shared static state with
 * Kit.Reset, loads words or a file, and opens a window through clsTextCommand or its constructor.
 * It then sets controls or calls private handlers by name, and checks both the window's own fields
 * and AppCore's word and ini data. Clicks on drawn pictures are built from the window's own scale
 * fields, so they keep landing on the same cell when sizes change.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DorteTec.Tests
{
    /// <summary>
    /// The study windows: word-list and file editors, dictionary, quiz and flashcards, and the
    /// text editor, keyboard, clock and Unicode converter.
    /// </summary>
    public class WindowTests
    {
        [Fact]
        public void ListEditorChangesFindsAndDeletesWords()
        {
            Kit.Reset();
            // The words load before the window opens, so the grid starts with one row per word,
            // rows 0 to 2.
            Kit.LoadWords("cat,ねこ,1", "dog,いぬ,2", "fish,さかな,3");
            clsTextCommand.DoTextCommand(null, "listeditor");
            var form = Kit.OpenForm<FrmListEditor>();
            var grid = Kit.Get<DataGridView>(form, "dgrid");
            Assert.Equal(3, grid.RowCount);

            // Making row 1 (dog) current and picking the second variable fills txtVar and txtVal
            // with that word's japanese field.
            grid.CurrentCell = grid.Rows[1].Cells[1];
            var vars = Kit.Get<ListBox>(form, "lstVars");
            vars.SelectedIndex = 1;
            Assert.Equal("japanese", Kit.Get<TextBox>(form, "txtVar").Text);
            Assert.Equal("いぬ", Kit.Get<TextBox>(form, "txtVal").Text);
            Kit.Get<TextBox>(form, "txtVal").Text = "イヌ";
            // Save writes the value into AppCore's word 1 as well as into the grid.
            Kit.Get<Button>(form, "btnSave").PerformClick();
            Assert.Equal("イヌ", AppCore.GetWordVar(1, "japanese"));

            // The found row becomes the current one, so Delete acts on it; the user answers the
            // question with a plain "yes".
            Kit.Get<TextBox>(form, "txtSearch").Text = "さかな";
            Kit.Get<Button>(form, "BtnSearch").PerformClick();
            Kit.AnswerInputBox("yes");
            Kit.Get<Button>(form, "btnDelete").PerformClick();
            // MaxData is the last index, not a count: three words less the deleted fish leave two,
            // so 1.
            Assert.Equal(1, AppCore.MaxData);
            // Fish was index 2, so dog stays at index 1 after the delete.
            Assert.Equal("dog", AppCore.GetWordVar(1, "english"));
            Assert.Equal(2, grid.RowCount);

            // A range smaller than the row picked before keeps the window open.
            Kit.Get<TextBox>(form, "txtTo").Text = "0";
            // txtTo set to 0 limits the grid to word 0 alone, so a single row remains.
            Kit.Get<Button>(form, "btnRefresh").PerformClick();
            Assert.Equal(1, grid.RowCount);
        }
    
        [Fact]
        public void ClockShowsTheLocalZoneOnFirstOpen()
        {
            Kit.Reset();
            // With no zones saved in the ini, the first row defaults to the local zone with a
            // blank title.
            clsTextCommand.DoTextCommand(null, "clock");
            var form = Kit.OpenForm<FrmClock>();
            Assert.Equal(System.TimeZoneInfo.Local.Id, Kit.Get<string[]>(form, "timezones")[0]);
            Assert.Equal("", Kit.Get<string[]>(form, "timezonesTitle")[0]);
            // The first row's hour box is filled with the colour of its time of day.
            var chart = (System.Drawing.Bitmap)Kit.Get<PictureBox>(form, "pictureBox1").Image;
            // Pixel (4, 60) lies inside the first row's hour box, so black there would mean the
            // box was left unfilled.
            Assert.NotEqual(System.Drawing.Color.Black.ToArgb(), chart.GetPixel(4, 60).ToArgb());

            // Closing writes the zones to the ini, storing the count as the last index: one zone
            // is saved as "0".
            form.Close();
            Assert.Equal("0", AppCore.GetIniVal("ClockTimeZoneCount", ""));
            Assert.Equal(System.TimeZoneInfo.Local.Id, AppCore.GetIniVal("ClockTimeZone0", ""));

            // Removing the only zone, a click on the blank row's remove box, then a zone added.
            clsTextCommand.DoTextCommand(null, "clock");
            form = Kit.OpenForm<FrmClock>();
            var box = Kit.Get<PictureBox>(form, "pictureBox1");
            // Maps image column buttonsx + 12 to a control column when the picture and its image
            // differ in size, rounding up: ceil(imageX * box.Width / image.Width). For an image
            // 400 wide shown 800 wide, imageX 100 gives 200.
            int x = ((Kit.Get<int>(form, "buttonsx") + 12) * box.Width + box.Image.Width - 1) / box.Image.Width;
            // The same rounding maps image row 12, the first row's remove box, to a control row.
            var remove = new MouseEventArgs(MouseButtons.Left, 1, x, (12 * box.Height + box.Image.Height - 1) / box.Image.Height, 0);
            Kit.Call(form, "pictureBox1_MouseDown", form, remove);
            // tzonecount holds the last index, so -1 means no zone is left.
            Assert.Equal(-1, Kit.Get<int>(form, "tzonecount"));
            // This second click lands on the now blank row; the count of 0 after the later add
            // shows that it removed nothing.
            Kit.Call(form, "pictureBox1_MouseDown", form, remove);
            Kit.Get<ComboBox>(form, "comboBox1").SelectedIndex = 0;
            // Adding the first zone in the combo box brings the last index back to 0.
            Kit.Call(form, "button1_Click", form, EventArgs.Empty);
            Assert.Equal(0, Kit.Get<int>(form, "tzonecount"));
        }
    
        [Fact]
        public void TextEditorTypesIntoANewWindow()
        {
            Kit.Reset();
            clsTextCommand.DoTextCommand(null, "texteditor");
            var form = Kit.OpenForm<frmTextEditor>();
            foreach (Keys key in new[] { Keys.H, Keys.I, Keys.Return, Keys.A, Keys.Left, Keys.B })
                Kit.Call(form, "frmTextEditor_KeyDown", form, new KeyEventArgs(key));
            Assert.Equal(new[] { "hi", "ba" }, Kit.Get<string[]>(form, "linearray"));

            // Backspace with the cursor after the b removes the b and leaves "a".
            Kit.Call(form, "frmTextEditor_KeyDown", form, new KeyEventArgs(Keys.Back));
            Assert.Equal(new[] { "hi", "a" }, Kit.Get<string[]>(form, "linearray"));

            // A key pressed while the picture has the focus reaches the editor, and a digit on
            // the editor's keyboard, whose top row is the digits, types that digit.
            var box = Kit.Get<PictureBox>(form, "pictureBox1");
            // Sends a key-down message for C straight to the picture box; the editor inserts it at
            // the cursor, in front of "a".
            Kit.Call(box, "ProcessKeyMessage", Message.Create(box.Handle, 0x100, (IntPtr)Keys.C, IntPtr.Zero));
            Kit.Call(form, "oSKToolStripMenuItem_Click", form, EventArgs.Empty);
            var osk = Kit.OpenForm<FrmOsk>();
            int size = Kit.Get<int>(osk, "xscale");
            // Column 7 of the top row, 3 pixels inside the key, is the digit 8, which lands after
            // the c, giving "c8a".
            Kit.Call(osk, "pictureBox1_MouseUp", osk, new MouseEventArgs(MouseButtons.Left, 1, 7 * size + 3, 3, 0));
            Assert.Equal(new[] { "hi", "c8a" }, Kit.Get<string[]>(form, "linearray"));
            // Larger text drawn from the glyph sheets.
            Kit.Call(form, "toolStripMenuItem4_Click", form, System.EventArgs.Empty);
            Kit.Call(form, "bMPRasterToolStripMenuItem_Click", form, System.EventArgs.Empty);
            // The two menu choices together leave the editor at font size 32.
            Assert.Equal(32, Kit.Get<int>(form, "fontsz"));

            // Load and Save ask for the encoding in res/frm/FileFormat.frm.
            var format = new frmInstantForm(AppCore.respath + "\\frm\\FileFormat.frm");
            format.Show();
            Kit.Find<ComboBox>(format, "ini_SelectedFileFormat").Text = "utf-16";
            Kit.Find<Button>(format, "btnOk").PerformClick();
            Assert.Equal("utf-16", AppCore.GetIniVal("SelectedFileFormat", ""));

            // Typing past the right edge, and new lines past the bottom, scroll the view to the
            // cursor.
            for (int n = 0; n < 40; n++)
                Kit.Call(form, "frmTextEditor_KeyDown", form, new KeyEventArgs(Keys.X));
            // After 40 characters the cursor column, less the scrolled xorigin, must lie within
            // the visible width.
            Assert.InRange(Kit.Get<int>(form, "cursorx") - Kit.Get<int>(form, "xorigin"), 0, Kit.Get<int>(form, "xwidth"));
            for (int n = 0; n < 10; n++)
                Kit.Call(form, "frmTextEditor_KeyDown", form, new KeyEventArgs(Keys.Return));
            // The same holds for rows after ten new lines: the cursor row less yorigin stays
            // within yheight.
            Assert.InRange(Kit.Get<int>(form, "cursory") - Kit.Get<int>(form, "yorigin"), 0, Kit.Get<int>(form, "yheight"));
        }
    
        [Fact]
        public void UnicodeConverterNamesLineEnds()
        {
            Kit.Reset();
            clsTextCommand.DoTextCommand(null, "unicodeconverter");
            var form = Kit.OpenForm<FrmUnicodeConvert>();
            // Each character gets a row with its decimal code, its hex code and, for control
            // characters, a name: CR is 13 and d, LF is 10 and a.
            Kit.Get<TextBox>(form, "textBox1").Text = "A\r\nB";
            string table = Kit.Get<TextBox>(form, "textBox2").Text;
            Assert.Contains("65         41     ", table);
            Assert.Contains("13         d      CR", table);
            Assert.Contains("10         a      NewLine", table);
            // The table also gives the whole text as decimal HTML entities.
            Assert.Contains("&#65;&#13;&#10;&#66;", table);

            // In Html Unicode mode the input is read as entities, either hex (&#x41;) or decimal
            // (&#66;), and the decoded text follows a "Text:" heading.
            Kit.Get<ComboBox>(form, "cboDataType").Text = "Html Unicode";
            Kit.Get<TextBox>(form, "textBox1").Text = "&#x41;&#66;";
            Assert.StartsWith("Text:" + System.Environment.NewLine + "AB", Kit.Get<TextBox>(form, "textBox2").Text);
            // A code above the basic plane becomes its surrogate pair.
            Kit.Get<TextBox>(form, "textBox1").Text = "&#x1F600;";
            // 1F600 is above FFFF, so it turns into two UTF-16 units, and the check expects a
            // newline straight after them.
            Assert.StartsWith("Text:" + System.Environment.NewLine + "\U0001F600" + System.Environment.NewLine, Kit.Get<TextBox>(form, "textBox2").Text);
        }
    
        /// <summary>
        /// Clicks the tile that shows the current answer. quizanswer is indexed by quizpos, and
        /// butt[0] is skipped because the tiles start at index 1. First throws, and so fails the
        /// test, when no tile matches.
        /// </summary>
        static void AnswerRight(FrmQuestion quiz)
        {
            string answer = Kit.Get<string[]>(quiz, "quizanswer")[Kit.Get<int>(quiz, "quizpos")];
            Control tile = Kit.Get<Control[]>(quiz, "butt").Skip(1).First(b => b.Text == answer);
            Kit.Call(quiz, "ButtonClick", tile, EventArgs.Empty);
        }

        [Fact]
        public void QuizScoreRisesWithAQuickAnswerAndFallsWhenTimeRunsOut()
        {
            Kit.Reset();
            Kit.LoadWords("cat,ねこ,0", "dog,いぬ,0", "fish,さかな,0", "bird,とり,0", "tree,き,0");
            // Two questions, as clsTextCommand opens the quiz, shown without its modal loop.
            var quiz = new FrmQuestion(2, -1);
            quiz.Show();

            // answernum is the index of the word being asked; its english field is the prompt on
            // LblQuestion.
            int word = Kit.Get<int>(quiz, "answernum");
            int before = AppCore.GetWordVarI(word, "score");
            Assert.Equal(AppCore.GetWordVar(word, "english"), Kit.Get<Label>(quiz, "LblQuestion").Text);
            AnswerRight(quiz);
            // A right answer given in time adds 1 to the word's score.
            Assert.Equal(before + 1, AppCore.GetWordVarI(word, "score"));

            word = Kit.Get<int>(quiz, "answernum");
            before = AppCore.GetWordVarI(word, "score");
            Kit.Set(quiz, "TimeRemaining", 0);
            // With no time left the timeout comes first, so the right answer after it still counts
            // as late and the score falls by 7 in all.
            Kit.Call(quiz, "answered", "XXX-TimeRanOut", null);
            AnswerRight(quiz);
            Assert.Equal(before - 7, AppCore.GetWordVarI(word, "score"));
            // Both questions have now been asked, so the window has closed or hidden itself.
            Assert.True(quiz.IsDisposed || !quiz.Visible);

            // With onechar the only puzzle layout, every question is a spelling puzzle: each tile
            // is the answer with one letter changed.
            Kit.Reset();
            Kit.LoadWords("cat,abcdef,0", "dog,ghijkl,0", "fish,mnopqr,0", "bird,stuvwx,0");
            AppCore.PuzzleLayout[0] = @"\PUZ-V1\puz\onechar";
            for (int seed = 0; seed < 10; seed++)
            {
                // Rnd(-1) followed by Randomize(seed) restarts VB's generator, so each seed gives
                // a sequence that repeats on every run.
                Microsoft.VisualBasic.VBMath.Rnd(-1);
                Microsoft.VisualBasic.VBMath.Randomize(seed);
                quiz = new FrmQuestion(1, -1);
                quiz.Show();
                string answer = Kit.Get<string[]>(quiz, "quizanswer")[Kit.Get<int>(quiz, "quizpos")];
                foreach (Control tile in Kit.Get<Control[]>(quiz, "butt").Skip(1).Take(Kit.Get<int>(quiz, "questionbuttons")))
                    Assert.InRange(tile.Text.Zip(answer, (a, b) => a != b).Count(d => d) + Math.Abs(tile.Text.Length - answer.Length), 0, 1);
                quiz.Dispose();
            }

            // A word that fills all ten template steps is asked up to its last step, and the next
            // word follows.
            Kit.Reset();
            // Ten fields, s0 to s9, make up the word template, and the quiz layout asks for them
            // in that order, split by "/".
            string[] steps = Enumerable.Range(0, 10).Select(n => "s" + n).ToArray();
            // Five words follow, each field sN of word w holding "sN" + "w" + w, such as s3w2, and
            // each score is 0.
            AppCore.loadFile(Kit.WriteFile(Kit.TempDir(), "words.dat", new[] {
                @"\DEF-V1\word\" + string.Join(@"\", steps) + @"\score",
                @"\DEF-V1\qzl\Sequence\ScoreVar",
                @"\QZL-V1\qzl\/" + string.Join("/", steps) + @"\score" }.Concat(Enumerable.Range(0, 5).Select(w =>
                @"\WRD-V1\word\" + string.Join(@"\", steps.Select(s => s + "w" + w)) + @"\0")).ToArray()), false, false);
            quiz = new FrmQuestion(10, -1);
            quiz.Show();
            // s0 is the prompt, so nine answers cover s1 to s9; quizpos then reads 1 because the
            // next word has started at its first step.
            for (int n = 0; n < 9; n++)
                AnswerRight(quiz);
            Assert.Equal(1, Kit.Get<int>(quiz, "quizpos"));
        }

        [Fact]
        public void FlashcardsShowAWordThenItsAnswerAndToggleOff()
        {
            Kit.Reset();
            // The first-run file holds the twelve words that the search below runs through,
            // indexes 0 to 11.
            Kit.LoadFirstRunFile();
            clsTextCommand.DoTextCommand(null, "mouseflash");
            var card = AppCore.flashcardform;
            Assert.True(card.Visible);
            string[] lines = Kit.Get<string[]>(card, "flashcardline");
            // Single fails if the shown english line matches no word or more than one.
            int word = Enumerable.Range(0, 12).Single(i => AppCore.GetWordVar(i, "english") == lines[0]);
            Assert.Equal(AppCore.GetWordVar(word, "japanese"), lines[1]);
            Assert.Equal(AppCore.GetWordVar(word, "romaji"), lines[2]);
            // The next tick shows the whole card, three lines and more, under the prompt line.
            int promptHeight = card.Height;
            Kit.Call(card, "TmrNewWord_Tick", card, EventArgs.Empty);
            Assert.True(card.Height > 2 * promptHeight);

            // mouseflash toggles: a second call disposes the card and sets flashcardform back to
            // null.
            clsTextCommand.DoTextCommand(null, "mouseflash");
            Assert.Null(AppCore.flashcardform);
            Assert.True(card.IsDisposed);
        }

        [Fact]
        public void FileEditorRewritesTheFileAndKeepsABackup()
        {
            Kit.Reset();
            string words = Kit.LoadWords("cat,ねこ,1");
            string file = Kit.WriteFile(Kit.TempDir(), "list.txt",
                @"\DEF-V1\word\english\japanese",
                @"\WRD-V1\word\cat\ねこ",
                @"\WRD-V1\word\dog\いぬ");
            // As fileeditor opens it with the file its dialog returns.
            var form = new FrmListEditor("file", file);
            form.Show();
            var grid = Kit.Get<DataGridView>(form, "dgrid");
            // The grid has one row for each line of the file, the DEF line included, so dog is row
            // 2.
            Assert.Equal(3, grid.RowCount);

            grid.CurrentCell = grid.Rows[2].Cells[1];
            Kit.Get<ListBox>(form, "lstVars").SelectedIndex = 1;
            Kit.Get<TextBox>(form, "txtVal").Text = "イヌ";
            Kit.Get<Button>(form, "btnSave").PerformClick();

            // Saving rewrites the edited line with a trailing splitter and leaves the previous
            // text in file.old.
            Assert.Equal(@"\WRD-V1\word\dog\イヌ\", File.ReadAllLines(file)[2]);
            Assert.Equal(@"\WRD-V1\word\dog\いぬ", File.ReadAllLines(file + ".old")[2]);
            Assert.Equal("イヌ", grid.Rows[2].Cells[3].Value);
            // Editing a file leaves AppCore's loaded list alone, so MaxData is still 0 for the
            // single word cat.
            Assert.Equal(0, AppCore.MaxData);

            // The word file keeps its own template, which the opened file also defines.
            AppCore.savescores(words);
            Assert.Contains(File.ReadAllLines(words), l => l.StartsWith(@"\DEF-V1\word\"));
        }

        [Fact]
        public void DictionaryFindsAWordAndAddsItToTheList()
        {
            Kit.Reset();
            Kit.LoadFirstRunFile();
            clsTextCommand.DoTextCommand(null, "dictionary");
            var form = Kit.OpenForm<frmSearch>();
            form.TxtSearchFor.Text = "bird";
            // Smart search finds just bird, and the grid shows its japanese field with a trailing
            // space.
            form.BtnSmartSearch.PerformClick();
            var grid = Kit.Get<DataGridView>(form, "dgrid");
            Assert.Equal(1, grid.RowCount);
            Assert.Equal("とり ", grid.Rows[0].Cells["japanese"].Value);

            grid.CurrentCell = grid.Rows[0].Cells[2];
            Assert.Contains("tori", form.RtbAdvancedResults.Text);
            // Saying the word is only pressed here, so the test fails only if it throws.
            form.BtnSayIt.PerformClick();

            form.BtnAdd.PerformClick();
            // Add opens the list editor with the found word, and Save and Close appends it as word
            // 12; the grid's trailing space is not stored.
            Kit.Get<Button>(Kit.OpenForm<FrmListEditor>(), "BtnSaveAndClose").PerformClick();
            Assert.Equal(12, AppCore.MaxData);
            Assert.Equal("bird", AppCore.GetWordVar(12, "english"));
            Assert.Equal("とり", AppCore.GetWordVar(12, "japanese"));
            Assert.Equal("tori", AppCore.GetWordVar(12, "romaji"));
        }

        [Fact]
        public void KeyboardTypesDeletesAndJumpsRows()
        {
            Kit.Reset();
            clsTextCommand.DoTextCommand(null, "onscreenkeyboard");
            var osk = Kit.OpenForm<FrmOsk>();
            // xscale is the pixel size of one key cell; every tap lands 3 pixels inside its cell.
            int size = Kit.Get<int>(osk, "xscale");
            // Row -1 is the text bar with its buttons; the key rows start below it.
            Action<int, int> tap = (col, row) => Kit.Call(osk, "pictureBox1_MouseUp", osk,
                new MouseEventArgs(MouseButtons.Left, 1, col * size + 3, (row + 1) * size + 3, 0));
            // maxx is the width of the grid in cells; in the text bar, bar - 2 deletes one
            // character and bar - 3 clears the text.
            int bar = Kit.Get<int>(osk, "maxx") - 3;

            // Row 1 column 0 types q, row 4 column 3 types a space and row 1 column 2 types e.
            tap(0, 1);
            tap(3, 4);
            tap(2, 1);
            Assert.Equal("q e", osk.mytext);
            tap(bar - 2, -1);
            Assert.Equal("q ", osk.mytext);
            // The # key jumps to the symbol row.
            tap(0, 4);
            tap(0, 0);
            Assert.Equal("q !", osk.mytext);
            tap(bar - 3, -1);
            Assert.Equal("", osk.mytext);

            // A layout that sets a small grid, then one that sets none, which gets the default
            // size again.
            AppCore.respath = Kit.TempDir();
            Directory.CreateDirectory(AppCore.respath + "/osk");
            File.Copy(Kit.BaseDir + "/res/osk/Default.osk", AppCore.respath + "/osk/Default.osk");
            Kit.WriteFile(AppCore.respath + "/osk", "Small.osk", @"\DEF-V1\ini\IniVar\IniVal", @"\DEF-V1\osk\Keys\settings",
                @"\INI-V1\ini\OskConfig_SizeX\4", @"\INI-V1\ini\OskConfig_SizeY\4", @"\OSK-V1\osk\|a|b");
            osk = new FrmOsk();
            Kit.Get<ComboBox>(osk, "cboOsk").Text = "Small";
            // Choosing Small in cboOsk loads it at once; its SizeX of 4 makes ButArray 4 wide.
            Assert.Equal(4, Kit.Get<string[,]>(osk, "ButArray").GetLength(0));
            Kit.Get<ComboBox>(osk, "cboOsk").Text = "Default";
            // Default sets no size, so the grid goes back to 64.
            Assert.Equal(64, Kit.Get<string[,]>(osk, "ButArray").GetLength(0));
        }
    }
}
