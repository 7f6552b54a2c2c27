/*
 * Checks AppCore's word file handling and random picks without opening a window. Files written in
 * the line format, where each line's first character is its splitter, are loaded with loadFile,
 * read and changed with GetWordVar and SetWordVar, and written back with savescores.
 * StringSplitter, the IIF blocks and the random pickers are also tested on their own. AppCore
 * keeps the list in static fields, so each test starts with Kit.Reset, and the random tests reseed
 * VB's generator on every pass so that each seed repeats.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Xunit;

namespace DorteTec.Tests
{
    public class WordListTests
    {
        [Fact]
        public void WordFileLoadsChangesAndSavesBack()
        {
            Kit.Reset();
            // The comma-led line is read like the backslash ones because its first character is
            // its splitter; its empty last field is the score.
            string file = Kit.WriteFile(Kit.TempDir(), "words.dat",
                @"\DEF-V1\word\english\japanese\score",
                @"\WRD-V1\word\cat\ねこ\3",
                @",WRD-V1,word,dog,いぬ,");
            AppCore.loadFile(file, false, false);

            // MaxData is the last index, so two words give 1.
            Assert.Equal(1, AppCore.MaxData);
            Assert.Equal("ねこ", AppCore.GetWordVar(0, "japanese"));
            Assert.Equal(3, AppCore.GetWordVarI(0, "score"));
            // An empty field reads as 0, as Val reads it.
            Assert.Equal(0, AppCore.GetWordVarI(1, "score"));

            // The negative score is stored as text and reads back with its sign after the reload.
            AppCore.SetWordVar(1, "score", "-4");
            // A field the template lacks is added to the template.
            AppCore.SetWordVar(0, "note", "pet");
            AppCore.savescores(file);

            Kit.Reset();
            AppCore.loadFile(file, false, false);
            Assert.Equal(1, AppCore.MaxData);
            Assert.Equal("dog", AppCore.GetWordVar(1, "english"));
            Assert.Equal(-4, AppCore.GetWordVarI(1, "score"));
            Assert.Equal("pet", AppCore.GetWordVar(0, "note"));
            // savescores writes over the file and leaves no .bak beside it.
            Assert.False(File.Exists(file + ".bak"));
        }

        [Fact]
        public void StringSplitterReadsItemsCountsAndBrackets()
        {
            // The first character of a line is its splitter, and positions count from 0.
            Assert.Equal("b", StringSplitter.GetItem("/a/b/c", 2));
            // A position past the end gives an empty string rather than an error.
            Assert.Equal("", StringSplitter.GetItem("/a/b", 5));
            // CountItems gives the last position, one less than the number of items.
            Assert.Equal(3, StringSplitter.CountItems("/a/b/c"));
            // "a,,b" holds a, an empty item and b: three items, so the last position is 2.
            Assert.Equal(2, StringSplitter.CountItems("a,,b", ","));
            // Splitters inside brackets or quotes don't split.
            Assert.Equal("(b,c)", StringSplitter.GetItem("a,(b,c),d", ",", 1, "("));
            Assert.Equal("d", StringSplitter.GetItem("a,(b,c),d", ",", 2, "("));
            Assert.Equal(3, StringSplitter.CountItems("a,(b,c),d", ",", "("));
            Assert.Equal("\"x,y\"", StringSplitter.GetItem("1,\"x,y\",2", ",", 1, "\""));
            Assert.Equal("{p,{q}}", StringSplitter.GetItem("{p,{q}},r", ",", 0, "{"));
        }

        [Fact]
        public void IfBlocksInAWordFileTakeOneBranch()
        {
            Kit.Reset();
            // Only the branch whose test holds is loaded: Level is 2, so == takes then, > 5 takes
            // else, and inidefined on an unset key skips its only branch.
            string file = Kit.WriteFile(Kit.TempDir(), "words.dat",
                @"\DEF-V1\ini\IniVar\IniVal",
                @"\DEF-V1\iif\criteria\var1\var2",
                @"\INI-V1\ini\Level\2",
                @"\IIF-V1\iif\==\%INI_Level%\2",
                @"\INI-V1\ini\First\then",
                @"\ELS-V1\iif",
                @"\INI-V1\ini\First\else",
                @"\EIF-V1\iif",
                @"\IIF-V1\iif\>\%INI_Level%\5",
                @"\INI-V1\ini\Second\then",
                @"\ELS-V1\iif",
                @"\INI-V1\ini\Second\else",
                @"\EIF-V1\iif",
                @"\IIF-V1\iif\inidefined\Missing",
                @"\INI-V1\ini\Third\then",
                @"\EIF-V1\iif",
                @"\INI-V1\ini\After\yes",
                @"\DEF-V1\cmd\command",
                @"\CMD-V1\cmd\speechnone");
            AppCore.loadFile(file, false, false);

            Assert.Equal("then", AppCore.GetIniVal("First", ""));
            Assert.Equal("else", AppCore.GetIniVal("Second", ""));
            Assert.Equal("none", AppCore.GetIniVal("Third", "none"));
            Assert.Equal("yes", AppCore.GetIniVal("After", ""));
            // The CMD line speechnone runs while the file loads and sets speech to 0.
            Assert.Equal(0, AppCore.speech);

            // Saving keeps both ELS lines and the CMD line.
            AppCore.savescores(file);
            string[] saved = File.ReadAllLines(file);
            // Both branches are written back, not only the one that was taken.
            Assert.Equal(2, saved.Count(l => l == @"\ELS-V1\iif"));
            Assert.Contains(@"\CMD-V1\cmd\speechnone", saved);
        }

        [Fact]
        public void RandomPicksStayInsideTheList()
        {
            Kit.Reset();
            string file = Kit.WriteFile(Kit.TempDir(), "words.dat",
                @"\DEF-V1\word\english\japanese\kanji\score",
                @"\DEF-V1\qzl\Sequence\ScoreVar",
                // Layouts 0 and 2 ask for kanji, first and last, which no word has; layout 1 is
                // the only valid one.
                @"\QZL-V1\qzl\/kanji/english\score",
                @"\QZL-V1\qzl\/english/japanese\score",
                @"\QZL-V1\qzl\/english/kanji\score",
                @"\WRD-V1\word\cat\ねこ\\0",
                @"\WRD-V1\word\dog\いぬ\\0");
            AppCore.loadFile(file, false, false);

            for (int seed = 0; seed < 300; seed++)
            {
                VBMath.Rnd(-1);
                VBMath.Randomize(seed);
                // Both pickers return a word index from 0 to MaxData, whatever the seed.
                Assert.InRange(AppCore.randans(false), 0, AppCore.MaxData);
                Assert.InRange(AppCore.randansAll(), 0, AppCore.MaxData);
                // Both words have an empty kanji field, so layout 1 is the one that fits.
                Assert.Equal(AppCore.QuizLayout[1], AppCore.GetTemplateByWordAndScoreVar(0, "score"));
                Assert.Equal(1, AppCore.FindRandomQuizByWord(0, false));
                // The result ends with the score variable after a semicolon.
                Assert.EndsWith(";score", AppCore.weightedrandomliketotalrandom());
                // No word is pending, so awakening looks at 100 random words and finds none.
                Assert.True(AppCore.AwakenWord(1));
            }
        }

        [Fact]
        public void RandSortKeepsEveryWord()
        {
            Kit.Reset();
            Kit.LoadWords("a,,", "b,,", "c,,", "d,,", "e,,");
            // Sorted copies are compared, so the shuffle may change the order but must not lose or
            // repeat a word.
            var before = AppCore.WordArray.Take(5).OrderBy(w => w).ToArray();
            for (int seed = 0; seed < 200; seed++)
            {
                VBMath.Rnd(-1);
                VBMath.Randomize(seed);
                clsTextCommand.DoTextCommand(null, "randsort");
                Assert.Equal(before, AppCore.WordArray.Take(5).OrderBy(w => w).ToArray());
                // Slot 5, past the list, stays null, so the shuffle adds nothing.
                Assert.Null(AppCore.WordArray[5]);
            }

            // A list of one word keeps it.
            Kit.Reset();
            Kit.LoadWords("only,,");
            clsTextCommand.DoTextCommand(null, "randsort");
            // The single word comes back as the same comma-led line.
            Assert.Equal(",WRD-V1,word,only,,", AppCore.WordArray[0]);

            // An empty list is left empty.
            Kit.Reset();
            for (int n = 0; n < 10; n++)
                clsTextCommand.DoTextCommand(null, "randsort");
            // The list is still empty after ten shuffles.
            Assert.Null(AppCore.WordArray[0]);
        }

        [Fact]
        public void SafeModeNeverPicksAdultWords()
        {
            Kit.Reset();
            string file = Kit.WriteFile(Kit.TempDir(), "words.dat",
                @"\DEF-V1\word\english\category\score",
                @"\DEF-V1\qzl\Sequence\ScoreVar",
                @"\QZL-V1\qzl\/english/category\score",
                @"\WRD-V1\word\cat\animal\0",
                @"\WRD-V1\word\xxx\Adult\",
                @"\WRD-V1\word\dog\animal\0");
            AppCore.loadFile(file, false, false);
            // safety 1 turns on safe mode; word 1 has the category Adult, so randans must never
            // return 1.
            AppCore.safety = 1;
            for (int seed = 0; seed < 100; seed++)
            {
                VBMath.Rnd(-1);
                VBMath.Randomize(seed);
                Assert.NotEqual(1, AppCore.randans(false));
            }
            // Word 1's empty score reads as 0.
            Assert.Equal(0, AppCore.GetScore(1));

            // The only pending word is adult, so none is awakened; a box that shows anyway is
            // closed, as a user would close it.
            var timer = new Timer { Interval = 100 };
            // Each tick closes any modal form, so a message box cannot block the test.
            timer.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) f.Close(); };
            timer.Start();
            Assert.True(AppCore.AwakenWord(1));
            timer.Dispose();
            // Word 1's score field is still empty, so it was not awakened.
            Assert.Equal("", AppCore.GetWordVar(1, "score"));
        }
    }
}
