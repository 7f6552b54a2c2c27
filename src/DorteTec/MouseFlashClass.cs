/*
 * Shows a borderless, see-through flashcard window that follows the mouse cursor and alternates
 * between a word prompt and its full card. One timer moves the form every 50 ms relative to the
 * cursor, according to the position setting. A second timer switches between textrefresh, which
 * picks a random word and draws only its first line, and renderall, which draws every line of that
 * same word. Both draw into one shared 320 by 240 bitmap, outline the text through shadeborder and
 * size the form to the drawn area. clearbmp then wipes the rows that the previous outline covered,
 * using the height that shadeborder recorded.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace DorteTec
{
	public class MouseFlashClass : Form
	{
		
		/// <summary>
		/// Wiring Load here matters because Load reads the settings and draws the first card.
		/// </summary>
		public MouseFlashClass()
		{
			InitializeComponent();
			Load += MouseFlash_Load;
			FormClosing += MouseFlash_FormClosing;
		}

		private int lastheight;
		private System.ComponentModel.IContainer components;
		
		//Form overrides dispose to clean up the component list.
		
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try {
                if (disposing && components != null) {
					components.Dispose();
				}
			}
            finally {
				base.Dispose(disposing);
			}
		}

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        
        internal System.Windows.Forms.Timer TmrCursorMove;
        internal System.Windows.Forms.NotifyIcon NotifyIcon1;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.Timer TmrNewWord;
        internal System.Windows.Forms.Panel Panel1;
        internal System.Windows.Forms.Label Label4;
        internal PictureBox PictureBox1;

        /// <summary>
        /// BackColor and TransparencyKey are both (1,1,1), so the form's background is not drawn
        /// and only the bitmap's painted pixels show. Opacity starts at 0 and is raised in
        /// MouseFlash_Load and textrefresh.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MouseFlashClass));
            this.TmrCursorMove = new System.Windows.Forms.Timer(this.components);
            this.NotifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.TmrNewWord = new System.Windows.Forms.Timer(this.components);
            this.Panel1 = new System.Windows.Forms.Panel();
            this.Label4 = new System.Windows.Forms.Label();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
            this.SuspendLayout();

            // 
            // TmrCursorMove
            // 
            this.TmrCursorMove.Enabled = true;
            this.TmrCursorMove.Interval = 50;
            this.TmrCursorMove.Tick += new System.EventHandler(this.TmrCursorMove_Tick);

            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.BackColor = System.Drawing.Color.Black;
            this.Label1.Font = new System.Drawing.Font(AppCore.DefaultFont, 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label1.ForeColor = System.Drawing.Color.Red;
            this.Label1.Location = new System.Drawing.Point(0, 0);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(38, 13);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "食べる";

            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.BackColor = System.Drawing.Color.Black;
            this.Label2.ForeColor = System.Drawing.Color.Lime;
            this.Label2.Location = new System.Drawing.Point(0, 16);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(35, 13);
            this.Label2.TabIndex = 1;
            this.Label2.Text = "たべる";

            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.BackColor = System.Drawing.Color.Black;
            this.Label3.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.Label3.Location = new System.Drawing.Point(0, 33);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(190, 13);
            this.Label3.TabIndex = 2;
            this.Label3.Text = "EATrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrr";

            // 
            // TmrNewWord
            // 
            this.TmrNewWord.Enabled = true;
            this.TmrNewWord.Interval = 1000;
            this.TmrNewWord.Tick += new System.EventHandler(this.TmrNewWord_Tick);

            // 
            // Panel1
            // 
            this.Panel1.BackColor = System.Drawing.Color.Black;
            this.Panel1.Location = new System.Drawing.Point(0, 0);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new System.Drawing.Size(40, 44);
            this.Panel1.TabIndex = 3;

            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.BackColor = System.Drawing.Color.Black;
            this.Label4.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.Label4.Location = new System.Drawing.Point(0, 44);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(190, 13);
            this.Label4.TabIndex = 4;
            this.Label4.Text = "EATrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrrr";

            // 
            // PictureBox1
            // 
            this.PictureBox1.Location = new System.Drawing.Point(0, 0);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(284, 132);
            this.PictureBox1.TabIndex = 5;
            this.PictureBox1.TabStop = false;

            // 
            // MouseFlashClass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(1, 1, 1);
            this.ClientSize = new System.Drawing.Size(293, 141);
            this.ControlBox = false;
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.Panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DorteTecClass";
            this.Opacity = 0d;
            this.ShowInTaskbar = false;
            this.TransparencyKey = System.Drawing.Color.FromArgb(1, 1, 1);
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		/// <summary>
		/// Holds the current card's text lines, indices 0 to 4; textrefresh fills them and
		/// renderall reads them.
		/// </summary>
		private string[] flashcardline = new string[6];
		/// <summary>
		/// Sets which half TmrNewWord_Tick shows next: 2 draws the full card, 1 picks a new word.
		/// Starting at 2 means the first tick completes the prompt that Load already drew.
		/// </summary>
		private int stage = 2;
		/// <summary>
		/// Placement mode. Modes 1 to 4 put the form at a corner 10 pixels from the cursor; mode 5
		/// places it at a random spot for each new word and stops cursor tracking.
		/// </summary>
		private int position = 1;
		/// <summary>
		/// Outline thickness in pixels for shadeborder, and the extra rows that clearbmp wipes
		/// below the last outlined height.
		/// </summary>
		private int bbord = 3;
		private string SpeechSequence = "";
		private double fontscale = 1;
		/// <summary>
		/// Shared canvas for both drawing paths; renderall caps its width at 320 and its height at
		/// 237 to stay inside it.
		/// </summary>
		private System.Drawing.Bitmap mybmp = new System.Drawing.Bitmap(320, 240, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		

		/// <summary>
		/// Example for position 4: a cursor at (500, 400) and a 100 by 30 form give location (390,
		/// 360), above and left of the pointer.
		/// </summary>
		private void TmrCursorMove_Tick(System.Object sender, EventArgs e)
		{
			var newpoint = new System.Drawing.Point();
			switch (position) {
				case 1:
					newpoint.X = Cursor.Position.X + 10;
					newpoint.Y = Cursor.Position.Y + 10;
					break;
				case 2:
					newpoint.X = Cursor.Position.X + 10;
					newpoint.Y = Cursor.Position.Y - (Height + 10);
					break;
				case 3:
					newpoint.X = Cursor.Position.X - (Width + 10);
					newpoint.Y = Cursor.Position.Y + 10;
					break;
				case 4:
					newpoint.X = Cursor.Position.X - (Width + 10);
					newpoint.Y = Cursor.Position.Y - (Height + 10);
					break;
			}
			if (position != 5) Location = newpoint;
		}

		private void MouseFlash_FormClosing(System.Object sender, FormClosingEventArgs e)
		{
			// Hiding the tray icon on close removes it from the notification area instead of
			// leaving it there.
			NotifyIcon1.Visible = false;
		}

		private void textrefresh()
		{
			Width = 0;
			Height = 0;
			if (position == 5) {
				var newpoint = new System.Drawing.Point();
				// Keeps room for an 80 by 40 area scaled by fontscale. For example, a working
				// width of 1920 and a fontscale of 2 give X from 0 to about 1760.
				newpoint.X = VisualBasicCompat.CInt(VisualBasicCompat.Rnd() * (Screen.PrimaryScreen.WorkingArea.Width - 80 * fontscale));
				newpoint.Y = VisualBasicCompat.CInt(VisualBasicCompat.Rnd() * (Screen.PrimaryScreen.WorkingArea.Height - 40 * fontscale));
				Location = newpoint;
			}
			SuspendLayout();

			bool redraw = true;
			int tries = 0;
			while (redraw && tries < 100) {
				redraw = false;
				tries += 1;

				int wordnum = AppCore.randans(false);
				string sequence = "";
				int q = AppCore.FindRandomQuizByWord(wordnum, true);
				sequence = AppCore.DoStringVars(AppCore.GetVar(AppCore.QuizLayout[q], "Sequence"), "", "%");
				// SpeechSequence gets the word's own values substituted only when the layout
				// sequence is non-empty.
				SpeechSequence = AppCore.DoStringVars(AppCore.GetVar(AppCore.QuizLayout[q], "SpeechSequence"), "", "%");

				// An empty layout sequence shows a placeholder; redraw stays false, so the loop
				// ends at once.
				if (sequence.Length == 0) {
					flashcardline[0] = "No Valid Flashcards";
					for (int n = 1; n <= 4; n++) {
						flashcardline[n] = "";
					}
				} else {
					string splitter = AppCore.GetSplitter(sequence);
					SpeechSequence = AppCore.DoStringVars(SpeechSequence, AppCore.WordArray[wordnum], "%");
					for (int n = 0; n <= 4; n++) {
						string setting = StringSplitter.GetItem(sequence, splitter, n + 1);
						flashcardline[n] = AppCore.GetWordVar(wordnum, setting);
					}
					if (flashcardline[1] == "") redraw = true;
					if (flashcardline[2] == "" && flashcardline[3] == "") redraw = true;
				}
			}



			Font flashfont = new Font(AppCore.DefaultFont, VisualBasicCompat.CInt(15.75 * fontscale));
			Graphics gp = Graphics.FromImage(mybmp);
			 gp.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
			PictureBox1.Width = mybmp.Width;
			PictureBox1.Height = mybmp.Height;
			// clearbmp uses lastheight from the previous shadeborder call, so it must run before
			// shadeborder records the new height.
			clearbmp(lastheight);
			gp.DrawString(flashcardline[0], flashfont, new SolidBrush(ThemeUtil.ColorNum(-1)), 3, 3);
			shadeborder(flashfont.Height);
			Width = VisualBasicCompat.CInt(gp.MeasureString(flashcardline[0], flashfont).Width + 10);
			Height = flashfont.Height + 5;
			PictureBox1.Image = mybmp;
			PictureBox1.Refresh();
			PictureBox1.Visible = true;

			try {
				 // If reading the setting throws, ErrCatch gets the exception and the opacity
				 // stays as it was.
				 Opacity = AppCore.rangelimitS(AppCore.GetIniVal("Opacity", "1"), 0.25, 1, 0);
			} catch (Exception ex) {
				ThemeUtil.ErrCatch(ex);
			}

			gp.Dispose();
			flashfont.Dispose();
			this.ResumeLayout();
		}

		private void MouseFlash_Load(System.Object sender, EventArgs e)
		{
			AppCore.flashcardform = this;
			TopMost = true;

			fontscale = AppCore.rangelimitS(AppCore.GetIniVal("Fontscale", "1"), 1, 4, 0);
			Opacity = AppCore.rangelimitS(AppCore.GetIniVal("Opacity", "1"), 0.25, 1, 0);
			TmrNewWord.Interval = AppCore.rangelimitI(AppCore.GetIniVal("Update", "2000"), 500, 5000, 0);
			// Only the first character of the Position setting is read, and the value is held to 1
			// to 5, the positions that TmrCursorMove_Tick and textrefresh handle.
			position = AppCore.rangelimitI(AppCore.GetIniVal("Position", "1"). Substring(0, 1), 1, 5, 1);

			// Draws the first prompt at once, before the first TmrNewWord tick.
			textrefresh();
		}

		private void TmrNewWord_Tick(System.Object sender, EventArgs e)
		{
			// Ticks while the form is hidden leave stage unchanged, so the cycle resumes where it
			// stopped.
			if (Visible == false) return;
			if (stage == 1) {
				textrefresh();
				DoSpeech(1);
				stage = 2;
			} else {
				renderall();
				DoSpeech(2);
				stage = 1;
			}
		}

		/// <summary>
		/// The stage parameter picks the 1-based item of SpeechSequence: 1 is spoken with the
		/// prompt and 2 with the full card. Nothing is spoken when muted or when the speech level
		/// is below 3.
		/// </summary>
		private void DoSpeech(int stage)
		{
			 if (AppCore.mute != 0 || AppCore.speech < 3) return;
			string s = sayitmod.speedspeek(StringSplitter.GetItem(SpeechSequence, AppCore.GetSplitter(SpeechSequence), stage));
			if (AppCore.mute == 0) sayitmod.sayit(s, "nopause");
		}

		private void renderall()
		{
			Width = 0;
			Height = 0;
			const float ww = 320;
			float mmx = 0;
			Graphics gp = Graphics.FromImage(mybmp);
			clearbmp(lastheight);
			Font senjifont1 = new Font(AppCore.DefaultFont, VisualBasicCompat.CInt(8.25 * fontscale));
			Font senjifont2 = new Font(AppCore.DefaultFont, VisualBasicCompat.CInt(6 * fontscale));
			 gp.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
			gp.DrawString(flashcardline[0], senjifont1, new SolidBrush(ThemeUtil.ColorNum(-1)), 3, 3);
			gp.DrawString(flashcardline[1], senjifont1, new SolidBrush(ThemeUtil.ColorNum(-1)), 3, 3 + senjifont1.Height);
			gp.DrawString(flashcardline[2], senjifont1, new SolidBrush(ThemeUtil.ColorNum(-1)), 3, 3 + senjifont1.Height * 2);
			string splittext = flashcardline[3];
			if (flashcardline[4].Length > 0) splittext += Environment.NewLine + flashcardline[4];

			if (gp.MeasureString(flashcardline[0], senjifont1).Width > mmx) mmx = gp.MeasureString(flashcardline[0], senjifont1).Width;
			if (gp.MeasureString(flashcardline[1], senjifont1).Width > mmx) mmx = gp.MeasureString(flashcardline[1], senjifont1).Width;
			if (gp.MeasureString(flashcardline[2], senjifont1).Width > mmx) mmx = gp.MeasureString(flashcardline[2], senjifont1).Width;
			if (gp.MeasureString(splittext, senjifont2).Width > mmx) mmx = gp.MeasureString(splittext, senjifont2).Width;
			if (mmx > ww) mmx = ww;

			if (splittext.Length > 0) gp.DrawString(splittext, senjifont2, new SolidBrush(ThemeUtil.ColorNum(-1)), 3, 3 + senjifont1.Height * 3);
			int mmy = senjifont1.Height * 3 + senjifont2.Height * 2;
			if (mmy > 237) mmy = 237;

			shadeborder(mmy + 1);
			Width = VisualBasicCompat.CInt(mmx);
			Height = mmy + 5;
			PictureBox1.Image = mybmp;
			PictureBox1.Refresh();
			PictureBox1.Visible = true;
			PictureBox1.BringToFront();
			Refresh();
			gp.Dispose();
			senjifont1.Dispose();
			senjifont2.Dispose();
			this.ResumeLayout();
		}

		/// <summary>
		/// Each painted pixel not already in ColorNum(0) gets nearby transparent pixels filled with
		/// that colour, bbord columns either side and up to bbord rows above and below. If the
		/// pixel above or below is also painted, that side stops at one row, so the fill hugs the
		/// stroke edges. Filled pixels match myc and are skipped when the scan reaches them, so the
		/// outline does not keep growing.
		/// </summary>
		private void shadeborder(int mmy)
		{
			int x2;
			for (int y = bbord; y <= mmy; y++) {
                for (int x = bbord; x <= 319 - bbord; x++) {
					try {
						Color mypixel = mybmp.GetPixel(x, y);
						if (mypixel.A > 0) {
							Color myc = ThemeUtil.ColorNum(0);
							if (mypixel.R != myc.R || mypixel.G != myc.G || mypixel.B != myc.B) {
								int yy1 = y - bbord;
								int yy2 = y + bbord;
								mypixel = mybmp.GetPixel(x, y - 1);
								if (mypixel.A > 0) {
									if (mypixel.R != myc.R || mypixel.G != myc.G || mypixel.B != myc.B) {
										yy1 = y - 1;
									}
								}
								mypixel = mybmp.GetPixel(x, y + 1);
								if (mypixel.A > 0) {
									if (mypixel.R != myc.R || mypixel.G != myc.G || mypixel.B != myc.B) {
										yy2 = y + 1;
									}
								}
								for (x2 = x - bbord; x2 <= x + bbord; x2++) {
									for (int y2 = yy1; y2 <= yy2; y2++) {
										if (mybmp.GetPixel(x2, y2).A == 0) {
											mybmp.SetPixel(x2, y2, myc);
										}
									}
								}
								// With bbord 3, integer division adds 1, so together with the loop
								// increment the scan moves two columns after each outlined pixel.
								x = x + (bbord / 2);
							}
						}
					} catch (Exception ex) {
						// GetPixel and SetPixel throw for coordinates outside the bitmap. Each
						// exception goes to ErrCatch, and the scan goes on with the next column.
						ThemeUtil.ErrCatch(ex);
					}
				}
			}
			lastheight = mmy;
		}

		/// <summary>
		/// Clears a band 320 wide and mmy+1+bbord tall at the top to transparent, covering the old
		/// text and its outline below. For example, a lastheight of 30 with bbord 3 clears rows 0
		/// to 33.
		/// </summary>
		private void clearbmp(int mmy)
		{
			Graphics gp = Graphics.FromImage(mybmp);
			gp.SetClip(new System.Drawing.RectangleF(0, 0, 320, mmy + 1 + bbord));
			gp.Clear(Color.Black);
			gp.Clear(Color.Transparent);
			gp.Dispose();
		}
	}
}
