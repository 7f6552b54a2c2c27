/*
 * Implements a dictionary lookup window that scans line-based dictionary files, lists matching
 * entries in a grid and shows each entry's details in a rich text box. A search runs WordSearch in
 * "main" mode. That pass applies the file's INI-V1 settings, stores each matching DCT-V1 line in
 * the results array and adds a grid row whose hidden first cell holds that array index. Selecting
 * a row prints the entry with the Dict_DetailsLayout and arms CountDown; the timer then runs
 * further WordSearch passes in "details" mode, stage by stage, on files and keys named by the
 * Dict_Details_ settings. The add, speak and keypad buttons act on the current selection through
 * GetSelectedItem, and the chosen dictionary is saved on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DorteTec
{
    /// <summary>
    /// Dictionary search form: its shared state is the results array plus the resultscount,
    /// CountDown and detailsstage fields, which link searching, selection and the timed detail
    /// stages.
    /// </summary>
    public class frmSearch : Form
    {
        /// <summary>
        /// Built at load time by DefineDataGrid and placed over LstResults. Once it exists, every
        /// result path uses it and the list box stays hidden.
        /// </summary>
        private DataGridView dgrid;
        private IContainer components;
        internal Button BtnAdd;
        internal Button BtnSmartSearch;
        internal ListBox LstResults;
        internal TextBox TxtSearchFor;
        internal Label Label1;
        internal RichTextBox RtbAdvancedResults;
        internal Button BtnSayIt;
        internal Button btnKeypad;
        private ComboBox cboDictionary;
        internal Label label2;
        private Timer timer1;
        private SplitContainer splitContainer1;

        /// <summary>
        /// Raw DCT-V1 lines of the last main search, indexed by the number stored in grid column 0.
        /// The main search limit of 1000 matches this capacity.
        /// </summary>
        private string[] results = new string[1000];
        /// <summary>
        /// Details layout captured right after the main search, so the INI-V1 lines of later detail
        /// files can't change how a selected entry is first printed.
        /// </summary>
        private string mainDetails = "";
        // Check CountDown in timer sub before changing these vars!
        private int resultscount = -1;
        /// <summary>
        /// Milliseconds until the next detail stage, counted down by 100 per timer tick. Negative
        /// values mean no stage is pending.
        /// </summary>
        private int CountDown = -1000;
        /// <summary>
        /// Stage 1 reads the unsuffixed Dict_Details_ keys; stage n above 1 reads the keys ending
        /// in n.
        /// </summary>
        private int detailsstage = 1;
        /// <summary>
        /// Opacity set in the designer, kept so the form can start invisible and fade in to it when
        /// shown.
        /// </summary>
        private double Opacity2 = 0d;

        /// <summary>
        /// Load and FormClosed are wired here, while Shown and FormClosing are wired in
        /// InitializeComponent.
        /// </summary>
        public frmSearch()
        {
            InitializeComponent();
            this.Load += frmSearch_Load;
            this.FormClosed += frmSearch_FormClosed;
        }

        /// <summary>
        /// Restores the caption after WordSearch has replaced it with the searching notice.
        /// </summary>
        private void ResetTitle()
        {
            this.Text = "Dictionary";
        }

        /// <summary>
        /// Prepares the form before it is shown: theme, fonts, the result grid and the dictionary
        /// list with a preselected entry.
        /// </summary>
        private void frmSearch_Load(object sender, EventArgs e)
        {
            ThemeUtil.ThemeUi(this);
            // The opacity is zeroed only after being stored, so frmSearch_Shown can fade back to
            // the original value.
            Opacity2 = Opacity;
            Opacity = 0;
            this.BringToFront();

            string listfont = AppCore.GetIniVal("DefaultListFont", "");
            // An empty DefaultListFont setting falls back to the generic monospace family, which
            // keeps ToColumns' padded columns aligned.
            if (listfont=="") {LstResults.Font = new Font(FontFamily.GenericMonospace, 12);} else {LstResults.Font = new Font(listfont,12);}
            DefineDataGrid();
            LstResults.Height = LstResults.Parent.Height;
            if (AppCore.UiTheme!="" && AppCore.UiTheme!="default") {splitContainer1.BackColor = ThemeUtil.ColorNum(-1);}
            if (AppCore.GetIniVal("DictIme", "").ToLower() == "hiragana") {this.TxtSearchFor.ImeMode = ImeMode.Hiragana;}
            ResetTitle();
            
            string NativeLan = AppCore.GetIniVal("PrimaryLanugage", "");
            string StudyLan = AppCore.GetIniVal("StudyLanugage", "");
            string DefaultDict ="";
            // Each *.dic file in the dict folder under respath becomes one combo entry named by
            // its path with the folder and extension stripped.
            string[] DictFiles = Directory.GetFiles(FilePaths.PathFix(AppCore.respath + FilePaths.slash + "dict"), "*.dic");
            for (int y = 0; y < DictFiles.Length; y++)
            {
                var dictfile = DictFiles[y];
                string SuggestedDictionary = dictfile.Replace(".dic", "").Replace(AppCore.respath + FilePaths.slash + "dict" + FilePaths.slash, "").Replace("./", "");
                // A study_native name always takes the default, even over an earlier match. A
                // native_study name is used only while nothing has matched. With StudyLan "ja" and
                // NativeLan "en", "ja_en" wins over "en_ja" whichever file is listed first.
                if (SuggestedDictionary == StudyLan + "_" + NativeLan) {DefaultDict = SuggestedDictionary;}
                if (SuggestedDictionary == StudyLan + "-" + NativeLan) {DefaultDict = SuggestedDictionary;}
                if (SuggestedDictionary == NativeLan + "_" + StudyLan & DefaultDict == "") {DefaultDict = SuggestedDictionary;}
                if (SuggestedDictionary == NativeLan + "-" + StudyLan & DefaultDict == "") {DefaultDict = SuggestedDictionary;}
                cboDictionary.Items.Add(SuggestedDictionary);
            }
            // A saved LastDictionary takes precedence; the computed default applies only when none
            // is stored.
            cboDictionary.Text = AppCore.GetIniVal("LastDictionary", DefaultDict);
        }
        /// <summary>
        /// Any key press rearms CountDown with the first-stage wait, and Enter starts the search.
        /// </summary>
        private void TxtSearchFor_KeyDown(object sender, KeyEventArgs e)
        {
            CountDown = VisualBasicCompat.CInt(AppCore.GetIniVal("Dict_Details_Wait", "-1000"));
            if (e.KeyCode == Keys.Enter) {BtnSmartSearch_Click(sender, e);}
        }

        /// <summary>
        /// Builds a read-only, single-row-select grid with the list box's size, position and
        /// anchor, then hides the list box. Changing the current cell drives the detail display.
        /// </summary>
        private void DefineDataGrid()
        {
            dgrid = new DataGridView();
            dgrid.Width = LstResults.Width;
            dgrid.Height = LstResults.Parent.Height;
            dgrid.Location = LstResults.Location;
            dgrid.BringToFront();
            dgrid.MultiSelect = false;
            dgrid.Font = new Font(AppCore.DefaultFont, 10);
            dgrid.ScrollBars = ScrollBars.Both;
            dgrid.ColumnCount = 0;
            dgrid.ReadOnly = true;
            dgrid.RowHeadersWidth = 16;
            dgrid.RowHeadersVisible = false;
            dgrid.AllowUserToResizeRows = false;
            dgrid.ColumnHeadersVisible = true;
            dgrid.AllowUserToAddRows = false;
            dgrid.AllowUserToDeleteRows = false;
            dgrid.Anchor = LstResults.Anchor;
            dgrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Only non-default themes recolor the grid; the selection colors swap background and
            // theme color -1.
            if (AppCore.UiTheme!="" && AppCore.UiTheme!="default") {dgrid.BackgroundColor = ThemeUtil.ColorNum(0);dgrid.DefaultCellStyle.BackColor = ThemeUtil.ColorNum(0);dgrid.DefaultCellStyle.SelectionForeColor = ThemeUtil.ColorNum(0);dgrid.DefaultCellStyle.SelectionBackColor = ThemeUtil.ColorNum(-1);}
            LstResults.Parent.Controls.Add(dgrid);
            LstResults.Visible = false;
            // CurrentCellChanged also fires while rows are cleared and refilled, and the handler
            // guards against that with resultscount and CurrentRow.
            dgrid.CurrentCellChanged += DataGrid_SelectedIndexChanged;
        }


        private void BtnSmartSearch_Click(object sender, EventArgs e)
        {
            // Dict_ settings are cleared before each search so values from the previously chosen
            // dictionary don't carry over. The dictionary file sets them again through its INI-V1
            // lines. An empty search changes nothing, so the shown results keep their settings.
            if (string.IsNullOrEmpty(TxtSearchFor.Text)) return;
            AppCore.SetAllIniVal("Dict_", "", true);
            int intfinds = 0;
            // The search runs on the file named by the combo text, as a "word" search with a limit
            // of 1000 matches, equal to the results array size.
            intfinds = WordSearch(AppCore.respath + FilePaths.slash + "dict" + FilePaths.slash + cboDictionary.Text + ".dic", TxtSearchFor.Text.ToString(), "main", 1000, "word", "");
            // Read after WordSearch, because the dictionary's INI-V1 lines have just set Dict_
            // values again.
            mainDetails = AppCore.GetIniVal("Dict_DetailsLayout", "");

            if (intfinds > 0)
            {
                if (dgrid==null) {
                    LstResults.SelectedIndex = 0;
                } else {
                    // Rows are sorted on column 1, which holds the padded match marker ("$ ", "* "
                    // or ". ") followed by the first field, so entries with the same marker are
                    // grouped. The first row is then selected, which shows its details.
                    dgrid.Sort(dgrid.Columns[1], ListSortDirection.Ascending);
                    dgrid.CurrentCell = dgrid.Rows[0].Cells[1];    
                }
            }
            else
            {
                string notfoundmsg = ThemeUtil.GetTrans("NoResults", "No Results", false);
                // With no matches the grid is reduced to one column with one message row.
                // GetSelectedItem returns -1 for fewer than two columns, so the add and speak
                // buttons ignore that row.
                dgrid.ColumnCount = 1;
                dgrid.Rows.Add();
                dgrid.Rows[0].Cells[0].Selected = true;
                dgrid.Columns[0].Width = 200;
                dgrid.Rows[0].Cells[0].Style.Font = dgrid.Font;
                dgrid.Rows[0].Cells[0].Value = notfoundmsg;
            LstResults.Items.Add(notfoundmsg);
            }
        }
        /// <summary>
        /// With the timer's default 100 ms interval, each tick takes 100 off a positive CountDown.
        /// Only a wait that is a multiple of 100 lands exactly on zero: 300 fires on the third
        /// tick, while 250 stops at -50.
        /// </summary>
        private void Timer1_Tick(System.Object sender, EventArgs e)
        {
            // resultscount is -1 until a main search has stored at least one result.
            if (resultscount < 0) return;
            if (CountDown > 0) CountDown -= 100;
            // Note that time between detail layouts is dependant on (CountDown=0).
            // Everytime CountDown gets to 0, it resets to -1000 (off)
            // Stage 1 is detail set 0
            // Stage 2 is detail set 1 - to infinity
            if (CountDown == 0)
            {
                // The countdown is disarmed before the search runs, so the stage can't fire twice.
                CountDown = -1000;

                // DataGrid Triggered Timer End
                if (GetSelectedItem() >= 0)
                {
                    string selectedindex = GetSelectedItem().ToString();

                    // Look for extra answers
                    string stageid = detailsstage.ToString();
                    if (detailsstage == 1) stageid = "";
                    // The selected result's field named by Dict_Details_LookFor becomes the search
                    // text, and that field name is also passed as the language key for "symb"
                    // searches. The file, type and limit (50 by default) come from the same
                    // stage's keys.
                    WordSearch(AppCore.GetIniVal("Dict_Details_File" + stageid, ""), AppCore.GetVar(results[VisualBasicCompat.CInt(selectedindex)], AppCore.GetIniVal("Dict_Details_LookFor" + stageid, "")), "details", VisualBasicCompat.CInt(AppCore.GetIniVal("Dict_Details_ResultsLimit" + stageid, "50")), AppCore.GetIniVal("Dict_Details_Type" + stageid, ""), AppCore.GetIniVal("Dict_Details_LookFor" + stageid, ""));
                    // Show line break inbetween word details
                    AppendNewLine();
                    detailsstage += 1;
                    // The next stage runs only if a Dict_Details_Wait key exists for its number.
                    // Otherwise the default -1000 ends the chain.
                    CountDown = VisualBasicCompat.CInt(AppCore.GetIniVal("Dict_Details_Wait" + detailsstage, "-1000"));
                }
            }

        }
        /// <summary>
        /// Scans a dictionary file line by line and returns the number of DCT-V1 lines that
        /// matched, up to findlimit. An empty search text or a missing file returns 0 before the
        /// form is touched. In "main" mode matches go to results and the grid; in "details" mode
        /// they are appended to the details box.
        /// </summary>
        public int WordSearch(string filen, string findword, string mode, int findlimit, string searchtype, string searchlang)
        {
            if (string.IsNullOrEmpty(findword)) return 0;
            if (!File.Exists(filen)) return 0;
            int findcount = 0;
            string myformat = "undefined";
            this.Text = " *** Searching ***";
            this.Refresh();

            // Only the main pass resets the result views and the counter; detail passes add to the
            // details box and leave the selection in place.
            if (mode == "main")
            {
                dgrid?.Rows.Clear();
                dgrid?.Columns.Clear();
                LstResults.Items.Clear();
                resultscount = -1;
            }
            this.SuspendLayout();
            string lasttemp="";
            string lastline = "";

            StreamReader myfilex = new StreamReader(FilePaths.PathFix(filen));
            while (myfilex.Peek() >= 0 & findcount < findlimit)
            {
                
                string Lin = myfilex.ReadLine();
                // A line starting with "^" continues the previous record. The splitter and first
                // two items of the line before it are rebuilt as a prefix and joined to the rest
                // of the "^" line. The prefix is computed at the first such line and reused for
                // every later one in the same pass.
                if (VisualBasicCompat.Left(Lin, 1) == "^") {
                    if (lasttemp == "") {
                        string xsplitter2 = AppCore.GetSplitter(lastline);
                        lasttemp = xsplitter2 + StringSplitter.GetItem(lastline, xsplitter2, 1) + xsplitter2 + StringSplitter.GetItem(lastline, xsplitter2, 2) + xsplitter2;
                    }
                    Lin = lasttemp + VisualBasicCompat.SafeSub(Lin, 1, Lin.Length-1);
                }

                string xsplitter = AppCore.GetSplitter(Lin);
                string doctype = StringSplitter.GetItem(Lin, xsplitter, 1);
                // INI-V1 lines store settings from the file itself. The splitter is found again
                // for every line, so lines may use different separators.
                if (doctype.Equals("INI-V1"))
                {
                    
                    // In a detail pass, lines containing Dict_Details_ are skipped, so a details
                    // file can't rewrite the stage chain that is running.
                    if (!(mode!="main" && Lin.Contains("Dict_Details_"))) {
                        AppCore.SetIniVal(AppCore.GetVar(Lin, "inivar"), AppCore.GetVar(Lin, "inival"), VisualBasicCompat.CBool(AppCore.GetVar(Lin, "ramvar")));
                    }
                }
                else if (doctype.Equals("DCT-V1"))
                {
                    bool validsearch = false;
                    if (Lin.Length > 0)
                    {
                        // "word" search: case-insensitive substring anywhere in the whole line,
                        // separators and field names included.
                        if (searchtype == "word") {if (Lin.ToLower().Contains(findword.ToLower())) {validsearch = true;}}
                        if (searchtype == "symb")
                        {
                            // "symb" search runs the other way: the line's field named by
                            // searchlang must occur inside the search text. Searching "abc"
                            // matches a line whose field is "b"; an empty field never matches.
                            string cf = AppCore.GetVar(Lin, searchlang).ToLower();
                            if (cf.Length > 0) {if (findword.ToLower().Trim().Contains(cf)) {validsearch = true;}}
                        }
                    }

                    if (validsearch)
                    {
                        string searchheader = ". ";
                        // Items from index 3 on are compared one by one. An exact match sets "$ "
                        // and a prefix match sets "* ". Each later match overwrites the earlier
                        // marker, so the last matching item decides.
                        for (int i = 3; i < StringSplitter.CountItems(Lin, xsplitter); i++)
                        {
                            string currentlook = StringSplitter.GetItem(Lin, xsplitter, i).Trim();
                            if (findword.ToLower() == currentlook.ToLower()) { searchheader = "$ "; } else if (VisualBasicCompat.Left(currentlook, findword.Length).ToLower()==findword.ToLower()) {searchheader = "* ";}
                        }
                        if (mode == "main")
                        {
                            resultscount += 1;
                            // The slot index travels with the row (grid column 0, or the text
                            // after the list item's backtick) so a selection can find its line
                            // again.
                            results[resultscount] = Lin;
                            if (myformat == "undefined") {myformat = AppCore.GetIniVal("Dict_ResultsLayout", "");}
                            if (dgrid==null) {LstResults.Items.Add(searchheader + ToColumns(Lin, myformat).Replace("`", "") + "                         " + "`" + resultscount);}
                            AddLineToDataGrid(Lin, myformat, resultscount, searchheader);
                        }
                        if (mode == "details")
                        {
                            if (myformat == "undefined") {myformat = AppCore.GetIniVal("Dict_DetailsLayout", "");}
                            showdetails(Lin, myformat);
                        }
                        findcount += 1;
                    }
                }
                else
                {
                    // Lines of any other type go to AppCore.ReadWordLine, together with the reader
                    // itself passed by reference.
                    AppCore.ReadWordLine(Lin, -1, true, ref myfilex);
                }
                lastline = Lin;
            }
            myfilex.Close();
            ResetTitle();
            this.ResumeLayout();
            return findcount;
        }
        /// <summary>
        /// Appends one entry to the details box, following a layout of tokens. C1 to C6 set the
        /// color of the text that follows, BR inserts a line break, and any other token is written
        /// literally, with %field% placeholders filled from the line. The user's selection is
        /// restored afterwards.
        /// </summary>
        public void showdetails(string lin, string myDetailsLayout)
        {
            // Save User Settings
            int tss = RtbAdvancedResults.SelectionStart;
            int tsl = RtbAdvancedResults.SelectionLength;
            bool isnewline = false;
            RtbAdvancedResults.SelectionLength = 0;
            // The caret is moved to the end, so each write through SelectedText appends instead of
            // replacing the selection.
            RtbAdvancedResults.SelectionStart = RtbAdvancedResults.Text.Length;

            string mysplitter = AppCore.GetSplitter(myDetailsLayout);
            for (int i = 1; i <= StringSplitter.CountItems(myDetailsLayout, mysplitter); i++)
            {
                string currentitem = StringSplitter.GetItem(myDetailsLayout, mysplitter, i);
                switch (currentitem)
                {
                    case "C1":
                        {
                            RtbAdvancedResults.SelectionColor = ThemeUtil.ColorNum(1);
                            break;
                        }
                    case "C2":
                        {
                            RtbAdvancedResults.SelectionColor = ThemeUtil.ColorNum(2);
                            break;
                        }
                    case "C3":
                        {
                            RtbAdvancedResults.SelectionColor = ThemeUtil.ColorNum(3);
                            break;
                        }
                    case "C4":
                        {
                            RtbAdvancedResults.SelectionColor = ThemeUtil.ColorNum(4);
                            break;
                        }
                    case "C5":
                        {
                            RtbAdvancedResults.SelectionColor = ThemeUtil.ColorNum(5);
                            break;
                        }
                    case "C6":
                        {
                            RtbAdvancedResults.SelectionColor = ThemeUtil.ColorNum(6);
                            break;
                        }
                    case "BR":
                        {
                            // Clearing the flag after BR keeps a layout that ends in BR from
                            // getting a second trailing break.
                            isnewline = false;
                            RtbAdvancedResults.SelectedText = Environment.NewLine;
                            break;
                        }
                    default:
                        {
                            // For example, the layout "C1;%word%;BR;C2;%meaning%" writes the word
                            // in color 1, a line break, the meaning in color 2 and then a final
                            // break.
                            if (currentitem.Contains("%")) {RtbAdvancedResults.SelectedText = AppCore.DoStringVars(currentitem, lin, "%");} else {RtbAdvancedResults.SelectedText = currentitem;}
                            isnewline = true;
                            break;
                        }
                }
            }

            if (isnewline) {RtbAdvancedResults.SelectedText = Environment.NewLine;}
            RtbAdvancedResults.SelectionStart = tss;
            RtbAdvancedResults.SelectionLength = tsl;
        }
        /// <summary>
        /// Adds a line break at the end of the details box with the same save-and-restore of the
        /// selection as showdetails, so entries and detail stages stay visually separated.
        /// </summary>
        public void AppendNewLine()
        {
            int tss = RtbAdvancedResults.SelectionStart;
            int tsl = RtbAdvancedResults.SelectionLength;
            RtbAdvancedResults.SelectionLength = 0;
            RtbAdvancedResults.SelectionStart = RtbAdvancedResults.Text.Length;
            RtbAdvancedResults.SelectedText = Environment.NewLine;
            RtbAdvancedResults.SelectionStart = tss;
            RtbAdvancedResults.SelectionLength = tsl;
        }

        /// <summary>
        /// Adds one grid row from a layout of alternating field-name and width items. Column 0
        /// holds the hidden result index, column 1 holds the marker plus the first field, and each
        /// pair takes its own column after that.
        /// </summary>
        private void AddLineToDataGrid(string Lin, string myformat, int resultscount, string header)
        {
            string xsplitter = AppCore.GetSplitter(myformat);
            int numitems = StringSplitter.CountItems(myformat, xsplitter);
            // The column count only grows. For the format "word;10;read;8", numitems is 4 and the
            // grid gets 4 columns: index, marker, then "word" at 90 px and "read" at 72 px.
            if (dgrid.ColumnCount < numitems / 2 + 2) {dgrid.ColumnCount = numitems / 2 + 2;}

            DataGridViewRow newrow = new DataGridViewRow();
            newrow.CreateCells(dgrid);
            newrow.DefaultCellStyle.ForeColor = ThemeUtil.ColorNum(-1);
            dgrid.Columns[0].Visible = false;
            newrow.Cells[0].Value = resultscount;
            dgrid.Columns[1].Width = 16;
            for (int i = 1; i < numitems; i += 2)
            {
                string currentformatitem = StringSplitter.GetItem(myformat, xsplitter, i);
                int formatitemwidth = VisualBasicCompat.CInt(StringSplitter.GetItem(myformat, xsplitter, i + 1));

                int valueoforirnalgridcolumn = (i - 1) / 2 + 2;
                dgrid.Columns[valueoforirnalgridcolumn].Name = currentformatitem;
                // Widths in the layout are character counts, turned into pixels at 9 per
                // character.
                dgrid.Columns[valueoforirnalgridcolumn].Width = formatitemwidth * 9;

                // Create New Cell
                string newcellstring = AppCore.GetVar(Lin, currentformatitem);
                // Padding the marker to 20 characters puts the first field at the same position in
                // every row of the sorted column.
                if (i==1) {newrow.Cells[1].Value = (header.PadRight(20) + newcellstring);}
                newrow.Cells[valueoforirnalgridcolumn].Value = newcellstring + " ";
                newrow.Cells[valueoforirnalgridcolumn].Style.Font = dgrid.Font;
                
            }
            dgrid.Rows.Add(newrow);
        }

        /// <summary>
        /// Builds fixed-width text from the same name/width pairs. Each field is padded to its
        /// width, cut to it and followed by a space: a width of 5 turns "elephant" into "eleph ".
        /// </summary>
        public string ToColumns(string Lin, string myformat)
        {
            string result = "";
            string xsplitter2 = AppCore.GetSplitter(myformat);
            for (int i = 1; i < StringSplitter.CountItems(myformat, xsplitter2); i += 2)
            {
                string currentformatitem = StringSplitter.GetItem(myformat, xsplitter2, i);
                int formatitemwidth = VisualBasicCompat.CInt(StringSplitter.GetItem(myformat, xsplitter2, i + 1));
                result = result + VisualBasicCompat.SafeSub(AppCore.GetVar(Lin, currentformatitem).PadRight(formatitemwidth), 0, formatitemwidth) + " ";
            }
            return result;
        }
        /// <summary>
        /// Starts the touch keyboard from the common program files folder, or the system on-screen
        /// keyboard if that file is absent.
        /// </summary>
        private void osk()
        {

            var cp = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\Microsoft Shared\ink\TabTip.exe";
            if (!FilePaths.exists(cp)) {cp = Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\osk.exe";}

            var proc = new System.Diagnostics.Process();
            proc.StartInfo.FileName = cp;
            proc.StartInfo.Arguments = "";
            proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            proc.Start();
        }

        /// <summary>
        /// The timer is stopped so no detail stage fires while the form closes.
        /// </summary>
        private void frmSearch_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Save last used dictionary
            timer1.Enabled = false;
            AppCore.SetIniVal("LastDictionary", cboDictionary.Text);
        }
        /// <summary>
        /// Each change of grid row clears the details box, prints the selected entry with the main
        /// layout and restarts the detail chain at stage 1.
        /// </summary>
        private void DataGrid_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection color is set again here for themed UIs.
            if (AppCore.UiTheme!="" && AppCore.UiTheme!="default") {dgrid.DefaultCellStyle.SelectionBackColor = ThemeUtil.ColorNum(-1);}
            RtbAdvancedResults.Clear();
            // This guard covers events raised while a search is clearing and refilling the grid,
            // before any result exists.
            if (resultscount < 0) return;
            if (dgrid.CurrentRow == null) return;
            CountDown = VisualBasicCompat.CInt(AppCore.GetIniVal("Dict_Details_Wait", "-1000"));
            detailsstage = 1;
            // Column 0 holds the slot in results, so the details follow the underlying line even
            // after the grid has been sorted.
            string foundindex = dgrid.CurrentRow.Cells[0].Value.ToString();
            showdetails(results[VisualBasicCompat.CInt(foundindex)], mainDetails);
            AppendNewLine();
        }

        private void LstResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            RtbAdvancedResults.Clear();
            if (resultscount < 0) return;
            // Note that time between detail layouts is dependant on (CountDown=0).
            // Everytime CountDown gets to 0, it resets to -1000 (off)
            CountDown = VisualBasicCompat.CInt(AppCore.GetIniVal("Dict_Details_Wait", "-1000"));

            // Stage 1 is detail set 0
            // Stage 2 is detail set 1 - to infinity
            detailsstage = 1;

            // The item's text holds only one backtick, since ToColumns output has them stripped,
            // so item 1 is the result index appended after it.
            string foundindex = StringSplitter.GetItem(LstResults.Text, "`", 1);
            showdetails(results[VisualBasicCompat.CInt(foundindex)], mainDetails);
            AppendNewLine();
        }
        /// <summary>
        /// Copies the selected dictionary entry into the wordlist. An existing word with the same
        /// fields gets its score adjusted and opens in the editor. Otherwise a matching non-RAM
        /// template is chosen and a new word is opened in add mode.
        /// </summary>
        private void BtnAdd_Click_1(object sender, EventArgs e)
        {
            int selectedindex = GetSelectedItem();
            if (selectedindex < 0) return;

            // now find the column layout
            string mytemplate = AppCore.GetIniVal("Dict_AddItems", ""); // E.g., %English%<%Japanese%|%Japanese_Hiragana%$%Japanese_Romaji%>%%kanji%
            // Without Dict_AddItems, the field names are taken from the template named by the
            // entry's second item, from its third item on, joined with ";".
            if (mytemplate.Length == 0)
            {
                // if there is no manual defination find using template
                string linesplitter = AppCore.GetSplitter(results[selectedindex]);
                string tempname2 = StringSplitter.GetItem(results[selectedindex], linesplitter, 2);
                string mytemplate2 = AppCore.GetTemplate(tempname2);
                string templatesplitter = AppCore.GetSplitter(mytemplate2);
                for (int i = 3; i <= StringSplitter.CountItems(mytemplate2, templatesplitter); i++) { mytemplate += ";" + StringSplitter.GetItem(mytemplate2, templatesplitter, i); }
            }
            
            string columndefsplit = AppCore.GetSplitter(mytemplate);
            int totalcells = StringSplitter.CountItems(mytemplate, columndefsplit);

            // # check word already exists
            for (int i = 0; i <= AppCore.MaxData; i++)
            {
                bool wordexists = true;
                for (int j = 1; j <= totalcells; j++)
                {
                    string currenttestcell = StringSplitter.GetItem(mytemplate, columndefsplit, j);
                    string doesexists = AppCore.GetWordVar(i, currenttestcell).Trim().ToLower();
                    string didexists = AppCore.GetVar(results[selectedindex], currenttestcell).ToLower().Trim();

                    // Lang-Comp Check 
                    if (AppCore.GetIniVal("NativeLanugage", "").Contains(currenttestcell))
                    {
                        // if the cell is primary and the word has a length it must be the right word
                        if (doesexists.Length == 0) {wordexists = false;}
                    }
                    else
                    {
                        // if it's not a lang-comp style cell (primary/studing lang) then it must be exactly the same
                        if (doesexists != didexists) {wordexists = false;}
                    }
                }
                if (wordexists)
                {


                    VisualBasicCompat.MsgBox("Word already in wordlist!");

                    // Is it in the quiz?
                    int foundquiz = AppCore.FindRandomQuizByWord(i, false);
                    string scorevar = AppCore.GetVar(AppCore.QuizLayout[foundquiz], "ScoreVar").ToLower();
                    if (scorevar == "") scorevar = "score";
                    string wordscore = AppCore.GetWordVar(i, scorevar);
                    int newwordscore = 999;
                    // A stored score is reduced by 5 and floored at 0, so 12 becomes 7 and 3
                    // becomes 0. An empty score or 999 is written as 999.
                    if (wordscore != "" && wordscore != "999")
                    {
                        // If the word is in the quiz, take 5 (Energy) off the score
                        newwordscore = VisualBasicCompat.CInt(wordscore);
                        newwordscore -= 5;
                        // However, don't set the score to be less than unasweard unquistionables (0) just for an energy count
                        if (newwordscore <= 0) newwordscore = 0;
                    }

                    AppCore.SetWordVar(i, scorevar, newwordscore.ToString());


                    // Word Already In Wordlist!, Edit Instead?
                    FrmListEditor wordexistseditmode = new FrmListEditor("show", i.ToString());
                    wordexistseditmode.Show();
                    return;
                }
            }

            // # find out which template should be auto-used
            string templatesplitbits = AppCore.GetSplitter(mytemplate);
            string usewhichtemplate = "";
            // Templates are scanned until the first null name, and RAM-only ones are skipped. A
            // template qualifies when it has a non-empty value for every wanted field, and the
            // last qualifying template wins.
            for (int i = 0; AppCore.ArrayTemplateName[i] != null; i++)
            {
                if (!AppCore.ArrayTemplateRam[i])
                {

                    bool isvalidtemplate = true;
                    for (int j = 1; j <= StringSplitter.CountItems(mytemplate, templatesplitbits); j++)
                    {
                        if (AppCore.GetVar(AppCore.ArrayTemplate[i], StringSplitter.GetItem(mytemplate, templatesplitbits, j)) == "") { isvalidtemplate = false; }
                    }
                    if (isvalidtemplate) { usewhichtemplate = AppCore.ArrayTemplate[i]; }
                }
            }

            if (usewhichtemplate == "")
            {
                VisualBasicCompat.MsgBox("Your wordlist does not support this language (" + mytemplate + ")");
                return;
            }
            string wordsplitter = AppCore.GetSplitter(usewhichtemplate);
            string templatename = StringSplitter.GetItem(usewhichtemplate, wordsplitter, 2);
            // The new word text starts with the WRD-V1 type and the chosen template's name; each
            // field is then set from the dictionary entry, cut to 60 characters.
            string editmodetext = wordsplitter + "WRD-V1" + wordsplitter + templatename + wordsplitter;

            // Read Previous Template
            for (int j = 1; j <= StringSplitter.CountItems(mytemplate, templatesplitbits); j++)
            {
                // Grab data from dictionary and chop it at 60 characters
                string currentcell = StringSplitter.GetItem(mytemplate, templatesplitbits, j);
                string cellnewdata = AppCore.GetVar(results[selectedindex], currentcell).Trim();
                cellnewdata = VisualBasicCompat.Left(cellnewdata, 60);
                editmodetext = AppCore.SetVar(editmodetext, currentcell, cellnewdata);
            }

            // Create A New Word
            FrmListEditor newwordedit = new FrmListEditor("add", editmodetext);
            newwordedit.Show();
        }
        /// <summary>
        /// Returns the selected result's index in results, or -1 when nothing usable is selected.
        /// The single-column "No Results" grid counts as no selection.
        /// </summary>
        private int GetSelectedItem()
        {
            string foundindex = "";
            if (dgrid!=null) {
                if (dgrid.CurrentRow == null) return -1;
                if (dgrid.ColumnCount < 2) return -1;
                foundindex = dgrid.CurrentRow.Cells[0].Value.ToString();
            } else {
                if (LstResults.Items.Count == 0) return -1;
                if (LstResults.SelectedIndex < 0) return -1;
                foundindex = StringSplitter.GetItem(LstResults.Text, "`", 1);
            }
            
            return VisualBasicCompat.CInt(foundindex);
        }

        /// <summary>
        /// Fills the Dict_Sayit template from the selected entry's fields and passes the text to
        /// sayitmod. It does nothing without a template or a selection.
        /// </summary>
        private void BtnSayIt_Click(object sender, EventArgs e)
        {
            string sayit = AppCore.GetIniVal("Dict_Sayit","");
            if (sayit == "") {return;}
            int selecteditem = GetSelectedItem();
            if (selecteditem < 0) {return;}
            string sayit_val = AppCore.DoStringVars(sayit, results[selecteditem],"%");
            sayitmod.sayit(sayit_val, "pause");
        }

        private void btnKeypad_Click(object sender, EventArgs e)
        {
            osk();
            TxtSearchFor.Focus();
        }

        /// <summary>
        /// Fades in to the opacity stored at load time.
        /// </summary>
        private void frmSearch_Shown(object sender, EventArgs e)
        {
            ThemeUtil.FadeIn((Form)sender,Opacity2);
        }

        /// <summary>
        /// Stops the timer before fading out, so a detail pass can't write to the form while it
        /// closes.
        /// </summary>
        private void frmSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer1.Enabled = false;
            ThemeUtil.FadeOut(this,Opacity);
        }

        private void RtbAdvancedResults_TextChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the timer, then lets the base
        /// form release the rest.
        /// </summary>
        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null) {components.Dispose();}
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Creates and lays out the designer controls. The timer is enabled from the start with the
        /// default interval, and Shown and FormClosing are wired to the fade handlers.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSearch));
            this.btnKeypad = new Button();
            this.BtnSayIt = new Button();
            this.BtnAdd = new Button();
            this.BtnSmartSearch = new Button();
            this.LstResults = new ListBox();
            this.TxtSearchFor = new TextBox();
            this.Label1 = new Label();
            this.RtbAdvancedResults = new RichTextBox();
            this.label2 = new Label();
            this.cboDictionary = new ComboBox();
            this.timer1 = new Timer(this.components);
            this.splitContainer1 = new SplitContainer();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnKeypad
            // 
            this.btnKeypad.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnKeypad.ForeColor = SystemColors.ControlText;
            this.btnKeypad.Location = new Point(329, 0);
            this.btnKeypad.Name = "btnKeypad";
            this.btnKeypad.Size = new Size(69, 56);
            this.btnKeypad.TabIndex = 3;
            this.btnKeypad.Text = "Keybd";
            this.btnKeypad.UseVisualStyleBackColor = true;
            this.btnKeypad.Click += btnKeypad_Click;
            // 
            // BtnSayIt
            // 
            this.BtnSayIt.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.BtnSayIt.ForeColor = SystemColors.ControlText;
            this.BtnSayIt.Location = new Point(397, 0);
            this.BtnSayIt.Name = "BtnSayIt";
            this.BtnSayIt.Size = new Size(69, 56);
            this.BtnSayIt.TabIndex = 4;
            this.BtnSayIt.Text = "SayIt";
            this.BtnSayIt.UseVisualStyleBackColor = true;
            this.BtnSayIt.Click += BtnSayIt_Click;
            // 
            // BtnAdd
            // 
            this.BtnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.BtnAdd.ForeColor = SystemColors.ControlText;
            this.BtnAdd.Location = new Point(465, 0);
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.Size = new Size(69, 56);
            this.BtnAdd.TabIndex = 5;
            this.BtnAdd.Text = "Add To Wordlist";
            this.BtnAdd.UseVisualStyleBackColor = true;
            this.BtnAdd.Click += BtnAdd_Click_1;
            // 
            // BtnSmartSearch
            // 
            this.BtnSmartSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.BtnSmartSearch.ForeColor = SystemColors.ControlText;
            this.BtnSmartSearch.Location = new Point(261, 0);
            this.BtnSmartSearch.Name = "BtnSmartSearch";
            this.BtnSmartSearch.Size = new Size(69, 56);
            this.BtnSmartSearch.TabIndex = 2;
            this.BtnSmartSearch.Text = "Search";
            this.BtnSmartSearch.UseVisualStyleBackColor = true;
            this.BtnSmartSearch.Click += BtnSmartSearch_Click;
            // 
            // LstResults
            // 
            this.LstResults.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.LstResults.BackColor = SystemColors.Window;
            this.LstResults.Font = new Font("MS UI Gothic", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.LstResults.ForeColor = SystemColors.WindowText;
            this.LstResults.FormattingEnabled = true;
            this.LstResults.ItemHeight = 11;
            this.LstResults.Location = new Point(0, 0);
            this.LstResults.Name = "LstResults";
            this.LstResults.Size = new Size(530, 158);
            this.LstResults.Sorted = true;
            this.LstResults.TabIndex = 6;
            this.LstResults.SelectedIndexChanged += LstResults_SelectedIndexChanged;
            // 
            // TxtSearchFor
            // 
            this.TxtSearchFor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TxtSearchFor.BackColor = SystemColors.Control;
            this.TxtSearchFor.Font = new Font("MS UI Gothic", 15.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.TxtSearchFor.ForeColor = SystemColors.ControlText;
            this.TxtSearchFor.Location = new Point(4, 24);
            this.TxtSearchFor.Name = "TxtSearchFor";
            this.TxtSearchFor.Size = new Size(253, 28);
            this.TxtSearchFor.TabIndex = 1;
            this.TxtSearchFor.KeyDown += TxtSearchFor_KeyDown;
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Font = new Font("MS UI Gothic", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.Label1.ForeColor = SystemColors.ControlText;
            this.Label1.Location = new Point(4, 4);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(36, 15);
            this.Label1.TabIndex = 11;
            this.Label1.Text = "Find:";
            // 
            // RtbAdvancedResults
            // 
            this.RtbAdvancedResults.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.RtbAdvancedResults.BackColor = SystemColors.Control;
            this.RtbAdvancedResults.BorderStyle = BorderStyle.None;
            this.RtbAdvancedResults.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.RtbAdvancedResults.ForeColor = SystemColors.ControlText;
            this.RtbAdvancedResults.Location = new Point(0, 4);
            this.RtbAdvancedResults.Name = "RtbAdvancedResults";
            this.RtbAdvancedResults.ReadOnly = true;
            this.RtbAdvancedResults.Size = new Size(531, 91);
            this.RtbAdvancedResults.TabIndex = 999;
            this.RtbAdvancedResults.Text = "";
            this.RtbAdvancedResults.WordWrap = false;
            this.RtbAdvancedResults.TextChanged += RtbAdvancedResults_TextChanged;
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Font = new Font("MS UI Gothic", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.label2.ForeColor = SystemColors.ControlText;
            this.label2.Location = new Point(45, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(36, 15);
            this.label2.TabIndex = 24;
            this.label2.Text = "Dict:";
            // 
            // cboDictionary
            // 
            this.cboDictionary.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cboDictionary.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboDictionary.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.cboDictionary.FormattingEnabled = true;
            this.cboDictionary.Location = new Point(89, -4);
            this.cboDictionary.MaxDropDownItems = 24;
            this.cboDictionary.Name = "cboDictionary";
            this.cboDictionary.Size = new Size(168, 24);
            this.cboDictionary.TabIndex = 25;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += Timer1_Tick;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer1.Location = new Point(2, 56);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.LstResults);
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.RtbAdvancedResults);
            this.splitContainer1.Size = new Size(534, 275);
            this.splitContainer1.SplitterDistance = 174;
            this.splitContainer1.TabIndex = 1000;
            // 
            // frmSearch
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(535, 332);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.BtnAdd);
            this.Controls.Add(this.BtnSayIt);
            this.Controls.Add(this.btnKeypad);
            this.Controls.Add(this.BtnSmartSearch);
            this.Controls.Add(this.cboDictionary);
            this.Controls.Add(this.TxtSearchFor);
            this.Controls.Add(this.label2);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "frmSearch";
            this.Opacity = 0d;
            this.Text = "Search";
            this.Shown += frmSearch_Shown;
            this.FormClosing += frmSearch_FormClosing;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
