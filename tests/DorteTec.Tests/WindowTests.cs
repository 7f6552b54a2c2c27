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
            Kit.LoadWords("cat,ねこ,1", "dog,いぬ,2", "fish,さかな,3");
            clsTextCommand.DoTextCommand(null, "listeditor");
            var form = Kit.OpenForm<FrmListEditor>();
            var grid = Kit.Get<DataGridView>(form, "dgrid");
            Assert.Equal(3, grid.RowCount);

            grid.CurrentCell = grid.Rows[1].Cells[1];
            var vars = Kit.Get<ListBox>(form, "lstVars");
            vars.SelectedIndex = 1;
            Assert.Equal("japanese", Kit.Get<TextBox>(form, "txtVar").Text);
            Assert.Equal("いぬ", Kit.Get<TextBox>(form, "txtVal").Text);
            Kit.Get<TextBox>(form, "txtVal").Text = "イヌ";
            Kit.Get<Button>(form, "btnSave").PerformClick();
            Assert.Equal("イヌ", AppCore.GetWordVar(1, "japanese"));

            Kit.Get<TextBox>(form, "txtSearch").Text = "さかな";
            Kit.Get<Button>(form, "BtnSearch").PerformClick();
            Assert.True(grid.Rows[2].Cells[0].Selected);

            // The user answers the question with a plain "yes".
            grid.CurrentCell = grid.Rows[1].Cells[1];
            Kit.AnswerInputBox("yes");
            Kit.Get<Button>(form, "btnDelete").PerformClick();
            Assert.Equal(1, AppCore.MaxData);
            Assert.Equal("fish", AppCore.GetWordVar(1, "english"));
            Assert.Equal(2, grid.RowCount);
        }
    
        [Fact]
        public void ClockShowsTheLocalZoneOnFirstOpen()
        {
            Kit.Reset();
            clsTextCommand.DoTextCommand(null, "clock");
            var form = Kit.OpenForm<FrmClock>();
            Assert.Equal(System.TimeZoneInfo.Local.Id, Kit.Get<string[]>(form, "timezones")[0]);
            Assert.Equal("", Kit.Get<string[]>(form, "timezonesTitle")[0]);
            // The first row's hour box is filled with the colour of its time of day.
            var chart = (System.Drawing.Bitmap)Kit.Get<PictureBox>(form, "pictureBox1").Image;
            Assert.NotEqual(System.Drawing.Color.Black.ToArgb(), chart.GetPixel(4, 60).ToArgb());

            form.Close();
            Assert.Equal("0", AppCore.GetIniVal("ClockTimeZoneCount", ""));
            Assert.Equal(System.TimeZoneInfo.Local.Id, AppCore.GetIniVal("ClockTimeZone0", ""));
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

            Kit.Call(form, "frmTextEditor_KeyDown", form, new KeyEventArgs(Keys.Back));
            Assert.Equal(new[] { "hi", "a" }, Kit.Get<string[]>(form, "linearray"));
            // Larger text drawn from the glyph sheets.
            Kit.Call(form, "toolStripMenuItem4_Click", form, System.EventArgs.Empty);
            Kit.Call(form, "bMPRasterToolStripMenuItem_Click", form, System.EventArgs.Empty);
            Assert.Equal(32, Kit.Get<int>(form, "fontsz"));
        }
    
        [Fact]
        public void UnicodeConverterNamesLineEnds()
        {
            Kit.Reset();
            clsTextCommand.DoTextCommand(null, "unicodeconverter");
            var form = Kit.OpenForm<FrmUnicodeConvert>();
            Kit.Get<TextBox>(form, "textBox1").Text = "A\r\nB";
            string table = Kit.Get<TextBox>(form, "textBox2").Text;
            Assert.Contains("65         41     ", table);
            Assert.Contains("13         d      CR", table);
            Assert.Contains("10         a      NewLine", table);
            Assert.Contains("&#65;&#13;&#10;&#66;", table);

            Kit.Get<ComboBox>(form, "cboDataType").Text = "Html Unicode";
            Kit.Get<TextBox>(form, "textBox1").Text = "&#x41;&#66;";
            Assert.StartsWith("Text:" + System.Environment.NewLine + "AB", Kit.Get<TextBox>(form, "textBox2").Text);
        }
    }
}
