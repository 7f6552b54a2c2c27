/*
 * Drives each tool window that clsTextCommand.DoTextCommand opens from a command word, then
 * reaches the window's private controls and handlers through Kit's reflection helpers to check
 * what a user would see. Every test begins with Kit.Reset, because AppCore's settings and word
 * list are static and shared by all tests. Tests that write files point them at a fresh temporary
 * folder, or move AppCore.respath there. The bitmap test reads the font sheet bytes itself and
 * checks QuickBlit's drawing against them pixel by pixel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DorteTec.Tests
{
    /// <summary>
    /// The tool windows that clsTextCommand opens from the main menu.
    /// </summary>
    public class ToolWindowTests
    {
        [Fact]
        public void TextTricksRunsTheChosenScriptOverTypedText()
        {
            Kit.Reset();
            clsTextCommand.DoTextCommand(null, "texttricks");
            var form = Kit.OpenForm<FrmTextTricks>();
            Kit.Get<ComboBox>(form, "cboScript").Text = "UpperCase";
            Assert.Contains("capital letters", Kit.Get<Label>(form, "lblInfo").Text);

            Kit.Get<TextBox>(form, "txtSource").Text = "wait...";
            Kit.Get<Button>(form, "btnConvert").PerformClick();
            // The upper-case script also turns the three dots into the single ellipsis character,
            // so the expected result is shorter than the input.
            Assert.Equal("WAIT…", Kit.Get<TextBox>(form, "txtResult").Text);

            // Katakana to hiragana keeps the prolonged sound mark and the middle dot.
            string kana = Kit.WriteFile(Kit.TempDir(), "Kana.tt", @"\DEF-V1\cnv2\trick\var1\var2\var3", @"\CNV-V2\cnv2\kanatohira");
            Assert.Equal("こーひー・かっぷ", clsTextTricks.ConvertWithScript("コーヒー・カップ", kana));
        }

        [Fact]
        public void FileConverterRunsTheScriptOverAFile()
        {
            Kit.Reset();
            string dir = Kit.TempDir();
            string source = Kit.WriteFile(dir, "in.txt", "a<b", "c & café");
            clsTextCommand.DoTextCommand(null, "fileconverter");
            var form = Kit.OpenForm<FrmFileConverter>();
            Kit.Get<ComboBox>(form, "cboScript").Text = "Html";

            // ConvertFile is called directly with both paths, so no file dialog is involved.
            Kit.Call(form, "ConvertFile", source, Path.Combine(dir, "out.txt"));
            // WriteAllLines ends each source line with the system newline, yet the expected output
            // ends each line with a bare LF, and é becomes its hex character reference.
            Assert.Equal("a&lt;b\nc &amp; caf&#xe9;\n", File.ReadAllText(Path.Combine(dir, "out.txt")));
        }

        [Fact]
        public void ResourceBuilderWritesTheWordsWithEmptyScores()
        {
            Kit.Reset();
            Kit.LoadWords("cat,ねこ,5", "dog,いぬ,-2");
            string file = Path.Combine(Kit.TempDir(), "BootstrapWordlist.csv");
            clsTextCommand.DoTextCommand(null, "resourcebuilder");
            Kit.Call(Kit.OpenForm<FrmResourceBuilder>(), "WriteWordlist", file);

            string[] lines = File.ReadAllLines(file);
            // Only the two word lines are written, none of the template, quiz or setting lines
            // that LoadWords also put in its file; lines[1] holding the dog word shows the order
            // is kept.
            Assert.Equal(2, lines.Length);
            Assert.Equal("いぬ", AppCore.GetVar(lines[1], "japanese"));
            Assert.All(lines, l => Assert.Equal("", AppCore.GetVar(l, "score")));
        }

        [Fact]
        public void CharacterMapAddsTheClickedCharacter()
        {
            Kit.Reset();
            clsTextCommand.DoTextCommand(null, "charactermap");
            var form = Kit.OpenForm<FrmCharacterMap>();
            // Row 4, column 1 of page 0 is code 65.
            Kit.Call(form, "picMap_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, 1 * 24 + 3, 4 * 24 + 3, 0));
            // The expected text fits 16 cells of 24 pixels to a row and 256 codes to a page: page
            // 0x30, row 4, column 2 gives 0x3042, the second expected character.
            Kit.Get<NumericUpDown>(form, "numPage").Value = 0x30;
            Kit.Call(form, "picMap_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, 2 * 24 + 3, 4 * 24 + 3, 0));
            // A click beside the grid adds nothing.
            Kit.Call(form, "picMap_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, 16 * 24 + 3, 4 * 24 + 3, 0));
            Assert.Equal("Aあ", Kit.Get<TextBox>(form, "txtChars").Text);
        }

        [Fact]
        public void CalculatorShowsTheValue()
        {
            Kit.Reset();
            clsTextCommand.DoTextCommand(null, "calculator");
            var form = Kit.OpenForm<FrmCalc>();
            Kit.Get<TextBox>(form, "txtExpression").Text = "(2+3)*4-1.5";
            Kit.Get<Button>(form, "btnEquals").PerformClick();
            // (2+3)*4 is 20, and 20 less 1.5 is 18.5.
            Assert.Equal("18.5", Kit.Get<Label>(form, "lblResult").Text);
        }

        [Fact]
        public void BmpBuilderSheetIsWhatRasterTextDraws()
        {
            Kit.Reset();
            // respath moves to a temporary folder, so Build writes its sheets there instead of
            // into the shipped res folder.
            AppCore.respath = Kit.TempDir();
            clsTextCommand.DoTextCommand(null, "frmbmpbuilder");
            Kit.Get<Button>(Kit.OpenForm<FrmBmpBuilder>(), "btnBuild").PerformClick();
            string sheet = AppCore.respath + "/fnt/font32/32-0000.bmp";
            byte[] bmp = File.ReadAllBytes(sheet);
            // A 1-bit BMP has a 62-byte header including its two-colour palette. 128 bytes a row
            // give 1024 pixels across, and there are 1024 rows. That makes 32 by 32 cells of 32
            // pixels, or 1024 codes to a sheet.
            Assert.Equal(62 + 1024 * 128, bmp.Length);

            // "A" is code 65: column 1, row 2 of sheet 0, 32 pixels a side.
            var drawn = new Bitmap(64, 64);
            Cfunc.QuickBlit("A", 0, 0, 32, Color.White, Color.Gray, drawn, 2, false);
            int lit = 0;
            for (int y = 0; y < 32; y++)
            {
                for (int x = 0; x < 32; x++)
                {
                    int px = 32 + x, py = 64 + y;
                    // BMP rows are stored from the bottom up, hence 1023 - py; each byte holds
                    // eight pixels, with the leftmost in the high bit.
                    bool set = (bmp[62 + (1023 - py) * 128 + px / 8] & (0x80 >> (px % 8))) != 0;
                    Assert.Equal(set, drawn.GetPixel(x, y).ToArgb() == Color.White.ToArgb());
                    if (set) lit++;
                }
            }
            // A missing sheet draws one column in every eight on every row.
            Assert.InRange(lit, 20, 4 * 32 - 1);
            // Size 8 draws the same cell at a quarter: every lit source pixel lands in its cell of
            // four by four.
            drawn = new Bitmap(64, 64);
            Cfunc.QuickBlit("A", 0, 0, 8, Color.White, Color.Gray, drawn, 2, false);
            for (int y = 0; y < 32; y++)
                for (int x = 0; x < 32; x++)
                    if ((bmp[62 + (1023 - 64 - y) * 128 + (32 + x) / 8] & (0x80 >> (x % 8))) != 0)
                        Assert.NotEqual(0, drawn.GetPixel(x / 4, y / 4).ToArgb());
            // A character whose code is a multiple of 1024 (the ideographic space) is drawn, and
            // so is the rest of the string.
            Assert.True(Cfunc.QuickBlit("A\u3000A", 0, 0, 32, Color.White, Color.Gray, drawn, 2, false)
                > Cfunc.QuickBlit("AA", 0, 0, 32, Color.White, Color.Gray, drawn, 2, false));

            // Size 24 draws from the cell 48 sheet, in cells 48 wide and 24 high, at half width:
            // each pixel of a lit pair of source columns is drawn.
            Kit.Get<ComboBox>(Kit.OpenForm<FrmBmpBuilder>(), "cboCell").Text = "48";
            Kit.Get<Button>(Kit.OpenForm<FrmBmpBuilder>(), "btnBuild").PerformClick();
            bmp = File.ReadAllBytes(AppCore.respath + "/fnt/font48x/48-0000.bmp");
            // 192 bytes a row give 1536 pixels across, which is 32 cells of 48; 768 rows make 32
            // cells of 24, so this sheet also holds 1024 codes.
            Assert.Equal(62 + 192 * 768, bmp.Length);
            drawn = new Bitmap(64, 64);
            Cfunc.QuickBlit("A", 0, 0, 24, Color.White, Color.Gray, drawn, 2, false);
            int columns = 0;
            for (int x = 0; x < 24; x++)
            {
                bool any = false;
                for (int y = 0; y < 24; y++)
                {
                    // Code 65 is column 1, row 2, so its cell starts at x 48 and y 48; source
                    // columns 2x and 2x + 1 map to drawn column x.
                    int px = 48 + 2 * x, py = 48 + y;
                    // px is always even, so 0xC0 shifted by px % 8 covers the pair px and px + 1
                    // within one byte.
                    if ((bmp[62 + (767 - py) * 192 + px / 8] & (0xC0 >> (px % 8))) != 0)
                        Assert.NotEqual(0, drawn.GetPixel(x, y).ToArgb());
                    any |= drawn.GetPixel(x, y).ToArgb() != 0;
                }
                if (any) columns++;
            }
            // An "A" stretched to twice its width still spans many columns at half width.
            Assert.InRange(columns, 8, 24);
        }

        [Fact]
        public void SpeechCommandsSetTheModeAndSayItWindowOpens()
        {
            Kit.Reset();
            clsTextCommand.DoTextCommand(null, "speechquiz");
            // speechquiz sets speech mode 2 and also clears mute.
            Assert.Equal(2, AppCore.speech);
            Assert.Equal(0, AppCore.mute);
            clsTextCommand.DoTextCommand(null, "speechnone");
            Assert.Equal(0, AppCore.speech);
            clsTextCommand.DoTextCommand(null, "speechall");
            Assert.Equal(3, AppCore.speech);
            // The mode is kept in the settings that every start reloads.
            clsTextCommand.DoTextCommand(null, "reloadglobals");
            Assert.Equal(3, AppCore.speech);
            // On Linux mute only says that speech is off.
            clsTextCommand.DoTextCommand(null, "mute");
            Assert.Equal(0, AppCore.mute);

            clsTextCommand.DoTextCommand(null, "texttospeech");
            var form = Kit.OpenForm<FrmSayit>();
            Kit.Get<TextBox>(form, "txtSay").Text = "hello";
            // No assert follows, so this step passes as long as pressing Say raises no exception.
            Kit.Get<Button>(form, "btnSay").PerformClick();
        }

        [Fact]
        public void LanguagePackTranslatesWindowCaptions()
        {
            Kit.Reset();
            AppCore.respath = Kit.TempDir();
            Directory.CreateDirectory(AppCore.respath + "/mlui");
            // Each line follows the DEF template name\text\string. The first entry is keyed by a
            // control name; the second has an empty name and is keyed by its text.
            Kit.WriteFile(AppCore.respath + "/mlui", "Test.mli",
                @"\DEF-V1\mli\name\text\string",
                @"\MLI-V1\mli\btnEquals\\Equals",
                @"\MLI-V1\mli\\Save\Sichern");
            AppCore.SetIniVal("UiLangPack", "Test.mli");

            // "save" finds the Save entry despite the different case, and a text with no entry
            // comes back unchanged.
            Assert.Equal("Sichern", ThemeUtil.GetTrans("btnAny", "save", false));
            Assert.Equal("Other", ThemeUtil.GetTrans("btnAny", "Other", false));
            // A newly built FrmCalc takes its button caption from the entry keyed by the control's
            // name.
            Assert.Equal("Equals", Kit.Get<Button>(new FrmCalc(), "btnEquals").Text);
        }
    }
}
