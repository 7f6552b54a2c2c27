/*
 * Runs a timed multiple-choice quiz window. NewWord draws a word and expands its template into up
 * to ten steps in quizanswer, and each step asks for quizanswer[quizpos] given quizanswer[quizpos
 * - 1]. NextWord walks those steps, skipping equal neighbours and calling NewWord when a word runs
 * out. nextquizpos fills up to 32 answer tiles with other words' text, may reshape them by a
 * puzzle layout, and starts the countdown. Clicks reach answered through ButtonClick, and timeouts
 * through TmrCountDown_Tick; answered writes the score back and calls NextWord, or closes the form
 * when myquestions reaches zero, with TmrCountDown.Enabled serving as the flag that an answer is
 * currently accepted.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using System.IO;

namespace DorteTec
{
    public class FrmQuestion : Form
    {
        /// <summary>
        /// Word number of the current word: -1 before the first pick and while NewWord rejects a
        /// candidate. NewWord shows the answered popup only when it is above 0.
        /// </summary>
        private int answernum = -1;

        /// <summary>
        /// Template Sequence with its % variables expanded; its items 1 to 10 name the word fields
        /// behind quizanswer[0] to quizanswer[9].
        /// </summary>
        private string quiztemplate;

        /// <summary>
        /// Countdown for the current step, set to 25 by nextquizpos and UI_Refresh, lowered every
        /// tenth timer tick and by 10 for a wrong click; answered grades the score by what is left.
        /// </summary>
        private int TimeRemaining;

        /// <summary>
        /// MyScore is the value of field MyScoreVar for the current word as read in nextquizpos;
        /// answered writes MyScore plus or minus a step back to that same field, so the field name
        /// from weightedrandom decides which score a step changes.
        /// </summary>
        private int MyScore;
        private string MyScoreVar;

        /// <summary>
        /// QuizSpeechSequence is spoken once the question or answer field equals QuizSpeechPoint,
        /// compared ignoring case.
        /// </summary>
        private string QuizSpeechSequence = "";
        private string QuizSpeechPoint = "";

        /// <summary>
        /// Template settings for the popup NewWord shows for the previous word: its mode, the
        /// dictionary file WordSearch reads, the field looked up, and the field returned and
        /// spoken.
        /// </summary>
        private string QuizAnsweredPopup = "";
        private string QuizAnsweredSearchfile = "";
        private string QuizAnsweredSearchLanguage = "";
        private string QuizAnsweredShowLanguage = "";

        /// <summary>
        /// Text of each template step for the current word, trimmed and cut at '|' as NewWord
        /// decides; an empty entry ends the word.
        /// </summary>
        private string[] quizanswer = new string[10];

        /// <summary>
        /// Index into quizanswer of the step being asked. -1 means no word is loaded yet. NextWord
        /// treats 9 as the last step.
        /// </summary>
        private int quizpos = -1;

        /// <summary>
        /// Size factor from Quizscale, read in FrmQuestion_Load because that handler runs before
        /// Question_Load, which multiplies sizes, positions and fonts by it.
        /// </summary>
        private double quizscale = 0;
        /// <summary>
        /// Button1's font after scaling, cloned in Question_Load; UI_Refresh sizes the question and
        /// tile fonts as multiples of it.
        /// </summary>
        private System.Drawing.Font defaultbfont;

        /// <summary>
        /// Answer tiles at indexes 1 to 32, built in FrmQuestion_Load; index 0 stays null, and
        /// slots above questionbuttons are hidden for the current step.
        /// </summary>
        Control[] butt = new Control[33];

        /// <summary>
        /// Counts timer ticks; the countdown steps once each time this reaches 10, then it restarts
        /// at 0.
        /// </summary>
        int ttick = 0;

        /// <summary>
        /// Speed level 0 to 3: above 0 it shortens the pauses in NextWord and NewWord, shows tiles
        /// at once and speaks without pause. nextquizpos resets it from the score and answered
        /// nudges it.
        /// </summary>
        int rushmode = 0;
        /// <summary>
        /// Set to 1 once the speech sequence has played; NewWord sets it to 0, so each word speaks
        /// at most once.
        /// </summary>
        int justspoke = 1;

        /// <summary>
        /// Number of tiles in play, 4 to 32, chosen from the word's score in nextquizpos.
        /// </summary>
        int questionbuttons = 16;

        /// <summary>
        /// Questions left to answer correctly; answered lowers it on each right answer and closes
        /// the form when it reaches 0.
        /// </summary>
        int myquestions = 0;

        /// <summary>
        /// Counts NextWord calls since the last answer; NewWord stops calling NextWord at 100,
        /// which bounds the NewWord and NextWord recursion when templates yield no usable step.
        /// </summary>
        int nextwordtries = 0;

        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.Label LblQuestion;
        internal System.Windows.Forms.Button Button1;
        internal System.Windows.Forms.Label LblTimer;
        internal System.Windows.Forms.Timer TmrCountDown;
        internal System.Windows.Forms.Label lblkanjinames;

        /// <summary>
        /// questions sets how many correct answers end the quiz.
        /// </summary>
        public FrmQuestion(int questions, int ForcedAnswer)
        {
            // Subscribed before InitializeComponent adds Question_Load, so FrmQuestion_Load runs
            // first on Load: the tiles and quizscale exist before Question_Load scales the
            // controls and calls NextWord.
            base.Load += FrmQuestion_Load;
            base.FormClosing += Question_FormClosing;
            myquestions = questions;

            InitializeComponent();

        }

        /// <summary>
        /// Moves to the next usable step of the current word, or to a new word. It disables the
        /// timer first, so clicks are ignored while it pauses.
        /// </summary>
        void NextWord()
        {
            TmrCountDown.Enabled = false;

            int loop = 0;

            nextwordtries += 1;

            bool didit = false;

            do
            {
                // The quizpos tests come first, and || stops there, so quizanswer[quizpos + 1] is
                // read only while it exists: quizpos 9 is the last step.
                if (quizpos == -1 || quizpos == 9 || quizanswer[quizpos + 1] == "")
                {
                    // NewWord ends by calling NextWord again with quizpos 0, so control returns
                    // here only after a step has been shown or a retry limit was hit.
                    NewWord();
                    didit = true;
                }
                else if (quizanswer[quizpos] == quizanswer[quizpos + 1])
                {
                    // Two equal neighbouring steps would ask for the text already shown, so one is
                    // skipped and the test repeats. With steps A, A, B at quizpos 0, this moves to
                    // 1, and the next pass asks for B given A.
                    quizpos += 1;
                }
                else
                {
                    // Repaint before sleeping so the coloured tile from the last answer stays on
                    // screen during the pause, since the sleep blocks the UI thread.
                    this.Refresh();
                    if (rushmode == 0)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(50);
                    }

                    // nextquizpos advances quizpos itself.
                    nextquizpos();
                    didit = true;
                }
                // The 50-pass cap only ends the loop; the word state is left as it is.
                loop += 1;
            } while (!(didit | loop >= 50));

            if (loop >= 50)
            {
                if (AppCore.DeveloperMode != 0)
                {
                    VisualBasicCompat.MsgBox("Stuck looking for a question");
                }
            }
        }

        /// <summary>
        /// Looks up each character of lin on its own with WordSearch and the popup settings, and
        /// joins the hits, each in square brackets; a character with no hit adds nothing. For a
        /// three-character input where only the middle one is found, the result is a single
        /// bracketed entry.
        /// </summary>
        private string symbsearch(string lin)
        {
            string tmp = "";
            for (int loop = 0; loop <= lin.Length - 1; loop++)
            {
                string symb = VisualBasicCompat.SafeSub(lin, loop, 1);
                string answ = WordSearch(QuizAnsweredSearchfile, symb, QuizAnsweredPopup, QuizAnsweredSearchLanguage, QuizAnsweredShowLanguage);
                if (answ.Length > 0)
                {
                    answ = "[" + answ + "]";
                }
                tmp = tmp + answ;
            }
            return tmp;
        }


        /// <summary>
        /// Shows the popup for the word just finished, then draws a new word with a usable
        /// template, fills quizanswer and hands back to NextWord.
        /// </summary>
        void NewWord()
        {
            TmrCountDown.Enabled = false;

            // Skipped on the first call, while answernum is still -1.
            if (answernum > 0)
            {
                if (QuizAnsweredPopup != "")
                {
                    string re_lookup = "";
                    // Mode show puts the field text up as it is. Any other non-empty mode puts
                    // each character's dictionary result after the filtered word, and shows
                    // nothing if no character is found.
                    if (QuizAnsweredPopup.ToLower() == "show")
                    {
                        this.lblkanjinames.Text = AppCore.GetWordVar(answernum, QuizAnsweredSearchLanguage);
                        // re_lookup keeps the text to speak: the shown text in show mode, and only
                        // the bracketed lookups otherwise.
                        re_lookup = this.lblkanjinames.Text;
                    }
                    else
                    {
                        this.lblkanjinames.Text = symbsearch(AppCore.SymbolFilter(AppCore.GetWordVar(answernum, QuizAnsweredSearchLanguage), QuizAnsweredSearchLanguage));
                        if (this.lblkanjinames.Text.Length > 0)
                        {
                            re_lookup = this.lblkanjinames.Text;
                            this.lblkanjinames.Text = AppCore.SymbolFilter(AppCore.GetWordVar(answernum, QuizAnsweredSearchLanguage), QuizAnsweredSearchLanguage) + this.lblkanjinames.Text;
                        }
                    }

                    if (this.lblkanjinames.Text.Length > 0)
                    {
                        this.lblkanjinames.BackColor = ThemeUtil.ColorNum(-1);
                        this.lblkanjinames.ForeColor = ThemeUtil.ColorNum(0);
                        this.lblkanjinames.Visible = true;

                        this.Refresh();

                        // With speech on and no rush, the lookup is spoken with a pause. Otherwise
                        // it is spoken without one, followed by a 2000 ms sleep at rushmode 0
                        // (reached only when speech is off or muted), 500 ms at 1 or 2, and none
                        // at 3.
                        if (AppCore.speech >= 2 & AppCore.mute == 0 & rushmode == 0)
                        {
                            sayitmod.sayit("r>2`l>" + QuizAnsweredShowLanguage + "`" + sayitmod.speedspeek(re_lookup), "pause");
                        }
                        else
                        {
                            if (AppCore.speech >= 2 & AppCore.mute == 0)
                            {
                                sayitmod.sayit("r>2`l>" + QuizAnsweredShowLanguage + "`" + sayitmod.speedspeek(re_lookup), "nopause");
                            }
                            if (rushmode == 0)
                            {
                                System.Threading.Thread.Sleep(2000);
                            }
                            else if (rushmode < 3)
                            {
                                System.Threading.Thread.Sleep(500);
                            }
                        }
                    }
                }
                else
                {
                    this.Refresh();
                    if (rushmode == 0)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(50);
                    }
                }
            }

            // Allows the speech sequence to play once for the new word.
            justspoke = 0;

            // lastjustumped counts draws: at exactly 1000 a word is awakened whatever the zero
            // count, and 10000 ends the loop.
            int lastjustumped = 0;
            do
            {
                bool fail = false;

                string pick = AppCore.weightedrandom();
                // weightedrandom's result is split with its own splitter: item 1 is the word
                // number and item 2 the name of the score field.
                MyScoreVar = StringSplitter.GetItem(pick, AppCore.GetSplitter(pick), 2).Trim();
                answernum = VisualBasicCompat.CInt(StringSplitter.GetItem(pick, AppCore.GetSplitter(pick), 1));

                if (answernum == -1)
                {
                    VisualBasicCompat.MsgBox("No Valid Words!!");
                }

                // The template chosen for this word and score field supplies the step sequence,
                // the speech settings and the popup settings.
                string quiztemplatefname = AppCore.GetTemplateByWordAndScoreVar(answernum, MyScoreVar);
                quiztemplate = AppCore.DoStringVars(AppCore.GetVar(quiztemplatefname, "Sequence"), "", "%");
                QuizSpeechSequence = AppCore.DoStringVars(AppCore.GetVar(quiztemplatefname, "QuizSpeechSequence"), "", "%");
                QuizSpeechPoint = AppCore.DoStringVars(AppCore.GetVar(quiztemplatefname, "QuizSpeechPoint"), "", "%");

                QuizAnsweredPopup = AppCore.GetVar(quiztemplatefname, "QuizAnsweredPopup");
                QuizAnsweredSearchfile = AppCore.GetVar(quiztemplatefname, "QuizAnsweredSearchfile");
                QuizAnsweredSearchLanguage = AppCore.GetVar(quiztemplatefname, "QuizAnsweredSearchLanguage");
                QuizAnsweredShowLanguage = AppCore.GetVar(quiztemplatefname, "QuizAnsweredShowLanguage");


                // A template with no Sequence ends NewWord without calling NextWord, so no
                // question is shown and the timer, disabled above, stays off.
                if ((quiztemplate == null ? "" : quiztemplate).Length == 0)
                {
                    string errmessage = "No Valid Quiz items...";
                    errmessage = errmessage + AppCore.WordArray[answernum];
                    VisualBasicCompat.MsgBox(errmessage);
                    return;
                }

                //expand out the current word by the template

                string nativelanglower = AppCore.GetIniVal("NativeLanugage", "").ToLower();
                // Each of the ten slots reads the field named by template item loop + 1, so slot 0
                // comes from item 1.
                string spl = AppCore.GetSplitter(quiztemplate);

                for (int loop = 0; loop <= 9; loop++)
                {
                    quizanswer[loop] = AppCore.GetWordVar(answernum, StringSplitter.GetItem(quiztemplate, spl, loop + 1)).Trim();
                    // A non-empty value is handled by whether its field name occurs in the
                    // NativeLanugage setting. Only the setting is lowercased, so a field name with
                    // capitals never matches. For other fields, a leading '|' abandons the word
                    // and otherwise item 0 of the '|' split is kept; for native fields, a leading
                    // '|' is removed.
                    if (quizanswer[loop].Length > 0)
                    {
                        if (!nativelanglower.Contains(StringSplitter.GetItem(quiztemplate, spl, loop + 1)))
                        {
                            if (VisualBasicCompat.Left(quizanswer[loop].Trim(), 1) == "|")
                            {
                                fail = true;
                                if (AppCore.DeveloperMode != 0)
                                {
                                    VisualBasicCompat.MsgBox("Abandoning word");
                                }
                            }
                            else
                            {
                                quizanswer[loop] = StringSplitter.GetItem(quizanswer[loop].Trim(), "|", 0);
                            }
                        }
                        else
                        {
                            if (VisualBasicCompat.Left(quizanswer[loop].Trim(), 1) == "|")
                            {
                                quizanswer[loop] = VisualBasicCompat.Right(quizanswer[loop].Trim(), quizanswer[loop].Trim().Length - 1);
                            }
                        }
                    }
                }

                // Steps start at 0, so NextWord first asks for slot 1 given slot 0.
                quizpos = 0;


                // Count of zero-score words at or below which words are awakened. MinZeroWordsAuto
                // replaces it with the square root of the valid word count, at least 2, so 400
                // valid words give 20.
                int awakewordlev = AppCore.rangelimitI(AppCore.GetIniVal("MinZeroWords", "0"), 0, 1000, 1);

                if (AppCore.rangelimitI(AppCore.GetIniVal("MinZeroWordsAuto", "0"), 0, 1, 1) == 1)
                {
                    if (AppCore.cached_ValidWords > 0)
                    {
                        awakewordlev = (int)(Math.Sqrt(AppCore.cached_ValidWords));
                    }
                    if (awakewordlev < 2)
                    { awakewordlev = 2; }
                }

                if (lastjustumped == 1000 | AppCore.cached_Zeros <= awakewordlev)
                {
                    //minimum words awaken
                    AppCore.AwakenWord(AppCore.rangelimitI(AppCore.GetIniVal("MinZeroWordsAwaken", "1"), 0, 9999, 1));
                }


                // An abandoned word resets answernum so the loop draws again.
                if (fail)
                {
                    answernum = -1;
                }

                lastjustumped += 1;
            } while (answernum == -1 & lastjustumped < 10000);

            if (lastjustumped >= 10000)
            {
                if (AppCore.DeveloperMode != 0)
                {
                    VisualBasicCompat.MsgBox("Newword loop stuck");
                }

            }

            // Calling NextWord here continues the step walk; the nextwordtries cap stops endless
            // mutual calls.
            if (nextwordtries < 100)
            {
                NextWord();
            }
            else
            {
                if (AppCore.DeveloperMode != 0)
                {
                    VisualBasicCompat.MsgBox("Nextword is stuck!");
                }
            }
        }

        /// <summary>
        /// Advances to the next step and builds its screen. The tile count and rush level come from
        /// the score, and each tile gets one other word's answer-field text, optionally reshaped by
        /// a puzzle. The correct answer goes in a random slot, followed by sorting, speech and the
        /// timer.
        /// </summary>
        private void nextquizpos()
        {
            string nativelanglower = AppCore.GetIniVal("NativeLanugage", "").ToLower();

            string debugq = "";

            UI_Clear();

            int loop = 0;

            // After this, the question is quizanswer[quizpos - 1] and the answer is
            // quizanswer[quizpos].
            quizpos += 1;

            TimeRemaining = 25;
            rushmode = 0;

            // Tiles by score: below -10 gives 4, -10 to -6 gives 6, -5 to 3 gives 8, 4 to 5 gives
            // 12, 6 to 8 gives 16, 9 to 10 gives 20, 11 to 12 gives 24, 13 to 15 gives 28, and
            // above 15 gives 32. Each later test overrides the earlier ones.
            questionbuttons = 8;

            MyScore = VisualBasicCompat.CInt(AppCore.GetWordVar(answernum, MyScoreVar));

            if (MyScore < -5)
            {
                questionbuttons = 6;
            }

            if (MyScore < -10)
            {
                questionbuttons = 4;
            }

            if (MyScore > 3)
            {
                questionbuttons = 12;
            }

            if (MyScore > 5)
            {
                questionbuttons = 16;
            }

            if (MyScore > 8)
            {
                questionbuttons = 20;
            }

            if (MyScore > 10)
            {
                questionbuttons = 24;
            }

            if (MyScore > 12)
            {
                questionbuttons = 28;
            }

            if (MyScore > 15)
            {
                questionbuttons = 32;
            }

            // With UseRushMode set, scores 4 to 6 give rushmode 1, 7 to 10 give 2, and above 10
            // give 3.
            if (AppCore.rangelimitI(AppCore.GetIniVal("UseRushMode", "0"), 0, 1, 1) == 1)
            {
                if (MyScore > 3)
                    rushmode = 1;
                if (MyScore > 6)
                    rushmode = 2;
                if (MyScore > 10)
                    rushmode = 3;

            }

            string spl = AppCore.GetSplitter(quiztemplate);
            // Template items are numbered from 1 while quizanswer is numbered from 0, so item
            // quizpos names the question's field and item quizpos + 1 names the answer's field.
            string headerlang = AppCore.DoStringVars(StringSplitter.GetItem(quiztemplate, spl, quizpos), "", "%");
            string answerlang = AppCore.DoStringVars(StringSplitter.GetItem(quiztemplate, spl, quizpos + 1), "", "%");

            // Each tile gets the answer-field text of a random word from randans, with a leading
            // '|' removed and, for non-native fields, cut at '|'. Empty results are redrawn. k
            // counts both the draws and the lookups, so the caps at 1000 and 2000 are shared.
            for (loop = 0; loop <= questionbuttons - 1; loop++)
            {
                int butt_wordnumA = -1;
                int k = 0;

                string xname = "";
                while (xname.Trim().Length == 0 & k < 2000)
                {
                    while (!(butt_wordnumA != -1 | k >= 1000))
                    {
                        butt_wordnumA = AppCore.randans(true);
                        k += 1;
                    }

                    if (k >= 1000)
                    {
                        if (AppCore.DeveloperMode != 0)
                        {
                            VisualBasicCompat.MsgBox("Stuck pulling words for the buttons");
                        }
                    }

                    xname = AppCore.GetWordVar(butt_wordnumA, answerlang).Trim();
                    if (VisualBasicCompat.SafeSub(xname.Trim(), 0, 1) == "|")
                    {
                        xname = VisualBasicCompat.Right(xname.Trim(), xname.Trim().Length - 1);
                    }

                    if (!nativelanglower.Contains(answerlang))
                    {
                        xname = StringSplitter.GetItem(xname.Trim(), "|", 0);
                    }

                    k += 1;

                    if (xname.Trim().Length == 0)
                    {
                        butt_wordnumA = -1;
                    }
                }

                if (k >= 2000)
                {
                    if (AppCore.DeveloperMode != 0)
                    {
                        VisualBasicCompat.MsgBox("Word boils down to nothing");
                    }
                }

                butt[loop + 1].Text = xname.Trim();
            }

            string puzzletype = "none";

            bool wordpuzzle = false;

            // Puzzle layouts apply only when the answer field is not native; they rewrite each
            // tile into a near copy of the answer.
            if (!AppCore.GetIniVal("NativeLanugage", "").ToLower().Contains(answerlang))
            {

                //collect the correct puzzle layouts
                string[] randompuzzlelayouts = new string[50];
                int randompuzzlelayout_num = 0;
                int inf = 0;
                // Layouts are collected until the first null entry. A badchar layout is kept only
                // if its file exists, its AnswerLang is empty or equals the answer field ignoring
                // case, and, when CharMatch is set, the current word has that field filled. Other
                // types are kept as they are.
                for (loop = 0; AppCore.PuzzleLayout[loop] != null && inf < 1000; loop++, inf++)
                {
                    string ftype = AppCore.GetVar(AppCore.PuzzleLayout[loop], "type");

                    bool isgood = true;
                    if (ftype.Trim().ToLower() == "badchar")
                    {
                        if (!FilePaths.exists(AppCore.GetVar(AppCore.PuzzleLayout[loop], "file")))
                        {
                            isgood = false;
                            VisualBasicCompat.MsgBox("File Missing:" + AppCore.GetVar(AppCore.PuzzleLayout[loop], "file"));
                        }

                        string AnswerLang = AppCore.DoStringVars(AppCore.GetVar(AppCore.PuzzleLayout[loop], "AnswerLang"), "", "%");
                        if (answerlang.ToLower() != AnswerLang.ToLower() & AnswerLang != "")
                        {
                            isgood = false;
                        }

                        string charmatch = AppCore.GetVar(AppCore.PuzzleLayout[loop], "CharMatch").ToLower();
                        if (charmatch != "")
                        {
                            if (AppCore.GetWordVar(answernum, charmatch) == "")
                            {
                                isgood = false;
                            }
                        }


                    }

                    if (isgood)
                    {
                        randompuzzlelayouts[randompuzzlelayout_num] = AppCore.PuzzleLayout[loop];
                        randompuzzlelayout_num += 1;
                    }
                }

                if (inf >= 1000)
                {
                    if (AppCore.DeveloperMode != 0)
                    {
                        VisualBasicCompat.MsgBox("Stuck Finding a puzzle layout");
                    }
                }

                // Rnd() * n truncates to 0..n-1, one of the collected layouts.
                int rndrows = (int)(VisualBasicCompat.Rnd() * randompuzzlelayout_num);
                puzzletype = AppCore.GetVar(randompuzzlelayouts[rndrows], "type");
                debugq = puzzletype;
                switch (puzzletype.Trim().ToLower())
                {
                    case "none":
                        // Its plain nothing, no changes
                        break;

                    // Each tile becomes the answer's first takeaway characters followed by the
                    // last takeawayreal characters of the tile's own text, so all tiles share a
                    // prefix with the answer. The swap covers a split that would leave nothing to
                    // take from the tile.
                    case "lefthalf":
                        for (loop = 0; loop <= questionbuttons - 1; loop++)
                        {
                            string tmp = butt[loop + 1].Text;
                            int takeawayreal = VisualBasicCompat.CInt((quizanswer[quizpos].Length + 0.5) / 2);
                            int takeaway = quizanswer[quizpos].Length - takeawayreal;
                            if (takeaway == 1 & takeawayreal == 0)
                            {
                                takeaway = 0;
                                takeawayreal = 1;
                            }
                            tmp = VisualBasicCompat.Left(quizanswer[quizpos], takeaway) + VisualBasicCompat.Right(tmp, takeawayreal);
                            if (tmp.Length > 0)
                            {
                                butt[loop + 1].Text = tmp;
                            }
                        }
                        wordpuzzle = true;
                        break;

                    // For a five-character answer, takeawayreal is 5 / 2 = 2 and takeaway is 3, so
                    // each tile becomes its own first two characters plus the answer's last three.
                    // A one-character answer gives 0 and 1, swapped so the tile supplies its first
                    // character and the answer supplies nothing.
                    case "righthalf":
                        for (loop = 0; loop <= questionbuttons - 1; loop++)
                        {
                            string tmp = butt[loop + 1].Text;
                            int takeawayreal = quizanswer[quizpos].Length / 2;
                            int takeaway = quizanswer[quizpos].Length - takeawayreal;
                            if (takeawayreal == 0 && takeaway == 1)
                            {
                                takeawayreal = 1;
                                takeaway = 0;
                            }
                            tmp = VisualBasicCompat.Left(tmp, takeawayreal) + VisualBasicCompat.Right(quizanswer[quizpos], takeaway);
                            if (tmp.Length > 0)
                            {
                                butt[loop + 1].Text = tmp;
                            }
                        }
                        wordpuzzle = true;
                        break;

                    case "onechar":
                        // In onechar, the same position in every tile's copy of the answer is
                        // replaced by one random character from that tile's own text. The rest of
                        // the answer is kept, so tiles differ by that one character. Both picks
                        // truncate, so they stay inside their strings.
                        int replachar = (int)(VisualBasicCompat.Rnd() * quizanswer[quizpos].Length);
                        for (loop = 0; loop <= questionbuttons - 1; loop++)
                        {
                            string tmp = butt[loop + 1].Text;
                            int takeaway = (int)(VisualBasicCompat.Rnd() * tmp.Length);
                            tmp = VisualBasicCompat.SafeSub(quizanswer[quizpos], 0, replachar) + VisualBasicCompat.SafeSub(tmp, takeaway, 1);
                            if (quizanswer[quizpos].Length - (replachar + 1) > 0)
                            {
                                tmp = tmp + VisualBasicCompat.SafeSub(quizanswer[quizpos], replachar + 1, quizanswer[quizpos].Length - (replachar + 1));
                            }
                            if (tmp.Length > 0)
                            {
                                butt[loop + 1].Text = tmp;
                            }
                        }
                        wordpuzzle = true;
                        break;

                    // Builds tiles from the answer by swapping one symbol it contains for others
                    // from the layout file, as chosen by GetBadChars. charmatch is the current
                    // word's value for the field the layout names, which GetBadChars tests against
                    // the file's Match lists.
                    case "badchar":
                        string tmp2 = butt[loop + 1].Text;

                        debugq = randompuzzlelayouts[rndrows];


                        string charmatch = "";

                        if (AppCore.GetVar(randompuzzlelayouts[rndrows], "charmatch") != "")
                        {
                            charmatch = AppCore.GetWordVar(answernum, AppCore.DoStringVars(AppCore.GetVar(randompuzzlelayouts[rndrows], "charmatch"), "", "%"));
                        }

                        string toreplace = GetBadChars(
                            AppCore.GetVar(randompuzzlelayouts[rndrows], "file")
                            , charmatch
                            , quizanswer[quizpos]);

                        // If GetBadChars finds nothing, wordpuzzle stays false and the tiles keep
                        // the other words' text.
                        if (toreplace.Length > 0)
                        {
                            string subspl = AppCore.GetSplitter(toreplace);

                            // Item 1 is the symbol found in the answer, and BadCharItems counts
                            // the candidate items after it; randitem picks one of items 2 to
                            // BadCharItems + 1. Each tile is the whole answer with every copy of
                            // the found symbol replaced, so a pick equal to the found symbol gives
                            // a tile equal to the answer.
                            string RealBadChar = StringSplitter.GetItem(toreplace, subspl, 1);
                            int BadCharItems = StringSplitter.CountItems(toreplace, subspl) - 1;

                            if (BadCharItems >= 0)
                            {
                                for (loop = 0; loop <= questionbuttons - 1; loop++)
                                {
                                    tmp2 = butt[loop + 1].Text;

                                    string repsource = quizanswer[quizpos];

                                    int randitem = (int)(VisualBasicCompat.Rnd() * (BadCharItems)) + 2;
                                    string repdest = StringSplitter.GetItem(toreplace, subspl, randitem);

                                    tmp2 = repsource.Replace(RealBadChar, repdest);

                                    if (tmp2.Length > 0)
                                    {
                                        butt[loop + 1].Text = tmp2;
                                    }
                                }
                                wordpuzzle = true;
                            }
                        }

                        break;

                    default:
                        break;
                }
            }

            // The question label shows the previous step.
            LblQuestion.ForeColor = ThemeUtil.ColorNum(-1);
            LblQuestion.Text = quizanswer[quizpos - 1];

            // Puzzle tiles and the answer are lowercased together, so the text comparison in
            // answered still matches the correct tile.
            if (wordpuzzle)
            {
                for (loop = 0; loop < questionbuttons; loop++)
                {
                    butt[loop + 1].Text = butt[loop + 1].Text.ToLower();
                }
                quizanswer[quizpos] = quizanswer[quizpos].ToLower();
            }

            // The answer overwrites one random slot from 1 to questionbuttons. UI_Refresh then
            // sorts the tiles, so the answer's final position follows text order. Any tile whose
            // text equals the answer also counts as correct in answered.
            int answerslot = (int)(VisualBasicCompat.Rnd() * questionbuttons) + 1;
            butt[answerslot].Text = quizanswer[quizpos];

            UI_Refresh();


            // Speech plays when the question field is the speech point. answered checks the answer
            // field the same way, and justspoke keeps it to once per word.
            if (headerlang.ToLower() == QuizSpeechPoint.ToLower())
            {
                QuizSpeechSequence = AppCore.DoStringVars(QuizSpeechSequence, AppCore.WordArray[answernum], "%");

                if (
                    AppCore.speech >= 2 & justspoke == 0 & AppCore.mute == 0
                    )
                {
                    if (rushmode == 0)
                    {
                        sayitmod.sayit(QuizSpeechSequence, "pause");
                    }
                    else
                    {
                        sayitmod.sayit(QuizSpeechSequence, "nopause");
                    }
                    justspoke = 1;
                }
            }


            // In rush mode the tiles appear at once; otherwise TmrCountDown_Tick shows them after
            // the first countdown step.
            if (rushmode > 0)
            {

                for (loop = 1; loop <= 32; loop++)
                {
                    if (loop <= questionbuttons)
                    {
                        butt[loop].Visible = true;
                    }
                    else
                    {
                        butt[loop].Visible = false;
                    }
                }
            }

            // UI_Refresh has just set the title, so the layout name added here stays until the
            // next step.
            if (AppCore.DeveloperMode != 0)
            {
                this.Text += " | " + debugq;
            }

            // Enabling the timer also opens answered to clicks.
            TmrCountDown.Enabled = true;
        }


        /// <summary>
        /// Scans the file for BAD-V1 lines. A line applies when its Match list is empty or one of
        /// its items occurs in searchstring, and its BadSymbols list has more than one item, at
        /// least one of which occurs in replacestring; the last such item is used. For one applying
        /// line picked at random, it returns that symbol placed before the line's list. It returns
        /// an empty string when the file is missing or no line applies.
        /// </summary>
        string GetBadChars(string fname, string searchstring, string replacestring)
        {
            if (!FilePaths.exists(fname))
            {
                VisualBasicCompat.MsgBox("File Missing:" + fname);
                return "";
            }

            StreamReader badcharfile = new StreamReader(FilePaths.PathFix(fname));

            // Holds at most 1024 results; resultStringp is the index of the last one stored.
            string[] resultString = new string[1024];
            int resultStringp = -1;


            while (badcharfile.Peek() >= 0)
            {
                string lin = badcharfile.ReadLine();
                string linspl = AppCore.GetSplitter(lin);
                string linid = StringSplitter.GetItem(lin, linspl, 1);
                if (linid.Equals("BAD-V1"))
                {
                    string replacevalue = AppCore.GetVar(lin, "BadSymbols");
                    string replacesearch = AppCore.GetVar(lin, "Match");

                    //split off the items individually
                    string replacevalue_spl = AppCore.GetSplitter(replacevalue);
                    int replacevalue_num = StringSplitter.CountItems(replacevalue, replacevalue_spl);

                    //test the search
                    bool good = false;
                    if (replacesearch.Length > 0)
                    {
                        string replacesearch_spl = AppCore.GetSplitter(replacesearch);
                        int replacesearch_num = StringSplitter.CountItems(replacesearch, replacesearch_spl);
                        for (int loop = 1; loop <= replacesearch_num; loop++)
                        {
                            string searchitem = StringSplitter.GetItem(replacesearch, replacesearch_spl, loop);

                            if (searchstring.Contains(searchitem))
                            {
                                good = true;
                            }
                        }
                    }
                    else
                    {
                        good = true;
                    }

                    if (replacevalue_num > 1 & good)
                    {
                        bool gotmatch = false;
                        string foundmatch = "";
                        for (int loop = 1; loop <= replacevalue_num; loop++)
                        {
                            string replacevalue_item = StringSplitter.GetItem(replacevalue, replacevalue_spl, loop);
                            if (replacestring.Contains(replacevalue_item))
                            {
                                gotmatch = true;
                                foundmatch = replacevalue_item;
                            }

                        }

                        if (gotmatch)
                        {
                            resultStringp += 1;
                            // Joining with the list's own splitter puts foundmatch first, ahead of
                            // the whole BadSymbols value, which nextquizpos reads as item 1
                            // followed by the candidates.
                            resultString[resultStringp] = replacevalue_spl + foundmatch + replacevalue;
                        }
                    }
                }
                else
                {
                    // Lines other than BAD-V1 are passed to AppCore.ReadWordLine along with the
                    // reader itself.
                    AppCore.ReadWordLine(lin, -1, true, ref badcharfile);
                }
            }


            badcharfile.Close();

            if (resultStringp < 0)
            {
                return "";
            }
            else
            {
                // Picks one stored result with equal chance.
                return resultString[(int)(VisualBasicCompat.Rnd() * (resultStringp + 1))];
            }
        }



        #region quizfuncts

        /// <summary>
        /// Stops the timer, hides the timer label, the popup and all 32 tiles, repaints, and leaves
        /// layout suspended for UI_Refresh to resume.
        /// </summary>
        void UI_Clear()
        {
            TmrCountDown.Enabled = false;

            LblTimer.Visible = false;
            lblkanjinames.Visible = false;

            this.Refresh();
            this.SuspendLayout();

            for (int loop = 1; loop <= 32; loop++)
            {
                butt[loop].Visible = false;
            }
        }

        /// <summary>
        /// Sorts the tiles, sizes fonts to the text, colours the tiles, updates the title and
        /// resets the countdown display to 25, then resumes layout.
        /// </summary>
        void UI_Refresh()
        {
            this.SuspendLayout();

            //sort the answers each time
            for (int loop = 1; loop <= questionbuttons; loop++)
            {
                for (int loop2 = loop; loop2 <= questionbuttons; loop2++)
                {
                    if (VisualBasicCompat.StringGT(VisualBasicCompat.LCase(butt[loop].Text), VisualBasicCompat.LCase(butt[loop2].Text)))
                    {
                        string tmp = butt[loop].Text;
                        butt[loop].Text = butt[loop2].Text;
                        butt[loop2].Text = tmp;
                    }
                }
            }


            // Question text up to 10 characters gets twice the base size, up to 20 gets 1.5 times
            // rounded to a whole point, and longer text gets the base size. With a 9 point base,
            // that is 18, 14 and 9 points.
            if (VisualBasicCompat.Len(LblQuestion.Text) <= 10)
            {
                LblQuestion.Font = new Font(AppCore.DefaultFont, defaultbfont.SizeInPoints * 2);
            }
            else if (VisualBasicCompat.Len(LblQuestion.Text) <= 20)
            {
                LblQuestion.Font = new Font(AppCore.DefaultFont, Convert.ToInt32(defaultbfont.SizeInPoints * 1.5));
            }
            else
            {
                LblQuestion.Font = defaultbfont;
            }

            //size answer buttons as big as we can
            bool bigbut = true;
            // Tiles get 1.5 times the base size only if every tile in play has 8 characters or
            // fewer.
            for (int loop = 1; loop <= questionbuttons; loop++)
            {
                if (butt[loop].Text.Length > 8)
                {
                    bigbut = false;
                }
            }

            for (int loop = 1; loop <= questionbuttons; loop++)
            {
                butt[loop].ForeColor = ThemeUtil.ColorNum(-1);
                butt[loop].BackColor = ThemeUtil.ColorNum(0);

                if (bigbut)
                {
                    butt[loop].Font = new Font(AppCore.DefaultFont, Convert.ToInt32(defaultbfont.SizeInPoints * 1.5));
                }
                else
                {
                    butt[loop].Font = new Font(AppCore.DefaultFont, Convert.ToInt32(defaultbfont.SizeInPoints));
                }
            }


            // The title shows AppCore's cached average and zero count, the questions left and this
            // word's score.
            Text = "Average:" + Convert.ToString(AppCore.cached_Avg) + " | Zero:" + Convert.ToString(AppCore.cached_Zeros) +
                   " | Remaining:" + Convert.ToString(myquestions) + " | WordScore:" + Convert.ToString(MyScore);
            TimeRemaining = 25;
            lblkanjinames.Visible = false;
            LblTimer.Visible = true;
            LblTimer.Text = TimeRemaining.ToString();

            this.Refresh();
            // One resume for the suspend in UI_Clear, one for this method's own.
            this.ResumeLayout(false);
            this.ResumeLayout();
        }

        /// <summary>
        /// Returns the resultlang value, cut at '|' and trimmed, of the first DCT-V1 line that
        /// matches findword. It returns an empty string if findword is empty, the file is missing
        /// or nothing matches. Mode word matches when the whole line contains findword, mode symb
        /// when the line's searchlang value is non-empty and occurs in findword, and other modes
        /// never match.
        /// </summary>
        public string WordSearch(string filen, string findword, string searchtype, string searchlang, string resultlang)
        {
            if (string.IsNullOrEmpty(findword))
            {
                return "";
            }

            if (!FilePaths.exists(filen))
            {
                return "";
            }

            StreamReader dictionary = new StreamReader(FilePaths.PathFix(filen));

            string lastinf = "";
            string fakeheader = "";
            while (dictionary.Peek() >= 0)
            {
                string inl = dictionary.ReadLine();
                // A line starting with '^' continues the previous record. The first two items of
                // the line before the first such line, wrapped in its splitter, replace the '^'.
                // This prefix is built once per call and reused for later '^' lines.
                if (VisualBasicCompat.Left(inl, 1) == "^")
                {
                    if ((fakeheader == ""))
                    {
                        string spl1 = AppCore.GetSplitter(lastinf);
                        fakeheader = spl1 + StringSplitter.GetItem(lastinf, spl1, 1) + spl1 + StringSplitter.GetItem(lastinf, spl1, 2) + spl1;
                    }
                    inl = fakeheader + VisualBasicCompat.SafeSub(inl, 1, inl.Length - 1);
                }

                string spl = AppCore.GetSplitter(inl);
                string linfid = StringSplitter.GetItem(inl, spl, 1);

                //find correct header
                if (linfid.Equals("DCT-V1"))
                {
                    bool good = false;
                    if (searchtype == "word")
                    {
                        if (inl.Contains(findword))
                        {
                            good = true;
                        }
                    }


                    if (searchtype == "symb")
                    {
                        //if symb or char matching then treat as such

                        if (AppCore.GetVar(inl, searchlang) != "" && findword.Contains(AppCore.GetVar(inl, searchlang)))
                        {
                            good = true;
                        }
                    }

                    if (good == true)
                    {
                        // The reader is also closed here, because this path returns before the
                        // close after the loop.
                        dictionary.Close();

                        string ret = AppCore.GetVar(inl, resultlang);
                        ret = StringSplitter.GetItem(ret, "|", 0);
                        ret = ret.Trim();
                        return ret;
                    }
                }
                else
                {
                    // Other lines go to AppCore.ReadWordLine together with the reader.
                    AppCore.ReadWordLine(inl, -1, true, ref dictionary);
                }
                lastinf = inl;
            }

            dictionary.Close();

            return "";
        }

        /// <summary>
        /// Handles a tile click or, with butt2 null, a timeout, but only while the timer is
        /// enabled. A correct answer is graded by TimeRemaining and moves on; a wrong one costs
        /// time or reveals the answer.
        /// </summary>
        void answered(string lin, ref Control butt2)
        {
            // NextWord, NewWord and a correct answer disable the timer, so clicks made during
            // their pauses or after the answer are dropped.
            if (TmrCountDown.Enabled == false)
            {
                return;
            }

            nextwordtries = 0;


            // Used when butt2 is null, which takes the wrong-answer path unless a step's answer
            // has exactly this text.
            string pressed = "XXX-NOButtonPressed";
            if (butt2 != null)
            {
                pressed = butt2.Text;
            }

            if (quizpos > 0 && pressed == quizanswer[quizpos])
            {
                TmrCountDown.Enabled = false;

                butt2.ForeColor = ThemeUtil.ColorNum(0);
                butt2.BackColor = ThemeUtil.mycolor("green");

                this.Refresh();

                //speakit after answered
                if (StringSplitter.GetItem(quiztemplate, AppCore.GetSplitter(quiztemplate), quizpos + 1).ToLower() == QuizSpeechPoint.ToLower())
                {
                    QuizSpeechSequence = AppCore.DoStringVars(QuizSpeechSequence, AppCore.WordArray[answernum], "%");

                    if (AppCore.speech >= 2 & justspoke == 0 & AppCore.mute == 0)
                    {
                        if (rushmode == 0)
                        {
                            sayitmod.sayit(QuizSpeechSequence, "pause");
                        }
                        else
                        {
                            sayitmod.sayit(QuizSpeechSequence, "nopause");
                        }

                        justspoke = 1;
                    }
                }

                myquestions -= 1;

                // Scoring by time left: 17 or more adds 1, 12 or less subtracts 3, 13 to 16 leaves
                // the score unchanged, and a click after time ran out subtracts 7. For example, a
                // wrong click at 25 leaves 15, and a right click straight after changes nothing.
                if (TimeRemaining > 0)
                {
                    //changing difficulty during speed mode
                    if (TimeRemaining > 22 & rushmode < 3 & rushmode > 0)
                    {
                        // The rush level moves up by one for an answer with more than 22 left and
                        // down by one for an answer with less than 20. It governs only the pauses
                        // of the coming NextWord, since nextquizpos recomputes it from the score.
                        rushmode += 1;
                    }
                    if (TimeRemaining < 20 & rushmode > 0)
                    {
                        rushmode -= 1;
                    }

                    if (TimeRemaining <= 12)
                    {
                        AppCore.SetWordVarI(answernum, MyScoreVar, MyScore - 3);
                        // With SaveScoreDetails set, each word also counts its rights and wrongs
                        // in timesright and timeswrong.
                        if (VisualBasicCompat.CInt(AppCore.GetIniVal("SaveScoreDetails", "0")) != 0)
                        {
                            AppCore.SetWordVarI(answernum, "timeswrong", AppCore.GetWordVarI(answernum, "timeswrong") + 1);
                        }
                    }
                    else if (TimeRemaining >= 17)
                    {
                        AppCore.SetWordVarI(answernum, MyScoreVar, MyScore + 1);
                        if (VisualBasicCompat.CInt(AppCore.GetIniVal("SaveScoreDetails", "0")) != 0)
                        {
                            AppCore.SetWordVarI(answernum, "timesright", AppCore.GetWordVarI(answernum, "timesright") + 1);
                        }
                    }
                }
                else
                {
                    rushmode = 0;
                    AppCore.SetWordVarI(answernum, MyScoreVar, MyScore - 7);
                    if (VisualBasicCompat.CInt(AppCore.GetIniVal("SaveScoreDetails", "0")) != 0)
                    {
                        AppCore.SetWordVarI(answernum, "timeswrong", AppCore.GetWordVarI(answernum, "timeswrong") + 1);
                    }
                }

                if (MyScore < -20)
                {
                    AppCore.SetWordVarI(answernum, MyScoreVar, -20);
                }

                if (myquestions == 0)
                {
                    this.Close();
                }
                else
                {
                    NextWord();
                }
            }
            else
            {
                // Any wrong answer or timeout drops rush mode.
                rushmode = 0;
                //wrong answer
                if (TimeRemaining > 10 & butt2 != null)
                {
                    // A wrong click with more than 10 left costs 10 and marks only that tile.
                    // Otherwise, and on a timeout, time goes to 0 and every tile in play is
                    // coloured, green for the answer and red for the rest. For example, a wrong
                    // click at 14 leaves 4, and another wrong click then reveals the answer.
                    TimeRemaining -= 10;
                    butt2.ForeColor = Color.Black;
                    butt2.BackColor = ThemeUtil.mycolor("red");
                }
                else
                {
                    // The timer stays enabled, so the right tile can still be clicked and is
                    // scored as a late answer, and every tenth tick at 0 calls answered again.
                    TimeRemaining = 0;
                    for (int loop = 1; loop <= questionbuttons; loop++)
                    {
                        butt[loop].ForeColor = Color.Black;
                        if (quizpos > 0 && butt[loop].Text == quizanswer[quizpos])
                        {
                            butt[loop].BackColor = ThemeUtil.mycolor("green");
                        }
                        else
                        {
                            butt[loop].BackColor = ThemeUtil.mycolor("red");
                        }
                    }
                }
            }
            LblTimer.Text = TimeRemaining.ToString();
        }
        #endregion

        /// <summary>
        /// Remembers the window position for the next quiz form.
        /// </summary>
        private void Question_FormClosing(object sender, FormClosingEventArgs e)
        {
            AppCore.qformx = this.Location.X;
            AppCore.qformy = this.Location.Y;
        }

        /// <summary>
        /// Runs before Question_Load: it reads quizscale, applies the theme colour and saved
        /// position, and builds the 32 tiles as copies of Button1's size and flat style.
        /// </summary>
        private void FrmQuestion_Load(object sender, EventArgs e)
        {
            // Quizscale is passed through rangelimitS with bounds 1 and 3.
            quizscale = AppCore.rangelimitS(AppCore.GetIniVal("Quizscale", "1"), 1, 3, 0.05);
            this.BackColor = ThemeUtil.ColorNum(0);
            if (this.FormBorderStyle == FormBorderStyle.None)
            {
                if (AppCore.qformx > -1)
                {
                    this.Location = new Point(AppCore.qformx, AppCore.qformy);
                }
            }
            this.BringToFront();

            VisualBasicCompat.Randomize();
            // Button1 serves only as the template and font source, so it stays hidden.
            Button1.Visible = false;

            //setup the quiz control buttons
            for (int y = 0; y <= 3; y += 1)
            {
                for (int x = 0; x <= 7; x += 1)
                {
                    Button tmp = new Button();
                    // Grid of 4 columns by 8 rows starting at Button1's spot. slot = y + x * 4 + 1
                    // numbers the tiles across each row, so slots 1 to 4 are the top row and slot
                    // 32 is bottom right.
                    tmp.Location = new Point(Button1.Location.X + Button1.Width * y, Button1.Location.Y + Button1.Height * x);
                    tmp.Width = Button1.Width;
                    tmp.Height = Button1.Height;

                    tmp.FlatStyle = Button1.FlatStyle;
                    tmp.FlatAppearance.BorderColor = Button1.FlatAppearance.BorderColor;
                    tmp.FlatAppearance.BorderSize = Button1.FlatAppearance.BorderSize;

                    this.Controls.Add(tmp);
                    int slot = y + (x * 4) + 1;
                    butt[slot] = tmp;
                    butt[slot].Click += ButtonClick;
                }
            }

            // The form width ends 5 pixels past the fourth column.
            Width = butt[4].Location.X + (butt[4].Width) + 5;

        }

        void ButtonClick(object sender, EventArgs e)
        {
            Control b = (Control)sender;
            answered(b.Text, ref b);
        }

        /// <summary>
        /// Each tick refreshes the label. Every tenth tick lowers TimeRemaining by 1, about once a
        /// second at the default 100 ms interval, since the designer sets none. Below 25, the tiles
        /// in play are shown. At 0, while the timer label is visible, it reports a timeout to
        /// answered.
        /// </summary>
        private void TmrCountDown_Tick(object sender, EventArgs e)
        {
            LblTimer.Text = TimeRemaining.ToString();

            ttick = ttick + 1;
            if (ttick >= 10)
            {
                this.BringToFront();
                if (TimeRemaining > 0)
                {
                    TimeRemaining -= 1;
                    if (TimeRemaining <= 24)
                    {
                        for (int loop = 1; loop <= 32; loop++)
                        {
                            if (loop <= questionbuttons)
                            {
                                butt[loop].Visible = true;
                            }
                            else
                            {
                                butt[loop].Visible = false;
                            }
                        }
                    }
                }
                else if (LblTimer.Visible)
                {
                    Control tmp = null;
                    answered("XXX-TimeRanOut", ref tmp);
                }
                ttick = 0;
            }
        }

        /// <summary>
        /// Runs second on Load: it optionally saves scores, scales the form and all its controls by
        /// quizscale, including the tiles made by FrmQuestion_Load. It then takes the base font,
        /// themes and centres the form, and asks the first question.
        /// </summary>
        private void Question_Load(object sender, EventArgs e)
        {
            if (AppCore.GetIniVal("AutoSave", "") == "1")
            {
                clsTextCommand.DoTextCommand(null, "savescores");
            }

            LblQuestion.Text = "";
            LblTimer.Text = "";

            LblTimer.Visible = false;

            this.Width = VisualBasicCompat.CInt(this.Width * quizscale);
            this.ClientSize = new Size(this.ClientSize.Width, VisualBasicCompat.CInt(this.ClientSize.Height * quizscale));

            if (AppCore.qformx >= 0)
            {
                this.Location = new System.Drawing.Point(AppCore.qformx, AppCore.qformy);
            }


            foreach (Control ctrl in this.Controls)
            {
                ctrl.Width = VisualBasicCompat.CInt(ctrl.Width * quizscale);
                ctrl.Height = VisualBasicCompat.CInt(ctrl.Height * quizscale);
                // Every control is resized and gets a font rounded to whole points, but only
                // controls anchored to nothing or to top and left are moved.
                if (ctrl.Anchor == AnchorStyles.None || ctrl.Anchor == (AnchorStyles.Top | AnchorStyles.Left))
                {
                    ctrl.Top = VisualBasicCompat.CInt(ctrl.Top * quizscale);
                    ctrl.Left = VisualBasicCompat.CInt(ctrl.Left * quizscale);
                }

                ctrl.Font = new Font(ctrl.Font.Name, VisualBasicCompat.CInt(ctrl.Font.Size * quizscale));
            }

            // Cloned after scaling, so UI_Refresh's multiples start from the scaled size.
            defaultbfont = (Font)(Button1.Font.Clone());

            ThemeUtil.ThemeUi(this);

            //position in the middle of the screen
            this.Location = new System.Drawing.Point((Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2, (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2);

            // The centring above replaces the saved position set earlier in both Load handlers.
            this.Refresh();
            // First question; from here on, answered and NextWord drive the quiz.
            NextWord();
        }

        /// <summary>
        /// Disposes the designer container, which holds the timer, then the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Designer setup: the question label, Button1 as the tile template, and the timer and
        /// popup labels sharing the bottom strip. Question_Load is subscribed here, after
        /// FrmQuestion_Load, and the timer is enabled from the start.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmQuestion));
            this.LblQuestion = new System.Windows.Forms.Label();
            this.Button1 = new System.Windows.Forms.Button();
            this.LblTimer = new System.Windows.Forms.Label();
            this.TmrCountDown = new System.Windows.Forms.Timer(this.components);
            this.lblkanjinames = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LblQuestion
            // 
            this.LblQuestion.BackColor = System.Drawing.Color.Black;
            this.LblQuestion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LblQuestion.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblQuestion.ForeColor = System.Drawing.Color.White;
            this.LblQuestion.Location = new System.Drawing.Point(0, 0);
            this.LblQuestion.Name = "LblQuestion";
            this.LblQuestion.Size = new System.Drawing.Size(596, 32);
            this.LblQuestion.TabIndex = 0;
            this.LblQuestion.Text = "12345678999999999999999999999999999999999999999999999999901234567890123456";
            this.LblQuestion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Button1
            // 
            this.Button1.BackColor = System.Drawing.Color.Black;
            this.Button1.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.Button1.FlatAppearance.BorderSize = 0;
            this.Button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button1.ForeColor = System.Drawing.Color.White;
            this.Button1.Location = new System.Drawing.Point(0, 32);
            this.Button1.Margin = new System.Windows.Forms.Padding(0);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(144, 46);
            this.Button1.TabIndex = 1;
            this.Button1.Text = "Button1";
            this.Button1.UseVisualStyleBackColor = false;
            // 
            // LblTimer
            // 
            this.LblTimer.BackColor = System.Drawing.Color.Black;
            this.LblTimer.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblTimer.ForeColor = System.Drawing.Color.White;
            this.LblTimer.Location = new System.Drawing.Point(4, 400);
            this.LblTimer.Name = "LblTimer";
            this.LblTimer.Size = new System.Drawing.Size(596, 24);
            this.LblTimer.TabIndex = 9;
            this.LblTimer.Text = "99";
            this.LblTimer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TmrCountDown
            // 
            this.TmrCountDown.Enabled = true;
            this.TmrCountDown.Tick += new System.EventHandler(this.TmrCountDown_Tick);
            // 
            // lblkanjinames
            // 
            this.lblkanjinames.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.lblkanjinames.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblkanjinames.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblkanjinames.ForeColor = System.Drawing.Color.Black;
            this.lblkanjinames.Location = new System.Drawing.Point(0, 400);
            this.lblkanjinames.Name = "lblkanjinames";
            this.lblkanjinames.Size = new System.Drawing.Size(600, 24);
            this.lblkanjinames.TabIndex = 39;
            this.lblkanjinames.Text = "12345678999999999999999999999999999999999999999999999999901234567890123456";
            this.lblkanjinames.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblkanjinames.Visible = false;
            // 
            // FrmQuestion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(596, 422);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.LblQuestion);
            this.Controls.Add(this.lblkanjinames);
            this.Controls.Add(this.LblTimer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FrmQuestion";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Please Wait...";
            this.Load += new System.EventHandler(this.Question_Load);
            this.ResumeLayout(false);
        }

    }
}
