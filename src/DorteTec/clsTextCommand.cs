/*
 * Runs a named tool or setting command typed or picked in the app: the text is normalized, looked
 * up in a lazily built name-to-number table, and the matching switch case opens a form, changes a
 * shared AppCore setting, reshuffles or exports the word list, saves scores or closes the root
 * form. Every case works on AppCore's shared state (WordArray, MaxData, mute, speech,
 * flashcardform and the ini values), so what one command does is visible to the others. For
 * example, speech modes write the "speech" setting that reloadglobals reads back, and quiz hides
 * the window that mouseflash opened. The caller gets false whether or not a command matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;




namespace DorteTec
{
    public static class clsTextCommand
    {
        /// <summary>
        /// Stays null until the first DoTextCommand call fills it, then is reused; keys are lower
        /// case without spaces, to match the normalized input.
        /// </summary>
        private static Dictionary<string, int> _tcMap;


        public static bool DoTextCommand(InstantForm sender,string lin)
        {
            // Lowercasing and stripping every space lets "Save Scores", "savescores" and "SAVE
            // SCORES" all hit the same key.
            string c = lin.ToLower().Replace(" ", "");
            if (_tcMap == null)
            {
                _tcMap = new Dictionary<string, int>()
                {
                    {"fileconverter", 0},
                    {"texttricks", 1},
                    {"fileeditor", 2},
                    {"listeditor", 3},
                    {"resourcebuilder", 4},
                    {"charactermap", 5},
                    {"unicodeconverter", 6},
                    {"speechnone", 7},
                    {"speechquiz", 8},
                    {"speechall", 9},
                    {"mouseflash", 10},
                    {"texttospeech", 11},
                    {"randsort", 12},
                    {"makewaves", 13},
                    {"mute", 14},
                    {"dictionary", 15},
                    {"clock", 16},
                    {"calculator", 17},
                    {"onscreenkeyboard", 18},
                    {"texteditor", 19},
                    {"frmbmpbuilder", 20},
                    {"reloadglobals", 21},
                    {"quiz", 22},
                    {"savescores", 23},
                    {"applicationexit", 24},
                    {"showscoresform", 25}
                };
            }

            int id;
            // Text that is not a key does nothing and still returns false below.
            if (_tcMap.TryGetValue(c, out id))
            {
                switch (id)
                {
                    case 0: // fileconverter
                        var fileconverter = new FrmFileConverter();
                        fileconverter.Show();
                        break;
                    case 1: // texttricks
                        var texttricks = new FrmTextTricks();
                        texttricks.Show();
                        break;
                    case 2: // fileeditor
                        var ofn = new OpenFileDialog();
                        ofn.Filter = "All files (*.*)|*.*";
                        // If the dialog is cancelled no editor is opened.
                        if (ofn.ShowDialog() == DialogResult.OK)
                        {
                            // The "file" argument plus a path opens a file, while listeditor below
                            // passes two empty strings.
                            var fileeditor = new FrmListEditor("file", ofn.FileName);
                            fileeditor.Show();
                        }
                        break;
                    case 3: // listeditor
                        var listeditor = new FrmListEditor("", "");
                        listeditor.Show();
                        break;
                    case 4: // resourcebuilder
                        var resourcebuilder = new FrmResourceBuilder();
                        resourcebuilder.Show();
                        break;
                    case 5: // charactermap
                        var charactermap = new FrmCharacterMap();
                        charactermap.Show();
                        break;
                    case 6: // unicodeconverter 
                        var unicodeconverter = new FrmUnicodeConvert();
                        unicodeconverter.Show();
                        break;
                    case 7: // speechnone
                        // Every speech mode also clears mute, so picking a mode always turns
                        // speech back on. The mode is stored in the "speech" setting, which
                        // reloadglobals reads.
                        AppCore.speech = 0;
                        AppCore.SetIniVal("speech", "0");
                        AppCore.mute = 0;
                        break;
                    case 8: // speechquiz
                        AppCore.speech = 2;
                        AppCore.SetIniVal("speech", "2");
                        AppCore.mute = 0;
                        break;
                    case 9: // speechall
                        AppCore.speech = 3;
                        AppCore.SetIniVal("speech", "3");
                        AppCore.mute = 0;
                        break;
                    case 10: // mouseflash
                        // A MaxData below zero is taken as an empty word list.
                        if (AppCore.MaxData < 0)
                        {
                            VisualBasicCompat.MsgBox("No Words in wordlist");
                        }
                        else
                        {
                            // The command is a toggle: if the flash window exists it is closed and
                            // the field cleared so the next call opens a fresh one.
                            if (AppCore.flashcardform != null)
                            {
                                AppCore.flashcardform.Close();
                                AppCore.flashcardform = null;
                            }
                            else
                            {
                                AppCore.flashcardform= new MouseFlashClass();
                                AppCore.flashcardform.Show();
                            }
                        }

                        break;
                    case 11: // texttospeech
                        var texttospeech = new FrmSayit();
                        texttospeech.Show();
                        break;
                    case 12: // randsort
                        // Each position i from 0 is swapped with a random position anywhere in the
                        // list. The body runs once before the check, and the loop stops when i
                        // reaches MaxData, so the last index is only moved as a random target.
                        // With MaxData 3, i takes 0, 1 and 2.
                        var i = 0;
                        var done = 0;
                        do
                        {
                            // Rnd() is below 1, so with MaxData 9 the scaled value runs from 0 up
                            // to just under 10 and truncates to 0..9; an empty list gives 0.
                            var w = (int)(VisualBasicCompat.Rnd() * (AppCore.MaxData + 1));
                            var temp = AppCore.WordArray[w];
                            AppCore.WordArray[w] = AppCore.WordArray[i];
                            AppCore.WordArray[i] = temp;
                            i = i + 1;
                            if (i >= AppCore.MaxData)
                            {
                                done = 1;
                            }
                        } while (done != 1);
                        break;
                    case 13: // makewaves
                        // Only goes on if the user's answer contains "yes", in any case.
                        if (VisualBasicCompat.InputBox(AppCore.version, "This will export all the flashcards as wav files", "yes/no").ToLower().Contains("yes"))
                        {
                            int wordnum = 0;
                            // Starting bcount above 1000 makes the first matching word open the
                            // first wav file.
                            int bcount = 1111;
                            int filecount = 0;
                            // passscore walks from -21 to 20, one pass over the whole list per
                            // value, so the words come out grouped by score. The first pass also
                            // takes words scored 999.
                            int passscore = -21;
                            string outlist = "";
                            if (!System.IO.Directory.Exists("wav"))
                            {
                                System.IO.Directory.CreateDirectory("wav");
                            }

                            do
                            {
                                var score = AppCore.GetScore(wordnum);
                                // On pass -21 a word is taken if its score is -21 or 999; on later
                                // passes only an exact score match counts.
                                if (passscore == score || (passscore == -21 && score == 999))
                                {
                                    // Once 1000 words have gone into the current file, its list is
                                    // spoken with "pause" so the wav is written before a new list
                                    // is begun.
                                    if (bcount >= 1000)
                                    {
                                        Application.DoEvents();
                                        if (outlist.Length > 0)
                                        {
                                            sayitmod.sayit(outlist, "pause");
                                        }

                                        Application.DoEvents();
                                        // The "w>" item sends the speech that follows into this
                                        // file. Right("000" + n, 3) pads the counter, so 7 gives
                                        // "0007" and then "007". The score of the word that starts
                                        // the file is added to the name.
                                        outlist = "w>wav\\DorteTec_" + VisualBasicCompat.Right("000" + filecount, 3) + "_" + AppCore.GetScore(wordnum) + ".wav`";
                                        Application.DoEvents();
                                        bcount = 0;
                                        filecount = filecount + 1;
                                    }

                                    // A random quiz layout for the word supplies its
                                    // SpeechSequence. Its variables are filled twice: first with
                                    // an empty value, then with the word itself.
                                    int randompick = AppCore.FindRandomQuizByWord(wordnum, true);
                                    string itemlist = AppCore.DoStringVars(AppCore.GetVar(AppCore.QuizLayout[randompick], "SpeechSequence"), "", "%");
                                    itemlist = AppCore.DoStringVars(itemlist, AppCore.WordArray[wordnum], "%");
                                    string splitter = AppCore.GetSplitter(itemlist);
                                    string speech = "";
                                    // Each item is cut to 100 characters and ended with "`", which
                                    // sayit treats as an item separator.
                                    for (int k = 1; k <= StringSplitter.CountItems(itemlist, splitter); k++)
                                        speech = speech + VisualBasicCompat.Left(StringSplitter.GetItem(itemlist, splitter, k), 100) + "`";
                                    // speedspeek removes brackets, pipes and "(2)" to "(4)", and
                                    // turns dots, commas and slashes into spaces or " slash ", so
                                    // the engine reads the text plainly.
                                    outlist = outlist + sayitmod.speedspeek(speech);
                                    outlist = outlist + "`";
                                    bcount = bcount + 1;
                                }

                                wordnum = wordnum + 1;
                                // Passing the last word wraps back to 0 and moves to the next
                                // score, so the loop covers 42 passes (-21 to 20).
                                if (wordnum > AppCore.MaxData)
                                {
                                    wordnum = 0;
                                    passscore = passscore + 1;
                                }
                            }
                            while (!(wordnum > AppCore.MaxData || passscore > 20));
                            // The last file's list never reaches 1000 words, so it is spoken here
                            // after the loop.
                            sayitmod.sayit(outlist, "pause");
                            VisualBasicCompat.MsgBox(ThemeUtil.GetTrans("MakewavesDone", "Done Files Saved to 'Wav' folder", false));
                        }

                        break;
                    case 14: // mute
                        // On Linux sayit returns at once, so mute is left as it is and only a
                        // notice is shown.
                        if (FilePaths.IsLinux)
                        {
                            VisualBasicCompat.PopFormTime(AppCore.version, ThemeUtil.GetTrans("nospeechonlinux", "Speech is not available on linux", false), 1000);
                        }
                        else
                        {
                            // 1 - mute flips 0 to 1 and 1 to 0, which holds only while mute is
                            // kept at 0 or 1.
                            AppCore.mute = 1 - AppCore.mute;
                            if (AppCore.mute == 0)
                            {
                                VisualBasicCompat.PopFormTime(AppCore.version, ThemeUtil.GetTrans("UnMuted", "Speech is Enabled", false), 1000);
                            }
                            else
                            {
                                VisualBasicCompat.PopFormTime(AppCore.version, ThemeUtil.GetTrans("Muted", "Speech is Muted", false), 1000);
                            }
                        }

                        break;
                    case 15: // dictionary
                        var dictionary = new frmSearch();
                        dictionary.Show();
                        break;
                    case 16: // clock
                        var clock = new FrmClock();
                        clock.Show();
                        break;
                    case 17: // calculator
                        var calculator = new FrmCalc();
                        calculator.Show();
                        break;
                    case 18: // onscreenkeyboard
                        var onscreenkeyboard = new FrmOsk();
                        onscreenkeyboard.Show();
                        break;
                    case 19: // texteditor
                        var texteditor = new frmTextEditor();
                        texteditor.Show();
                        break;
                    case 20: // frmbmpbuilder
                        var bmpbuilder = new FrmBmpBuilder();
                        bmpbuilder.Show();
                        break;
                    case 21: // reloadglobals
                        // ScoreBlankVal is set only when MinZeroWords is negative; otherwise it
                        // keeps its current value.
                        if (VisualBasicCompat.CInt(AppCore.GetIniVal("MinZeroWords", "0")) < 0)
                        {
                            AppCore.ScoreBlankVal = "0";
                        }

                        AppCore.DeveloperMode = VisualBasicCompat.CInt(AppCore.GetIniVal("DeveloperMode", "0"));
                        AppCore.UiTheme = AppCore.GetIniVal("UiTheme", "");
                        AppCore.speech = VisualBasicCompat.CInt(AppCore.GetIniVal("speech", "0"));
                        // The running version and the loaded word list file are written back to
                        // the settings, not read from them.
                        AppCore.SetIniVal("SoftwareVersion", AppCore.version, true);
                        AppCore.SetIniVal("WordListFile", AppCore.WordFile, true);
                        // These three keep their current values when the setting is missing,
                        // because each current value is passed as the default.
                        AppCore.DefaultFont = AppCore.GetIniVal("DefaultFont", AppCore.DefaultFont);
                        AppCore.respath = AppCore.GetIniVal("respath", AppCore.respath);
                        AppCore.datapath = AppCore.GetIniVal("datapath", AppCore.datapath);
                        break;
                    case 22: // quiz
                        if (AppCore.MaxData < 0)
                        {
                            VisualBasicCompat.MsgBox("No Words in wordlist");
                        }
                        else
                        {
                            // The flash window is hidden while the modal quiz runs and shown again
                            // after the dialog closes.
                            if (AppCore.flashcardform != null)
                            {
                                AppCore.flashcardform.Visible = false;
                            }

                            // The length comes from the "quizlength" setting (default "2") and is
                            // passed through rangelimitI with 2 and 1000.
                            var quiz = new FrmQuestion(AppCore.rangelimitI(AppCore.GetIniVal("quizlength", "2"), 2d, 1000d, 2d), -1);
                            quiz.ShowDialog();
                            // A form shown with ShowDialog is not disposed when it closes, so it
                            // is disposed here.
                            quiz.Dispose();
                            if (AppCore.flashcardform != null)
                            {
                                AppCore.flashcardform.Visible = true;
                            }

                            break;
                        }

                        break;
                    case 23: // SaveScores
                        AppCore.savescores(AppCore.WordFile);
                        break;
                    case 24: // applicationexit
                        // Scores are saved before the root form is closed. If sender or its
                        // RootForm is null, the scores are saved and nothing is closed.
                        AppCore.savescores(AppCore.WordFile);
                        if (sender != null)
                        {
                            if (sender.RootForm != null)
                            {
                                sender.RootForm.Close();
                            }
                        }

                        break;
                    case 25: // showscoresform
                        // The report is written to the ScoresReport setting even when the scores
                        // form file is missing and no window opens.
                        AppCore.SetIniVal("ScoresReport", AppCore.showscores(), true);
                        if (FilePaths.exists("res/frm/scores.frm"))
                        {
                            var f = new frmInstantForm("res/frm/scores.frm");
                            f.Show();
                        }
                        break;
                }
            }

            // The caller cannot tell from this value whether a command was found or run.
            return false;
        }
    }
}
