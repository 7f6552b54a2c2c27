/*
 * Shows a range of word-list lines for browsing and editing their attributes, reading either a
 * text file on disk, the shared AppCore.WordArray, or a single line passed in for adding. Each
 * line is split into items; item 2 names a template whose items from position 3 on give the
 * attribute names, and AppCore.GetVar and SetVar read and write those attributes within the line.
 * The refresh handler fills a grid (or, in add mode, the plain list) through makeline and GetLine,
 * selection handlers show the chosen line's attributes, and the save and delete handlers rewrite
 * the line through SetLine, which then refreshes the view. In file mode a reader and its position
 * are kept between GetLine calls so that forward reads don't restart the file, and any rewrite
 * resets that state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using DorteTec;

namespace DorteTec
{
    public class FrmListEditor : Form
    {
        /// <summary>
        /// Raw line number of the first row loaded by the last refresh; list index plus this value
        /// gives the raw line number.
        /// </summary>
        int liststart = 0;

        /// <summary>
        /// First item position shown as a column or attribute; items 1 and 2 hold the command and
        /// the template key.
        /// </summary>
        int skipcols = 3;


        /// <summary>
        /// "file" edits a file on disk, "add" edits the single line held in mydata, and any other
        /// value, including "show", works on AppCore.WordArray.
        /// </summary>
        string mymode = "";
        /// <summary>
        /// The file path in file mode, the line number to show in show mode, and the line being
        /// built in add mode.
        /// </summary>
        string mydata = "";

        StreamReader sr = null;
        /// <summary>
        /// Index of the next line the reader will return; the large start value makes the first
        /// GetLine call open a new reader.
        /// </summary>
        long srpos = 9999999999;


        DataGridView dgrid = null;


        /// <summary>
        /// Initializes a new instance of the FrmListEditor class.
        /// </summary>
        public FrmListEditor(string mode, string data )
        {

            InitializeComponent();


            // mymode is still empty at this point because it is assigned below, so this test
            // passes for every mode and the grid always replaces the list; in add mode oneonly
            // later hides it and clears dgrid.
            if (mymode != "add")
            {
                DefineDataGrid();
            }




            // An empty DefaultListFont setting falls back to the generic monospace family.
            if (AppCore.GetIniVal("DefaultListFont", "") == "")
            {
                lstItems.Font = new Font(FontFamily.GenericMonospace, 8);
                lstVars.Font = new Font(FontFamily.GenericMonospace, 8);
            }
            else
            {
                lstItems.Font = new Font(AppCore.GetIniVal("DefaultListFont", ""), 8);
                lstVars.Font = new Font(AppCore.GetIniVal("DefaultListFont", ""), 8);
            }

            
            txtVal.Font = new Font(AppCore.GetIniVal("DefaultFont", ""), 8);
            txtVal.Font = new Font(AppCore.GetIniVal("DefaultFont", ""), 8);

            mymode = mode;
            mydata = data;

            // Before any line is shown, the whole file is scanned once so that templates defined
            // inside it are registered.
            if (mymode == "file")
            {
                this.Text = "File Editor : " + mydata;

                sr = new StreamReader(FilePaths.PathFix(data));
                // start by getting any speltemplates:

                while (sr.Peek() >= 0 )
                {
                    string lin = sr.ReadLine();
                    string splitchar = AppCore.GetSplitter(lin);

                    string command = StringSplitter.GetItem(lin, splitchar, 1);

                    // A DEF-V1 line registers itself as the template named by its second item,
                    // which is what GetTemplate later finds through item 2 of a data line.
                    if (command.Equals("DEF-V1"))
                    {
                        AppCore.settemplate(StringSplitter.GetItem(lin, splitchar, 2) , lin, true);
                    }

                }

                // The reader is closed and dropped so GetLine opens its own, and srpos still holds
                // its large start value, which forces that reopen.
                sr.Close();
                sr = null;
            }

            // Setting both range bounds to the passed value makes the refresh load just that one
            // line.
            if (mymode == "show")
            {
                txtFrom.Text = data;
                txtTo.Text = data;
                
            }

            if ( mymode == "add")
            {
                //the form will have NOT the list box and search box, just the header textbox and the data textbox 
                //along with all the save and save-n-exit buttons. 

                this.Text = "Add a Word";

                oneonly();

            }


            ThemeUtil.ThemeUi(this);



            // Initial load; the list only gets items when there is no grid, so the first-row
            // selection below applies only in add mode.
            btnRefresh_Click(null, null);

            if (lstItems.Items.Count > 0)
            {
                lstItems.SelectedIndex = 0;
                lstItems_SelectedIndexChanged(null, null);
            }

            lstVars_SelectedIndexChanged(null, null);

        }

        /// <summary>
        /// Returns the raw line number of the current selection, or -1 when nothing is selected. In
        /// grid mode it comes from column 0, where SetDataGridLine stores it; otherwise it is
        /// liststart plus the list index.
        /// </summary>
        private int GetSelectedItem()
        {
            int ln = 0;

            if (dgrid != null)
            {

                if (dgrid.CurrentRow == null)
                { return -1; }
                if (dgrid.CurrentRow.Cells[0].Value == null)
                { return -1; }

                ln = (int)dgrid.CurrentRow.Cells[0].Value;
               
            }
            else
            {

                if (lstItems.SelectedIndex < 0)
                { return -1; }

                ln = liststart + lstItems.SelectedIndex;
            }

            return ln;
        }


        /// <summary>
        /// Builds a read-only, single-row-select grid at the list's size, place and anchor, hides
        /// the list, and hooks current-cell changes to the attribute display.
        /// </summary>
        private void DefineDataGrid()
        {
            dgrid = new DataGridView();

            dgrid.Width = lstItems.Width;
            dgrid.Height = lstItems.Height;
            dgrid.Location = lstItems.Location;

            dgrid.BringToFront();
            
            dgrid.MultiSelect = false;
            dgrid.Font = new Font(AppCore.DefaultFont, 8.25f);
            dgrid.ColumnCount = 0;
            dgrid.ReadOnly = true;
            dgrid.RowHeadersWidth = 16;
            dgrid.RowHeadersVisible = false;
            dgrid.AllowUserToResizeRows = false;
            dgrid.ColumnHeadersVisible = true;
            dgrid.ScrollBars = ScrollBars.Both;
            dgrid.AllowUserToAddRows = false;
            dgrid.AllowUserToDeleteRows = false;
            
            dgrid.Anchor = lstItems.Anchor;

            

            dgrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            // An empty theme or "default" keeps the grid's standard colours.
            if (AppCore.UiTheme != "" && AppCore.UiTheme != "default")
            {
                // if theme then...

                dgrid.BackgroundColor = ThemeUtil.ColorNum(0);
                dgrid.DefaultCellStyle.BackColor = ThemeUtil.ColorNum(0);
                dgrid.DefaultCellStyle.SelectionForeColor = ThemeUtil.ColorNum(0);
                dgrid.DefaultCellStyle.SelectionBackColor = ThemeUtil.ColorNum(-1);
            }

            lstItems.Parent.Controls.Add(dgrid);
            lstItems.Visible = false;


            dgrid.CurrentCellChanged += new EventHandler(DataGrid_SelectedIndexChanged);

        }
           


        /// <summary>
        /// Cuts the form down for add mode: range, search, list and delete controls are hidden and
        /// the form is shrunk.
        /// </summary>
        private void oneonly()
        {
            txtFrom.Visible = false;
            txtTo.Visible = false;
            label2.Visible = false;

            lblOneLine.Visible = true;
            lblOneLine.Text = "Editing one word line....";
            btnRefresh.Visible = false;
            BtnSearch.Visible = false;
            txtSearch.Visible = false;
            label5.Visible = false;
            btnDelete.Visible = false;
            lstItems.Visible = false;
            lblrange.Visible = false;

            if (dgrid != null)
            {
                dgrid.Visible = false;
            }
            // With dgrid null, every dgrid check in this class takes the list path.
            dgrid = null;

            this.BtnSaveAndClose.Visible = true;
            this.Height = 262;

        }


        /// <summary>
        /// Returns "" for a negative index or for any index past the end of the data, which the
        /// refresh treats as the end of the range.
        /// </summary>
        private string GetLine (int i)
        {
            // return a raw line from either the raw word array or from the file;

            if (i < 0)
            { return "";  }


            if (mymode == "file" )
            {
                if (srpos > i)
                {
                    if (sr != null)
                    { 
                        sr.Close();
                    }

                    sr = new StreamReader(FilePaths.PathFix(mydata));
                    srpos = 0;
                }

                // Skips forward until the reader sits on line i, or stops early at the end of the
                // file.
                while (srpos < i )
                {

                    if(sr.Peek() < 0){
                        break;
                    }

                    sr.ReadLine();
                    srpos++;
                }


                // Counted before the read, so srpos names the next line even when the end check
                // below returns.
                srpos++ ;

                if (sr.Peek() < 0)
                {
                    return "";
                }
                string lin = sr.ReadLine();

                // A blank file line comes back as one space so that makeline and the refresh don't
                // treat it as the end of the data.
                if (lin == "")
                {  lin = " ";         }

                return lin;
            }


           // Add mode has exactly one line, at index 0.
           if (mymode == "add")
           {
                //we already have the loaded data....
                if (i > 0)
                {   return "";
                }

                return mydata;
           }

            else
            {
                
                return AppCore.WordArray[i];
            }

        }


        /// <summary>
        /// Replaces line i with lin, or removes it when lin is "*DELETE*", then reloads the
        /// display.
        /// </summary>
        private void SetLine(int i, string lin)
        {
            // update or delete the line....
            

            if (mymode == "file")
            {
                if (sr != null)
                {
                    sr.Close();
                }

                // The file is rewritten in full to a ".new" file in UTF-8: lines before i are
                // copied, line i is dropped and replaced, and the rest is copied.
                TextWriter tw = new StreamWriter(mydata + ".new", false, Encoding.GetEncoding("utf-8"));

                sr = new StreamReader(FilePaths.PathFix(mydata));
                srpos = 0;

                while (srpos < i && sr.Peek() >= 0)
                {
                    srpos++;
                    string templin = sr.ReadLine();
                    tw.WriteLine(templin);
                }

                // Skips the old line i so it is either replaced or left out.
                sr.ReadLine();

                if( lin != "*DELETE*")
                {
                    tw.WriteLine(lin);
                }
               
                srpos++;

                while (sr.Peek() >= 0)
                {
                    srpos++;
                    string templin = sr.ReadLine();
                    tw.WriteLine(templin);
                }

                tw.Close();
                sr.Close(); 

                sr = null;
                // Resetting the position makes the next GetLine reopen the rewritten file.
                srpos = 9999999999;


                // Only one backup is kept: the previous ".old" is removed, the current file
                // becomes ".old" and the ".new" file takes its name.
                if (FilePaths.exists(mydata + ".old"))
                {
                    VisualBasicCompat.Kill(mydata + ".old");
                }

                VisualBasicCompat.Rename (mydata, mydata + ".old");
                VisualBasicCompat.Rename(mydata + ".new", mydata);

                btnRefresh_Click(null, null);

            }

            else if (mymode == "add" )
            {
                //just add the edited line to mydata for saving later
                mydata = lin;
                // Redraws the attributes from the updated line held in mydata.
                lstItems_SelectedIndexChanged(null, null);
            }
            else
            {
               
                // MaxData is the last used index; for example, with MaxData 10 deleting 4 moves
                // entries 5 to 10 down to 4 to 9, blanks slot 10 and leaves MaxData at 9.
                if (lin == "*DELETE*")
                {
                    for (int j = i; j < AppCore.MaxData ; j++)
                    {
                        AppCore.WordArray[j] = AppCore.WordArray[j + 1];
                    }
                    AppCore.WordArray[AppCore.MaxData] = "";
                    AppCore.MaxData--;
                }
                else
                {
                    AppCore.WordArray[i] = lin;
                }

                btnRefresh_Click(null, null);

            
            }

            
        }




        /// <summary>
        /// ' refresh the speller display (left side).....
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {

            // Stay at -1 when there is no grid, so the restore step at the end leaves the grid
            // untouched.
            int rowno = -1;
            int colno = -1;

            this.SuspendLayout();


            lstItems.Items.Clear();


            if (dgrid != null)
            {
                // The current cell is saved before the rows are cleared, so the same cell can be
                // selected again after the reload where its row still exists.
                if (dgrid.CurrentCell != null)
                {
                    rowno = dgrid.CurrentCell.RowIndex;
                    colno = dgrid.CurrentCell.ColumnIndex;                   
                }
                dgrid.Rows.Clear();
            }

            


            // txtTo is parsed again on each pass, and the range includes both ends.
            liststart = VisualBasicCompat.CInt(txtFrom.Text);

            for (int i = liststart; i <= VisualBasicCompat.CInt(txtTo.Text); i++)
            {
                string newword = makeline(i);
                if (newword == "")
                {
                    // The first empty line ends the load by moving i past the upper bound.
                    i = VisualBasicCompat.CInt(txtTo.Text) + 1;
                }
                else
                {
                    if (dgrid == null)
                    {

                        lstItems.Items.Add(newword);
                    }
                    else
                    {
                        SetDataGridLine(i, GetLine(i), false);
                    }
                    
                }
            }


            // The saved cell is selected again only when that row index still exists after the
            // reload.
            if (rowno >= 0 && rowno < dgrid.RowCount)
            {
                dgrid.ClearSelection();
                dgrid.CurrentCell = dgrid.Rows[rowno].Cells[colno];
            }

            this.ResumeLayout();

        }


        /// <summary>
        /// Either adds a grid row for raw line ln or, when existing is true, overwrites the cells
        /// of the row already holding ln and restores the selected cell.
        /// </summary>
        private void SetDataGridLine (int ln, string line, bool existing)
        {
            /// becomes the new grid load line....
            
            if (dgrid == null) { return; }

            string splitChar = AppCore.GetSplitter(line);

            string template = AppCore.GetTemplate(StringSplitter.GetItem(line , 2));

            int colCount = StringSplitter.CountItems(line, splitChar);

            if (existing)
            {


                //find the correct raw linr number and update the grid row

                //first,find the last selected cell...

                int r = dgrid.CurrentCell.RowIndex;
                int c = dgrid.CurrentCell.ColumnIndex;

             

                for (int i = 0; i < dgrid.RowCount ; i++)
                {

                    // Rows are matched on the raw line number held in column 0, not on their
                    // position.
                    if ((int)dgrid.Rows[i].Cells[0].Value == ln )
                    {
                        for (int j = 1; j <= colCount ; j++)
                        {
                            dgrid.Rows[i].Cells[j].Value = StringSplitter.GetItem(line, j + 1);
                            dgrid.Rows[i].Cells[j].Style .Font = dgrid.Font;
                        }

                    }

                }

                dgrid.Rows[r].Cells[c].Selected = true;


            }
            else
            {

                // Columns only grow, so a longer line widens the grid for every row loaded after
                // it.
                if (dgrid.ColumnCount < colCount + 2)
                {
                    dgrid.ColumnCount = colCount + 2;
                }

                           
                DataGridViewRow NewRow = new DataGridViewRow();
                NewRow.CreateCells(dgrid);

                 NewRow.DefaultCellStyle.ForeColor = ThemeUtil.ColorNum(-1);

                 // Column 0 carries the raw line number that GetSelectedItem and the search read
                 // back.
                 NewRow.Cells[0].Value = ln;



                for (int i = 1; i <= colCount; i++)
                {
                    string val = StringSplitter.GetItem(line, splitChar, i );
                    int col = i ;
                    if (i == 1)
                    {
                        NewRow.Cells[col].Value = StringSplitter.GetItem(template, splitChar, i +1);
                        // skip the command line, first col is the spelling.....
                    }

                    // Cell i takes item i+1, so column 1 starts at item 2 and the command item is
                    // not shown.
                    NewRow.Cells[col].Value = StringSplitter.GetItem(line, i + 1);
                    NewRow.Cells[col].Style.Font = dgrid.Font;
                }

                dgrid.Rows.Add(NewRow);
            }
        }

        /// <summary>
        /// Builds the text row for line i: each item from skipcols on is padded to 30 characters
        /// and cut with SafeSub to a 10-character slot, followed by two spaces. Returns "" only
        /// when the line itself is empty.
        /// </summary>
        private string makeline(int i)
        {
            // ' input is the "True" line number
            // ' 

            string line = GetLine(i);

            if (VisualBasicCompat.nz(line) == "")
            {
                return "";
            }
            else
            {
                // ' make a pretty string to go in the left-hand list box...

                string splitter = AppCore.GetSplitter(line);

                string s = "";

                for (int I = skipcols ; I <= StringSplitter.CountItems(line, splitter); I++)
                {

                    string val = StringSplitter.GetItem(line, splitter, I);
                    s = s + VisualBasicCompat.SafeSub (val.PadRight(30),0,10) + "  ";
                }
                // A line with no items past skipcols still returns one space so the refresh
                // doesn't stop on it.
                if (s == "") { s = " "; }
                return s;

            }

        }

        /// <summary>
        /// Fired when the grid's current cell changes; shows the raw line and lists each template
        /// attribute with its value from the line.
        /// </summary>
        private void DataGrid_SelectedIndexChanged(object sender, EventArgs e)
        {
            int li = GetSelectedItem();
  
            if (li < 0)
            {
                return;
            }

            lstVars.Items.Clear();
            txtVar.Clear();
            txtVal.Clear();


            int ln = li;
            string line = GetLine(ln);
            txtRealData.Text = line ;
            
            

            string splitChar = AppCore.GetSplitter(line);

            // The template is looked up by item 2 of the line, and its own splitter is used to
            // read it.
            string template = AppCore.GetTemplate(StringSplitter.GetItem(line , splitChar , 2));

            string splitChar2 = AppCore.GetSplitter(template);


            for (int i = skipcols; i <= StringSplitter.CountItems(template, splitChar2); i++)
            {
                string element = StringSplitter.GetItem(template, splitChar2, i);
                lstVars.Items.Add(VisualBasicCompat.SafeSub (element.PadRight(30),0,10) + "  " + AppCore.GetVar(line, element)); 
            }
          
        }


        /// <summary>
        /// List counterpart of the grid handler; in add mode it runs even with no selection, and a
        /// negative index then makes GetLine return "".
        /// </summary>
        private void lstItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((lstItems.SelectedIndex < 0) && mymode !="add")
            {
                return;
            }
            
            
            lstVars.Items.Clear();
            txtVar.Clear();
            txtVal.Clear();


            int ln = liststart + lstItems.SelectedIndex;
            string line = GetLine(ln);
            txtRealData.Text = line;

            string splitChar = AppCore.GetSplitter(line);

            string template = AppCore.GetTemplate(StringSplitter.GetItem(line, splitChar, 2));

            string splitChar2 = AppCore.GetSplitter(template);


            for (int i = skipcols; i <= StringSplitter.CountItems(template, splitChar2); i++)
            {
                string element = StringSplitter.GetItem(template, splitChar2, i);
                lstVars.Items.Add(VisualBasicCompat.SafeSub(element.PadRight(30),0,10) + "  " + AppCore.GetVar(line, element));
            }

        }


        private void FrmListEditor_Load(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Loads the chosen attribute into the editor: the attribute row index plus skipcols gives
        /// the template item, so row 0 maps to item 3.
        /// </summary>
        private void lstVars_SelectedIndexChanged(object sender, EventArgs e)
        {

            int li = GetSelectedItem();
  
             if ((li < 0 ) && mymode !="add")
            {
                return;
            }

            if (lstVars.SelectedIndex >= 0)
            {
                int ln = li;
                string line = GetLine(ln);
                
                txtRealData.Text = line;
                string splitChar = AppCore.GetSplitter(line);

                string template = AppCore.GetTemplate(StringSplitter.GetItem(line , splitChar, 2));

                string splitChar2 = AppCore.GetSplitter(template);
 
                int i = lstVars.SelectedIndex + skipcols;

                txtVar.Text = StringSplitter.GetItem(template, splitChar2, i);
                // The name box is disabled so only the value can be edited.
                txtVar.Enabled = false;
                txtVal.Text = AppCore.GetVar(line, txtVar.Text);
            }
        }


        /// <summary>
        /// Writes the edited value into the selected line with SetVar and stores it through
        /// SetLine; nothing happens when no attribute is chosen.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // update the raw line and the display....

            if (txtVar.Text == "")
            {
                return;
            }

            int li = GetSelectedItem();
            // In add mode a missing selection still goes ahead, since the line lives in mydata.
            if (li < 0 && (mymode != "add" ))
            {
                return;
            }

            string line = GetLine(li);
            string splitChar = AppCore.GetSplitter(line);

            string template = AppCore.GetTemplate(StringSplitter.GetItem(line, splitChar , 2));
            string splitChar2 = AppCore.GetSplitter(template);

            int i = lstVars.SelectedIndex + skipcols;                        

            line = AppCore.SetVar(line, txtVar.Text , txtVal.Text);

            SetLine(li, line);

        }

        /// <summary>
        /// Searches forward for the first line whose raw text contains the search text, ignoring
        /// case, and selects it; a message is shown when none is found.
        /// </summary>
        private void BtnSearch_Click(object sender, EventArgs e)
        {
            if ( dgrid != null )
            {
                // Only rows after the current one are checked, and only rows loaded into the grid,
                // without wrapping to the top.
                for (int i = dgrid.CurrentRow.Index + 1; i < dgrid.RowCount; i++)
                {
                    string line = GetLine((int)dgrid.Rows[i].Cells[0].Value);
                    if (line.ToLower().Contains(txtSearch.Text.ToLower()))
                    {
                        // The found row becomes the current one, as the list selects its line.
                        dgrid.CurrentCell = dgrid.Rows[i].Cells[0];
                        return;
                    }

                }
            }
            else
            {

                if (lstItems.Items.Count < 0)
                { return; }

                // The list path starts at the selected line itself and stops before the txtTo
                // bound.
                for (int i = GetSelectedItem(); i < VisualBasicCompat.CInt(txtTo.Text); i++)
                {
                    string line = GetLine(i);
                    if (line != null) {
                        if (line.ToLower().Contains(txtSearch.Text.ToLower()))
                        {

                            // Subtracting liststart turns the raw line number back into a list
                            // index.
                            lstItems.SetSelected(i - liststart, true);
                            return;
                        }
                    }
                }

            }



         VisualBasicCompat.MsgBox (ThemeUtil.GetTrans("NotFound" , "Not Found" , false));




        }




        /// <summary>
        /// Saves the current attribute first; in add mode the built line is then appended as the
        /// new last WordArray entry, even if the save returned early.
        /// </summary>
        private void BtnSaveAndClose_Click(object sender, EventArgs e)
        {
            btnSave_Click(null, null);
            // if mode was add, add the new line to the word list.
            if (mymode == "add")
            {
                AppCore.MaxData++;
                AppCore.WordArray[AppCore.MaxData] = mydata;
            }

            
            this.Close();
        }

        /// <summary>
        /// Closes any reader GetLine left open.
        /// </summary>
        private void FrmListEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (sr != null)
            {
                sr.Close();
            }            
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {

            //selectedItem is a raw line number.

            int li = GetSelectedItem();
            if (li < 0)
            {
                return;
            }

            string yn  = VisualBasicCompat.InputBox (AppCore.version, "Ok to delete line,", "yes/no");

            // Deletion goes ahead only if the reply contains "yes", ignoring case.
            if (!yn.ToLower().Contains("yes"))  {
                return;
            }



            // Moving the current cell up one row first means the refresh after the delete restores
            // a position that still exists above the removed line.
            if (dgrid.CurrentCell.RowIndex > 0)
            {
                int i = dgrid.CurrentCell.RowIndex - 1;
                int j = dgrid.CurrentCell.ColumnIndex; 
                dgrid.CurrentCell = dgrid.Rows[i].Cells[j];
            }


            SetLine(li, "*DELETE*");




       }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ThemeUtil.OpenHelpPage("WordlistEditor");
        }

        /// <summary>
        /// Suppresses every key press it receives so the raw-line box cannot be typed into.
        /// </summary>
        private void txtRealData_KeyDown(object sender, KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
        }



        private void btnHelp_Click_1(object sender, EventArgs e)
        {
            ThemeUtil.OpenHelpPage("WordlistEditor");
        }






        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmListEditor));
            this.btnSave = new System.Windows.Forms.Button();
            this.BtnSaveAndClose = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txtVal = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl1 = new System.Windows.Forms.Label();
            this.txtVar = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lstVars = new System.Windows.Forms.ListBox();
            this.txtRealData = new System.Windows.Forms.TextBox();
            this.lblrange = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lblOneLine = new System.Windows.Forms.Label();
            this.BtnSearch = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lstItems = new System.Windows.Forms.ListBox();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(445, 434);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(72, 48);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Update Attribute";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // BtnSaveAndClose
            // 
            this.BtnSaveAndClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSaveAndClose.Location = new System.Drawing.Point(527, 434);
            this.BtnSaveAndClose.Name = "BtnSaveAndClose";
            this.BtnSaveAndClose.Size = new System.Drawing.Size(72, 48);
            this.BtnSaveAndClose.TabIndex = 7;
            this.BtnSaveAndClose.Text = "Save And Close";
            this.BtnSaveAndClose.UseVisualStyleBackColor = true;
            this.BtnSaveAndClose.Click += new System.EventHandler(this.BtnSaveAndClose_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Location = new System.Drawing.Point(527, 283);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(72, 48);
            this.btnDelete.TabIndex = 6;
            this.btnDelete.Text = "Delete Item";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 407);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(115, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "Edit Selected Attribute:";
            // 
            // txtVal
            // 
            this.txtVal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVal.Location = new System.Drawing.Point(86, 460);
            this.txtVal.Name = "txtVal";
            this.txtVal.Size = new System.Drawing.Size(350, 20);
            this.txtVal.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 460);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Attribute Value";
            // 
            // lbl1
            // 
            this.lbl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl1.AutoSize = true;
            this.lbl1.Location = new System.Drawing.Point(4, 428);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new System.Drawing.Size(77, 13);
            this.lbl1.TabIndex = 4;
            this.lbl1.Text = "Attribute Name";
            // 
            // txtVar
            // 
            this.txtVar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVar.Location = new System.Drawing.Point(86, 428);
            this.txtVar.Name = "txtVar";
            this.txtVar.Size = new System.Drawing.Size(350, 20);
            this.txtVar.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1, 307);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(134, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Attributes of Selected Item:";
            // 
            // lstVars
            // 
            this.lstVars.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lstVars.FormattingEnabled = true;
            this.lstVars.Location = new System.Drawing.Point(4, 320);
            this.lstVars.Name = "lstVars";
            this.lstVars.Size = new System.Drawing.Size(361, 82);
            this.lstVars.TabIndex = 9;
            this.lstVars.SelectedIndexChanged += new System.EventHandler(this.lstVars_SelectedIndexChanged);
            // 
            // txtRealData
            // 
            this.txtRealData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRealData.Location = new System.Drawing.Point(71, 284);
            this.txtRealData.Name = "txtRealData";
            this.txtRealData.Size = new System.Drawing.Size(446, 20);
            this.txtRealData.TabIndex = 10;
            // 
            // lblrange
            // 
            this.lblrange.AutoSize = true;
            this.lblrange.Location = new System.Drawing.Point(12, 3);
            this.lblrange.Name = "lblrange";
            this.lblrange.Size = new System.Drawing.Size(72, 13);
            this.lblrange.TabIndex = 40;
            this.lblrange.Text = "Show Range:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(1, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(240, 13);
            this.label5.TabIndex = 39;
            this.label5.Text = "List Contents - Select an item to view its attributes";
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnHelp.FlatAppearance.BorderSize = 0;
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelp.Location = new System.Drawing.Point(547, -1);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(61, 28);
            this.btnHelp.TabIndex = 38;
            this.btnHelp.Text = "help";
            this.btnHelp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click_1);
            // 
            // lblOneLine
            // 
            this.lblOneLine.AutoSize = true;
            this.lblOneLine.Location = new System.Drawing.Point(4, 4);
            this.lblOneLine.Name = "lblOneLine";
            this.lblOneLine.Size = new System.Drawing.Size(35, 13);
            this.lblOneLine.TabIndex = 37;
            this.lblOneLine.Text = "label3";
            this.lblOneLine.Visible = false;
            // 
            // BtnSearch
            // 
            this.BtnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSearch.Location = new System.Drawing.Point(488, 2);
            this.BtnSearch.Name = "BtnSearch";
            this.BtnSearch.Size = new System.Drawing.Size(60, 20);
            this.BtnSearch.TabIndex = 36;
            this.BtnSearch.Text = "Search";
            this.BtnSearch.UseVisualStyleBackColor = true;
            this.BtnSearch.Click += new System.EventHandler(this.BtnSearch_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(336, 2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 35;
            this.label2.Text = "Find";
            // 
            // lstItems
            // 
            this.lstItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lstItems.FormattingEnabled = true;
            this.lstItems.Location = new System.Drawing.Point(1, 38);
            this.lstItems.Name = "lstItems";
            this.lstItems.Size = new System.Drawing.Size(607, 238);
            this.lstItems.TabIndex = 30;
            this.lstItems.SelectedIndexChanged += new System.EventHandler(this.lstItems_SelectedIndexChanged);
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearch.Location = new System.Drawing.Point(380, 2);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(104, 20);
            this.txtSearch.TabIndex = 34;
            // 
            // txtFrom
            // 
            this.txtFrom.Location = new System.Drawing.Point(90, -1);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.Size = new System.Drawing.Size(52, 20);
            this.txtFrom.TabIndex = 31;
            this.txtFrom.Text = "0";
            // 
            // txtTo
            // 
            this.txtTo.Location = new System.Drawing.Point(148, -1);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(52, 20);
            this.txtTo.TabIndex = 32;
            this.txtTo.Text = "16000";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(206, -2);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(60, 20);
            this.btnRefresh.TabIndex = 33;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 284);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 13);
            this.label3.TabIndex = 41;
            this.label3.Text = "Raw Data";
            // 
            // FrmListEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(607, 492);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblrange);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblOneLine);
            this.Controls.Add(this.BtnSearch);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lstItems);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.txtFrom);
            this.Controls.Add(this.txtTo);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lstVars);
            this.Controls.Add(this.txtRealData);
            this.Controls.Add(this.BtnSaveAndClose);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtVal);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtVar);
            this.Controls.Add(this.lbl1);
            this.Controls.Add(this.btnHelp);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmListEditor";
            this.Text = "WordList Editor";
            this.Load += new System.EventHandler(this.FrmListEditor_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmListEditor_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TextBox txtVal;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbl1;
        private System.Windows.Forms.TextBox txtVar;
        private System.Windows.Forms.Button BtnSaveAndClose;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListBox lstVars;
        private System.Windows.Forms.TextBox txtRealData;
        private System.Windows.Forms.Label lblrange;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Label lblOneLine;
        private System.Windows.Forms.Button BtnSearch;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox lstItems;
        private System.Windows.Forms.TextBox txtSearch;
        /// <summary>
        /// txtFrom and txtTo start at "0" and "16000", the default range loaded by the first
        /// refresh.
        /// </summary>
        private System.Windows.Forms.TextBox txtFrom;
        private System.Windows.Forms.TextBox txtTo;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label label3;

    }
}
