/*
 * Holds the program's shared state: word lines, their field templates, quiz and puzzle layouts,
 * settings and a record of the word file's line order. Each line's first character is its field
 * separator; field 1 is the record type, field 2 names a template, and each template lists the
 * field names by position. loadFile feeds every line to ReadWordLine, which fills these tables and
 * notes where each kind of line sat; savescores later writes them back in that order. Quiz picking
 * weights words by per-word score fields: lower scores are picked more often. Entries flagged
 * "Ram" are used in memory but never saved.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using DorteTec;

internal static class AppCore
{
	public static string version = "DorteTec β (gamma) - V1.00";
	public static string WordFile;
	#region "Memory Databases"
	
		/// <summary>
		/// Running order of the loaded file as AddFilePoint records it: section markers ("DEF",
		/// "INI", "WRD") or literal lines. savescores replays it. FileDataLoc is the count of used
		/// slots.
		/// </summary>
		public static string[] FileData = new string[1000];
		public static int FileDataLoc = 0;
		public static string[] QuizLayout = new string[1000];
		/// <summary>
		/// Parallel to QuizLayout; true means the layout came from a memory-only load and
		/// savescores skips it.
		/// </summary>
		public static bool[] QuizLayoutRam = new bool[1000];
		/// <summary>
		/// Semicolon-wrapped list of registered score field names, such as ";score;scorekanji;".
		/// Lookups search for ";name;", so one name cannot match inside another.
		/// </summary>
		public static string ValidScoreVars = ";";
		public static string[] PuzzleLayout = new string[1000];
		public static bool[] PuzzleLayoutRam = new bool[1000];

		public static string respath = "res"; //Location of the resource dir
		public static string datapath = ""; //location of the other files if the location is not the same of the executable
		public static string UiTheme = "";
		public static int UiSequence = 1;
		public static int DeveloperMode = 1;
		/// <summary>
		/// Score assumed for a word whose score field is empty. The value 999 marks a word as
		/// pending, not yet learned; AwakenWord does nothing unless this is 999.
		/// </summary>
		public static string ScoreBlankVal = "999";
		public static string DefaultFont = "";

		/// <summary>
		/// Word lines by index from 0 to MaxData. Each is a whole separator-delimited line whose
		/// field positions follow its template.
		/// </summary>
		public static string[] WordArray = new string[32768];
		
		public static string[] ArrayTemplate = new string[1000];
		public static string[] ArrayTemplateName = new string[1000];
		public static bool[] ArrayTemplateRam = new bool[1000];
		/// <summary>
		/// Statistics refreshed by each weightedrandom pass. cached_totalweight is the sum of all
		/// weights from the previous pass; it is -1 until the first pass completes.
		/// </summary>
		public static int cached_Zeros = 0;
		public static int cached_ValidWords = 0;
		/// <summary>
		/// Starts nonzero so AwakenWord is allowed to run before weightedrandom has counted the
		/// pending words.
		/// </summary>
		public static int cached_Pending = 999;
		public static float cached_Avg = 0f;
		public static long cached_totalweight = -1;

		public static double WinVer = 0;
		
		/// <summary>
		/// Parallel setting tables: name, value and memory-only flag. The first null name ends the
		/// list.
		/// </summary>
		public static string[] iniVar = new string[1000];
		public static string[] iniVal = new string[1000];
		public static bool[] iniRam = new bool[1000];
	#endregion

	#region "Defaults"
		public static int speech = 3;
		public static int mute = 1;
		public static int qformx = -1;
		public static int qformy = -1;
		
		/// <summary>
		/// Index of the last loaded word; -1 means no words. loadFile raises it for each stored
		/// word line.
		/// </summary>
		public static int MaxData = -1;
		/// <summary>
		/// When 1, allowedword excludes words whose category contains "adult".
		/// </summary>
		public static int safety = 0;

	  
	#endregion

	#region "Templating"

	/// <summary>
	/// Looks up a template line by name, ignoring case, and returns "" for an empty or unknown
	/// name. A name starting with "&gt;&gt;&gt;" is returned as it stands, so such a line can serve
	/// as its own template.
	/// </summary>
	public static string GetTemplate(string lin)
	{
		if (lin.Length == 0) {
			return "";
		} else if (VisualBasicCompat.Left(lin, 3) == ">>>") {
			return lin;
		} else {
			for (int i = 0; ArrayTemplateName[i] != null; i++) {
				if (ArrayTemplateName[i].ToLower() == lin.ToLower()) {
					return ArrayTemplate[i];
				}
			}
			return "";
		}
	}
	
	/// <summary>
	/// Replaces a template of the same name, ignoring case, or else stores it in the first free
	/// slot.
	/// </summary>
	public static void settemplate(string tmp, string lin, bool ramonly)
	{
		int i = 0;
		
		for (i = 0; ArrayTemplateName[i] != null; i++) {
			if (ArrayTemplateName[i].ToLower() == tmp.ToLower()) {
				ArrayTemplate[i] = lin;
				// A template the word file defined stays one that is saved back.
				ArrayTemplateRam[i] = ArrayTemplateRam[i] && ramonly;
				return;
			}
		}
		
		ArrayTemplateName[i] = tmp;
		ArrayTemplate[i] = lin;
		ArrayTemplateRam[i] = ramonly;

	}
	
	/// <summary>
	/// Registers the layout's ScoreVar, or "score" when it has none, in ValidScoreVars before
	/// storing the layout. A duplicate layout is not stored twice; a later saved copy clears the
	/// memory-only flag, but a memory-only copy never sets it.
	/// </summary>
	public static void addQuizLayout(string lin, bool ramonly)
	{
		string mVar = GetVar(lin, "ScoreVar").ToLower();
		if (mVar == "") {
			mVar = "score";
		}
		if (!ValidScoreVars.Contains(";" + mVar + ";")) {
			ValidScoreVars = ValidScoreVars + mVar + ";";
		}
	
		int i = 0;
		for (i = 0; QuizLayout[i] != null; i++) {
			if (QuizLayout[i].ToLower() == lin.ToLower()) {
				if (!ramonly) { //otherwise it is set after the ini
					QuizLayoutRam[i] = ramonly;
				}
				return;
			}
		}
		
		QuizLayout[i] = lin;
		QuizLayoutRam[i] = ramonly;
	}
	
	public static void addPuzzleLayout(string lin, bool ramonly)
	{
	
		int i = 0;
		for (i = 0; PuzzleLayout[i] != null; i++) {
			if (PuzzleLayout[i].ToLower() == lin.ToLower()) {
				if (!ramonly) { //otherwise it is set after the ini
					PuzzleLayoutRam[i] = ramonly;
				}
				return;
			}
		}
		
		PuzzleLayout[i] = lin;
		PuzzleLayoutRam[i] = ramonly;
	}
	#endregion
	
	#region "Text Commands"
	
	public static MouseFlashClass flashcardform = null;

	#endregion

	#region "Words"
	
	
	
	
	/// <summary>
	/// Collects up to 50 QuizLayout entries that can quiz word answernum on MyScoreVar, then
	/// returns one at random, or "" when none fits. A layout is rejected if its score field
	/// differs, if any Sequence item from position 1 on is empty for this word, or if every item's
	/// value is the same. For items not named in the NativeLanugage setting, a value starting with
	/// "|" also rejects the layout; otherwise only the text before "|" is compared. Example:
	/// sequence items english and jpn_h with values "cat" and "ねこ" give one difference, so the
	/// layout qualifies.
	/// </summary>
	public static string GetTemplateByWordAndScoreVar(int answernum, string MyScoreVar)
	{ //Finds a valid template completes with all data from answernum and a scorevar defined.
		
		string[] returnlayout = new string[50];
		int ct = 0;
		bool again = true;

		string myNativeLang = GetIniVal("NativeLanugage", "").ToLower();
		int i = 0;
		
		do { 
			again = true;
			string sequence = DoStringVars(GetVar(QuizLayout[i], "Sequence"), "", "%");
			string mscorevar = GetVar(QuizLayout[i], "ScoreVar");
			if (mscorevar == "") {
				mscorevar = "score";
			}
			string mSplitter = GetSplitter(sequence);
			again = true;
			string first = "";
			int differences = 0;
			
				for (int x = 1; x <= StringSplitter.CountItems(sequence, mSplitter); x++) {
					string item = StringSplitter.GetItem(sequence, mSplitter, x).ToLower();
					string thevar = GetWordVar(answernum, item);
					if (!myNativeLang.Contains(item)) {
						if (VisualBasicCompat.Left(thevar.Trim(), 1) == "|") {
							again = false;
						} else {
							thevar = StringSplitter.GetItem(thevar.Trim(), "|", 0);
						}
					}
					if (String.IsNullOrEmpty(thevar)) {
						again = false;
					}
					if (first == "") {
						first = thevar.ToLower();
					}
					if (first != thevar.ToLower()) {
						differences++;
					}
					if (mscorevar.ToLower() != MyScoreVar.ToLower()) {	//they have to have a matching scorevar. If not skip them!
						again = false;
					}
				}
			
				if (differences == 0) {
					again = false;
				}
			
			if (again) {
				returnlayout[ct] = QuizLayout[i];
				ct++;
			}
			i++;
		} while (QuizLayout[i] != null);
		
		if (ct == 0) {
			return "";
		}
		// Rnd is below 1, so rn runs from 0 to ct-1.
		int rn = (int)(VisualBasicCompat.Rnd() * ct);
		return returnlayout[rn];
	}
	
	public static string engtrim(string lin)
	{
		return VisualBasicCompat.Trim(StringSplitter.GetItem(lin, "|", 0));
	}
	
	/// <summary>
	/// Replaces markers such as %INI_name% with setting values, matching names without regard to
	/// case. When Wordsource is a word line, each %field% is also replaced by that line's value at
	/// the field's position in its template. Example: with marker "%" and setting lang = "en", "Say
	/// %INI_lang%" becomes "Say en". An empty marker or input, or input without the marker, comes
	/// back unchanged.
	/// </summary>
	public static string DoStringVars(string lin, string Wordsource, string marker)
	{
		if (marker.Length == 0 || lin.Length == 0) {
			return lin;
		}

		if (!lin.Contains(marker)) {
			return lin;
		}

		if (lin.Contains("INI_")) {
			for (int i = 0; iniVar[i] != null; i++) {
				lin = VisualBasicCompat.NoCaseReplace(lin, marker + "INI_" + iniVar[i] + marker, iniVal[i]);
			}
		}
		
		if (Wordsource.Length > 0) {
			string splitter = GetSplitter(Wordsource);
			string temp = GetTemplate(StringSplitter.GetItem(Wordsource, splitter, 2));
			string splitter2 = GetSplitter(temp);
			for (int i = 0; i <= StringSplitter.CountItems(temp, splitter2); i++) {
				lin = lin.Replace(marker + StringSplitter.GetItem(temp, splitter2, i) + marker, StringSplitter.GetItem(Wordsource, splitter, i));
			}
		}

		return lin;

	}
	
	/// <summary>
	/// Reads a named field from a data line. Each field's position in the line's template gives the
	/// field's position in the line. Example: with template "\DEF-V1\ini\IniVar\IniVal", the line
	/// "\INI-V1\ini\foo\bar" gives "foo" for "inivar". The template is lowercased, so names match
	/// without regard to case. A missing template or field gives "".
	/// </summary>
	public static string GetVar(string datalin, string varname)
	{
		string splitter = GetSplitter(datalin);
		string template = GetTemplate(StringSplitter.GetItem(datalin, splitter, 2)).ToLower();
		if (template.Length == 0) {
			return "";
		}
		// Quick substring test that skips the split when the name cannot be present.
		if (template.Contains(varname.ToLower()) == false) {
			return "";
		}
		string splittertemp = GetSplitter(template);
		for (int items = StringSplitter.CountItems(template, splittertemp), i = 0; i <= items; i++) {
			if (StringSplitter.GetItem(template, splittertemp, i) == varname.ToLower()) {
				return StringSplitter.GetItem(datalin, splitter, i);
			}
		}
		return "";
	}
	
	/// <summary>
	/// Rebuilds the line field by field over the template's positions and puts val where the name
	/// matches. Separator characters are removed from val first, so the new value cannot shift
	/// later fields. If the template lacks the field, the name is added to the template and the
	/// template is saved as a non-memory entry; the value is appended at the new last position.
	/// </summary>
	public static string SetVar(string datalin, string varname, string val)
	{
		string ret = "";
		
		string splitter = GetSplitter(datalin);
		
		string key = StringSplitter.GetItem(datalin, splitter, 2);
		string template = GetTemplate(key);
		string splittertemp = GetSplitter(template);
		int items = StringSplitter.CountItems(template, splittertemp);
		if (splitter == null) {
			splitter = "\\";
		}
		val = val.Replace(splitter, ""); //remove any splitter in the val exists
		bool matchfound = false;
		for (int i = 0; i <= items; i++) {
			if (StringSplitter.GetItem(template, splittertemp, i).ToLower() == varname.ToLower()) {
				ret += val + splitter;
				matchfound = true;
			} else {
				ret += StringSplitter.GetItem(datalin, splitter, i) + splitter;
			}
		}
		if (matchfound == false) {
			template += splittertemp + varname;
			ret += val + splitter;
			settemplate(key, template, false);
		}
		return ret;
	}

	/// <summary>
	/// Lists the line's template fields whose names start with "score" and are registered in
	/// ValidScoreVars, joined with the template's separator. Returns "score" when the line is empty
	/// or no field qualifies, so callers always get at least one name.
	/// </summary>
	public static string GetScoreVars(string datalin)
	{

		if (datalin.Length == 0) {
			return "score";
		}
		string scorevarnames = "";
		string splitter = GetSplitter(datalin);
		string key = StringSplitter.GetItem(datalin, splitter, 2);
		string template = GetTemplate(key);
		string splittertemp = GetSplitter(template);
		int items = StringSplitter.CountItems(template, splittertemp);
		for (int j = 0; j <= items; j++) {
			string wd = StringSplitter.GetItem(template, splittertemp, j);
			if (wd.ToLower().Length >= 5) {
				if (VisualBasicCompat.SafeSub(wd.ToLower(), 0, 5) == "score" && ValidScoreVars.Contains(";" + wd.ToLower() + ";")) {
					if (scorevarnames.Length > 0) {
						scorevarnames += splittertemp;
					}
					scorevarnames += wd.ToLower();
				}
			}
		}
		if (scorevarnames == "") {
			return "score";
		}
		return scorevarnames;
	}

	
	
	public static string GetWordVar(int wordnum, string varname)
	{
		return GetVar(WordArray[wordnum], varname);
	}
	
	public static void SetWordVar(int wordnum, string varname, string val)
	{
		WordArray[wordnum] = SetVar(WordArray[wordnum], varname, val);
	}

	public static void SetWordVarI(int wordnum, string varname, int val)
	{
		SetWordVar(wordnum, varname, Convert.ToString(val));
	}
	
	public static int GetWordVarI(int wordnum, string varname)
	{
		return VisualBasicCompat.CInt(GetWordVar(wordnum, varname));
	}
	
	/// <summary>
	/// Returns the lowest score across the word's score fields, with empty fields counted as
	/// ScoreBlankVal, so the weakest field decides. Excluded words give 0.
	/// </summary>
	public static int GetScore(int wordnum)
	{
		int rt = 999;
		
		if (allowedword(wordnum) == false) {
			return 0;
		}
	
		string scores = GetScoreVars(WordArray[wordnum]);
		string splitter = GetSplitter(WordArray[wordnum]);
		for (int i = 0; i <= StringSplitter.CountItems(scores, splitter); i++) {
			string scorevar = StringSplitter.GetItem(scores, splitter, i);
			string myscore = GetWordVar(wordnum, scorevar);
			int cScore = VisualBasicCompat.CInt(ScoreBlankVal);
			if (myscore != "") {
				cScore = VisualBasicCompat.CInt(myscore);
			}
			
			if (cScore < rt) {
				rt = cScore;
			}
		}
		return rt;
	}
	#endregion

	#region "INI"
	/// <summary>
	/// A line's separator is its first character; "/" stands in for null or empty lines.
	/// </summary>
	public static string GetSplitter(string lin)
	{
		if (lin == null) {
			return "/";
		}
		if (lin.Length == 0) {
			return "/";
		}
		return VisualBasicCompat.Left(lin, 1);
	}
	
	public static void SetIniVal(string var, string val)
	{
		SetIniVal(var, val, false);
	}

	/// <summary>
	/// Deletion stores the "*DELETE*" marker. GetIniVal then reads the entry as "", and savescores
	/// leaves it out of the file.
	/// </summary>
	public static void DelIniVal(string var)
	{
		SetIniVal(var, "*DELETE*", false);
	}
	
	/// <summary>
	/// Updates the value when the name exists, ignoring case, or appends a new entry. A memory-only
	/// update never makes a saved entry memory-only; a saved update clears the memory-only flag.
	/// </summary>
	public static void SetIniVal(string var, string val, bool ramonly)
	{
		int i = 0;
		for (i = 0; iniVar[i] != null; i++) {
			if (iniVar[i].ToLower() == var.ToLower()) {
				if (ramonly == false) { //otherwise it is set after the ini
					iniRam[i] = ramonly;
				}
				iniVal[i] = val;
				return;
			}
		}
		iniRam[i] = ramonly;
		iniVar[i] = var;
		iniVal[i] = val;
	}
	
	/// <summary>
	/// Turns a code point into a one-character string. NUL, tab and lone UTF-16 surrogate values
	/// from 55296 to 57343 all become a space.
	/// </summary>
	public static string ChrSafe(int i)
	{
		if (i == 0) {
			return " ";
		} else if (i == 9) {
			return " ";
		} else if (i >= 55296 && i <= 57343) {
			return " "; //unicode high surogates fail, because parts of it dont exist
		} else {
			return VisualBasicCompat.ChrW(i);
		}
	}
	
	/// <summary>
	/// Sets every entry whose name begins with var, ignoring case, and also sets each one's
	/// memory-only flag.
	/// </summary>
	public static void SetAllIniVal(string var, string val, bool ramonly)
	{
		for (int i = 0; iniVar[i] != null; i++) {
			if (VisualBasicCompat.Left(iniVar[i].ToLower(), var.Length) == var.ToLower()) {
				iniVal[i] = val;
				iniRam[i] = ramonly;
			}
		}
	}
	
	public static string GetIniVal(string var, string def)
	{
		for (int i = 0; iniVar[i] != null; i++) {
			if (iniVar[i].ToLower() == var.ToLower()) {
				if (iniVal[i] == "*DELETE*") {
					return "";
				}
				return iniVal[i];
			}
		}
		return def;
	}
	#endregion

	#region "GetWords/Randans"
	
	public static bool allowedword(int i)
	{
		if (safety != 1) 
			return true;
		
		if (GetWordVar(i, "category").ToLower().Contains ("adult") && safety == 1) 
			return false;

		return true;
		
	}	

	/// <summary>
	/// A word is quizzable when it is allowed and at least one score field is 20 or below. Blank
	/// fields count as ScoreBlankVal, so with the default 999 an untouched word is never quizzable.
	/// </summary>
	public static bool validword(int i)
	{
		if (allowedword(i) == false) {
			return false;
		}
		string scores = GetScoreVars(WordArray[i]);
		string splitter = GetSplitter(WordArray[i]);
		for (int j = 0; j <= StringSplitter.CountItems(scores, splitter); j++) {
			string scorevar = StringSplitter.GetItem(scores, splitter, j);
			string myscore = GetWordVar(i, scorevar);
			int cScore = VisualBasicCompat.CInt(ScoreBlankVal);
			if (myscore != "") {
				cScore = VisualBasicCompat.CInt(myscore);
			}
			
			if (cScore <= 20) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Draws random indices from 0 to MaxData until one is allowed. Gives up with -1 after 10000
	/// tries.
	/// </summary>
	public static int randansAll()
	{
		//Completely random answer, used for multiple choice when the question is selected
		int ans = 0;
		
		// This local counter hides the static safety field inside this method, but allowedword
		// still reads the static field.
		int safety = 0;
		do {
			ans = (int)(VisualBasicCompat.Rnd() * (MaxData + 1));
			safety++;
			if (safety >= 10000) {
				if (DeveloperMode != 0) {
					VisualBasicCompat.MsgBox("randansall could not find a word");
				}
				return -1;
			}
		} while (!((allowedword(ans)) && safety < 10000));
		return ans;
		
	}
	
	
	/// <summary>
	/// With quizcount, candidates must pass validword; otherwise allowedword alone is enough.
	/// Returns -1 after 10000 failed draws.
	/// </summary>
	public static int randans(bool quizcount)
	{
		//Randomly generate an answer number
		//Returns -1 for failure because you can select what criteria you 
		//want them to pass and it might not find any!!!!
		bool ok = true;
		int ans = 0;
		
		int safety = 0;
		
		do {
			ok = true;
			ans = (int)(VisualBasicCompat.Rnd() * (MaxData + 1));
			safety++;
			
			if (quizcount) {
				if (validword(ans) == false) {
					ok = false;
				}
			} else {
				if (allowedword(ans) == false) {
					ok = false;
				}
			}
		} while (ok == false && safety < 10000);
		if (ok == false) {
			if (DeveloperMode != 0) {
				VisualBasicCompat.MsgBox("Randans could not find a word");
			}
			return -1;
		}
		return ans;
	}
	#endregion
	
	#region "Readwordline"
	
	/// <summary>
	/// Introduces up to ct pending words, meaning score 999 or blank, within 100 random draws. For
	/// each one it shows up to five of a matching layout's Sequence items and sets that score field
	/// to 0, which makes the word quizzable. Returns false when at least one word was introduced
	/// and true when nothing changed, so callers treat true as failure. It returns true at once
	/// when blanks are not 999 or nothing is pending.
	/// </summary>
	public static bool AwakenWord(int ct)
	{
		if (VisualBasicCompat.CInt(ScoreBlankVal) != 999) {
			return true;
		}
		if (cached_Pending == 0) {
			return true;
		}
		int safety = 0;
		bool ret = true;
		while (ct > 0 && safety < 100) {
			int ansrn = (int)(VisualBasicCompat.Rnd() * (MaxData + 1));
			safety++;
			if (allowedword(ansrn) == false) {
				continue;
			}
			
			string scorevars = GetScoreVars(WordArray[ansrn]);
			string splitter = GetSplitter(WordArray[ansrn]);
			for (int i = 0; i <= StringSplitter.CountItems(scorevars, splitter); i++) {
				string scorevar = StringSplitter.GetItem(scorevars, splitter, i);
				string myscore = GetWordVar(ansrn, scorevar);
				int cScore = 999;
				if (myscore != "") {
					cScore = VisualBasicCompat.CInt(myscore);
				}
				if (cScore == 999) {
					//We are looking for a template
					string layoutnum = GetTemplateByWordAndScoreVar(ansrn, scorevar);
					if (layoutnum != "") {
						string sequence = DoStringVars(GetVar(layoutnum, "Sequence"), "", "%");
						
						string mymsg = "";
						string ssplitter = GetSplitter(sequence);
						for (int j = 0; j < 5; j++) {
							// Sequence items are read from position 1 because position 0 is the
							// empty text before the leading separator.
							string mItem = StringSplitter.GetItem(sequence, ssplitter, j + 1);
							string thevar = GetWordVar(ansrn, mItem);
							if (VisualBasicCompat.Left(thevar.Trim(), 1) == "|") {
								
								thevar = VisualBasicCompat.Right(thevar.Trim(), thevar.Trim().Length - 1); //Get rid of the | because it is the native language
							}
							if (thevar.Length > 0) {
								mymsg += mItem.PadRight(8) + thevar + Environment.NewLine;
							}
						}
						mymsg = DorteTec.ThemeUtil.GetTrans("newword", "Its time to learn a new word:", false) + Environment.NewLine + mymsg;
						VisualBasicCompat.MsgBox(mymsg);
						ret = false;
						SetWordVar(ansrn, scorevar, "0");
						ct--;
					}
				}
			}
			
		}

		if (ret == true) {
			if (DeveloperMode != 0) {
				VisualBasicCompat.PopFormTime(version, "Got to end of awaken loop - no luck", 1000);
			}
		}
		return ret;
	}
	
	
	#endregion
	
	#region "Rading and Writing WordList"

	/// <summary>
	/// Saves by renaming the current file to ".bak", writing a fresh UTF-16 file, and deleting the
	/// ".bak" only after the writer closes. If writing fails partway, the ".bak" survives, and
	/// loadFile prefers it on the next start. Lines are written in the order of FileData. Each
	/// section marker writes its whole table, minus memory-only entries, at the place the marker
	/// first appears; any other entry is copied literally.
	/// </summary>
	public static void savescores(string WordFile)
	{
		
		int i = 0;
		bool header1 = false;
		bool header2 = false;
		bool header3 = false;
		bool header4 = false;
		bool header5 = false;

		if (string.IsNullOrEmpty(WordFile)) {
			return;
		}

		if (File.Exists(WordFile)) {
			if (File.Exists(WordFile + ".bak")) {
				File.Delete(WordFile + ".bak");
			}
			VisualBasicCompat.Rename(WordFile, WordFile + ".bak");
		}

				
		StreamWriter SW = new StreamWriter(WordFile, false, System.Text.Encoding.Unicode);
		for (int u = 0; u < FileDataLoc; u++) {
			switch (FileData[u]) {
				case "DEF":
					if (header1 == false) {
						header1 = true;
						i = 0;
						for (; ArrayTemplate[i] != null; i++) {
							if (ArrayTemplateRam[i] == false) {
								SW.WriteLine(ArrayTemplate[i]);
							}
						}
					}
					break;
				case "QZL":
					if (header2 == false) {
						header2 = true;
						i = 0;
						for (; QuizLayout[i] != null; i++) {
							if (QuizLayoutRam[i] == false) {
								SW.WriteLine(QuizLayout[i]);
							}
						}
					}
					break;
				case "PUZ":
					if (header3 == false) {
						header3 = true;
						i = 0;
						for (; PuzzleLayout[i] != null; i++) {
							if (PuzzleLayoutRam[i] == false) {
								SW.WriteLine(PuzzleLayout[i]);
							}
						}
					}
					break;
				case "INI":
					if (header4 == false) {
						header4 = true;
						// Settings are written under their own template line, so their fields can
						// be read back by name.
						SW.WriteLine("\\DEF-V1\\ini\\IniVar\\IniVal");
						i = 0;
						for (; iniVar[i] != null; i++) {
							if (iniRam[i] == false) {
								if (iniVal[i] != "*DELETE*") {
									SW.WriteLine("\\INI-V1\\ini\\" + iniVar[i] + "\\" + iniVal[i]);
								}
							}
						}
					}
					break;
				case "WRD":
					if (header5 == false) {
						header5 = true;
						for (i = 0; i <= MaxData; i++) {
							SW.WriteLine(WriteWordLine(i));
						}
					}
					break;
				default:
					SW.WriteLine(FileData[u]);
					break;
			}
		}
		SW.Close();

		if (File.Exists(WordFile + ".bak")) {
			File.Delete(WordFile + ".bak");
		}
		return;

	}

	public static string WriteWordLine(int i)
	{
		return WordArray[i];
	}
	
	#endregion

	#region "ReadWordList"

	/// <summary>
	/// Appends to FileData only when the entry differs from the last one. A run of template,
	/// setting or word lines therefore leaves a single marker, and their section is written once,
	/// at that spot.
	/// </summary>
	public static void AddFilePoint(string Lin)
	{
		if (FileDataLoc == 0) {
			FileData[FileDataLoc] = Lin;
			FileDataLoc++;
		} else {
			if (FileData[FileDataLoc - 1] != Lin) {
				FileData[FileDataLoc] = Lin;
				FileDataLoc++;
			}
		}
	}
	
	/// <summary>
	/// The four comparison operators convert both sides with CDbl and compare numerically. "eq"
	/// compares text exactly; "like" and "contains" ignore case and surrounding spaces. An unknown
	/// criterion gives false.
	/// </summary>
	public static bool Eval(string var1, string criteria, string var2)
	{
		switch (criteria) {
			case "!=":
				if (VisualBasicCompat.CDbl(var1) != VisualBasicCompat.CDbl(var2)) {
					return true;
				}
				break;
			case "==":
				if (VisualBasicCompat.CDbl(var1) == VisualBasicCompat.CDbl(var2)) {
					return true;
				}
				break;
			case ">":
				if (VisualBasicCompat.CDbl(var1) > VisualBasicCompat.CDbl(var2)) {
					return true;
				}
				break;
			case "<":
				if (VisualBasicCompat.CDbl(var1) < VisualBasicCompat.CDbl(var2)) {
					return true;
				}
				break;
			case "eq":
				if (var1.Equals(var2)) {
					return true;
				}
				break;
			case "like":
				if (var1.Trim().ToLower().Equals(var2.Trim().ToLower())) {
					return true;
				}
				break;
			case "contains":
				if (var1.Trim().ToLower().Contains(var2.Trim().ToLower())) {
					return true;
				}
				break;
		}
		return false;
	}
	
	/// <summary>
	/// Acts on one file line by its type in field 1 and returns 1 only when the line was stored as
	/// word DestLoc; loadFile uses this to advance MaxData. While ramonly is false, each line is
	/// also recorded through AddFilePoint so savescores can reproduce the file. Conditional blocks
	/// are handled by reading ahead on sr.
	/// </summary>
	public static int ReadWordLine(string Lin, int DestLoc, bool ramonly, ref StreamReader sr)
	{
		string splitter = GetSplitter(Lin);
		string id = StringSplitter.GetItem(Lin, splitter, 1);
		switch (id) {
			case "DEF-V1":
				if (ramonly == false) {
					AddFilePoint("DEF");
				}
				settemplate(StringSplitter.GetItem(Lin, splitter, 2), Lin, ramonly);
				return 0;
			case "QZL-V1":
				if (ramonly == false) {
					AddFilePoint(Lin);
				}
				addQuizLayout(Lin, ramonly);
				return 0;
			// The caller's reader is swapped through the ref parameter, so loadFile goes on
			// reading from the chained file.
			case "CHN-V1": //chain to the filename= definition and discontinue processing this list
				sr.Close();
				sr = new StreamReader(FilePaths.PathFix(FilePaths.PathFix(GetVar(Lin, "filename"))));
				return 0;
			case "IMP-V1":
				if (ramonly == false) {
					AddFilePoint(Lin);
				}
				// Imports load as memory-only, so their content is used but not written back into
				// this file.
				loadFile(FilePaths.PathFix(GetVar(Lin, "filename")), true, true);
				return 0;
			// An ELS line met in normal reading means the true branch has just ended, so lines are
			// skipped until EIF or end of file.
			case "ELS-V1":
				if (ramonly == false) {
					AddFilePoint(Lin);
				}
				while (id != "EIF-V1") {
					if (sr.Peek() < 0) {
						break;
					}
					Lin = sr.ReadLine();
					if (ramonly == false) {
						AddFilePoint(Lin);
					}
					splitter = GetSplitter(Lin);
					id = StringSplitter.GetItem(Lin, splitter, 1);
				}
				return 0;
			case "CMD-V1":
				if (ramonly == false) {
					AddFilePoint(Lin);
				}
				clsTextCommand.DoTextCommand(null, GetVar(Lin, "command"));
				return 0;
			case "IIF-V1":
				if (ramonly == false) {
					AddFilePoint(Lin);
				}
				string criteria = GetVar(Lin, "criteria");
				string var1 = "";
				string var2 = "";
				// "inidefined" tests whether the setting named by var1 is non-empty. It becomes a
				// numeric == test of 1 or 0 against var2, and var2 defaults to 1.
				if (criteria.ToLower() == "inidefined") {
					var2 = DoStringVars(GetVar(Lin, "var2"), "", "%");
					criteria = "==";
					if (var2 == "") {
						var2 = "1";
					}
					if (GetIniVal(GetVar(Lin, "var1"), "") == "") {
						var1 = "0";
					} else {
						var1 = "1";
					}
				} else {
					var1 = DoStringVars(GetVar(Lin, "var1"), "", "%");
					var2 = DoStringVars(GetVar(Lin, "var2"), "", "%");
				}
				bool isTrue = Eval(var1, criteria, var2);
				if (isTrue == false) {
					// On a false condition, lines are skipped until the next ELS or EIF. They are
					// still recorded so that saving keeps them.
					while (id != "EIF-V1" && id != "ELS-V1") {
						if (sr.Peek() < 0) {
							break;
						}
						Lin = sr.ReadLine();
						if (ramonly == false) {
							AddFilePoint(Lin);
						}
						splitter = GetSplitter(Lin);
						id = StringSplitter.GetItem(Lin, splitter, 1);
					}
				}
				return 0;
			case "MSG-V1":
				if (ramonly == false) {
					AddFilePoint(Lin);
				}
				VisualBasicCompat.MsgBox(DoStringVars(GetVar(Lin, "message"), "", "%"));
				return 0;
			case "MSG-V2":
				if (ramonly == false) {
					AddFilePoint(Lin);
				}
				string msg = GetVar(Lin, "message");
				string varname = GetVar(Lin, "var");
				string val = DoStringVars(GetVar(Lin, "val"), "", "%");
				val = VisualBasicCompat.InputBox(version, msg, val);
				// The answer is kept only in memory, so it is asked again on each load.
				SetIniVal(varname, val, true);
				return 0;
			case "PUZ-V1":
				if (ramonly == false) {
					AddFilePoint(Lin);
				}
				addPuzzleLayout(Lin, ramonly);
				return 0;
			case "INI-V1":
				if (ramonly == false) {
					AddFilePoint("INI");
				}
				// A "permanent" field forces the setting to be saved even during a memory-only
				// load.
				if (GetVar(Lin, "permanent") != "") {
					SetIniVal(GetVar(Lin, "inivar"), GetVar(Lin, "inival"), false);
				} else {
					SetIniVal(GetVar(Lin, "inivar"), GetVar(Lin, "inival"), ramonly);
				}
				return 0;
			case "WRD-V1":
			case "WL-V1":
				// Word lines from a memory-only load, or with a negative DestLoc, are not stored.
				if (ramonly == false && DestLoc >= 0) {
					AddFilePoint("WRD");
					WordArray[DestLoc] = Lin;
					return 1;
				} else {
					return 0;
				}
			default:
				if (ramonly == false) {
					AddFilePoint(Lin);
				}
				return 0;
		}
	}
	#endregion
	
	#region "Loading and Saving"

	/// <summary>
	/// Copies source to dest line by line, writing UTF-16 text and either appending or overwriting.
	/// </summary>
	public static void AppendFile(string source, string dest, bool append)
	{
		//Copy source to dest
		
		StreamReader SRs = new StreamReader(FilePaths.PathFix(source));
		StreamWriter SWs = new StreamWriter(dest, append, System.Text.Encoding.Unicode);
		while (SRs.Peek() >= 0) {
			SWs.WriteLine(SRs.ReadLine());
		}
		
		SRs.Close();
		SWs.Close();
		
	}

	/// <summary>
	/// Picks a quizzable word at random, ignoring weights. If none exists, it makes up to 10
	/// attempts to introduce a pending word, then accepts any allowed word. As a last resort it
	/// takes any index. Returns ";index;scorevar" with one of the word's score fields chosen at
	/// random.
	/// </summary>
	public static string weightedrandomliketotalrandom()
	{
		//The new totalrand used in weightedrandom
		
		int safety = 0;
		int ans = randans(true);
		for (; ans == -1 && safety < 10; safety++) {
			if (AwakenWord(1)) {
				if (DeveloperMode != 0) {
					VisualBasicCompat.MsgBox("Awaken failed 1");
				}
			} else {
				ans = randans(false);
			}
		}
	
		
		if (ans == -1) {
			if (DeveloperMode != 0) {
				VisualBasicCompat.MsgBox("Weighted random - tried to get a totally random word and couuld not (1)");
			}
			ans = (int)(VisualBasicCompat.Rnd() * (MaxData + 1));
		}
		string scorevars = GetScoreVars(WordArray[ans]);
		string ssplitter = GetSplitter(WordArray[ans]);
		int vn = (int)(VisualBasicCompat.Rnd() * (StringSplitter.CountItems(scorevars, ssplitter) + 1));
		string scorevar = StringSplitter.GetItem(scorevars, ssplitter, vn);
		return ";" + ans + ";" + scorevar;
	}
	
	/// <summary>
	/// Weighted pick over every allowed word and score field. A score s of 20 or less weighs ((21 -
	/// s) / 2)^6 with integer division, and at least 1; higher scores weigh 0. Example: s = 0 gives
	/// 10^6 = 1,000,000, s = 15 gives 3^6 = 729, and s = 20 gives 0, raised to 1. The draw uses the
	/// previous pass's total, so the very first pass only measures and the loop runs again. Each
	/// pass also refreshes the cached statistics.
	/// </summary>
	public static string weightedrandom() //Weighted random in any allowed mode
	{
		//Weighted random
		int ans1 = -1;
		int c = 0;
		string thevar = "";
		do {
			// A small random share of calls skips the weighting and takes the unweighted path.
			if (VisualBasicCompat.CInt(VisualBasicCompat.Rnd() * 20) == 1) {
				return weightedrandomliketotalrandom();
			}
			int cc = 0;
			long TotWeight = 0;
			cached_ValidWords = 0;
			cached_Zeros = 0;
			cached_Avg = 0;
			cached_Pending = 0;
			
			long CacheTotWeight = 0;
			if (cached_totalweight > 0) {
				TotWeight = (long)(VisualBasicCompat.Rnd() * cached_totalweight);
			}
			
			for (int j = 0; j <= MaxData; j++) {
				if (allowedword(j)) {
					string scorevars = GetScoreVars(WordArray[j]);
					string splitter = GetSplitter(WordArray[j]);
					
					for (int u = 0; u < StringSplitter.CountItems(scorevars, splitter) + 1; u++) {
						string scorevar = StringSplitter.GetItem(scorevars, splitter, u);
						string myscore = GetWordVar(j, scorevar);
						
						//Calculate the weight of this word
						long totalweight = 0;
						int cScore = VisualBasicCompat.CInt(ScoreBlankVal);
						if (myscore != "") {
							cScore = VisualBasicCompat.CInt(myscore);
						}
						if (cScore == 999) {
							cached_Pending++;
						}
						if (cScore > 20) {
							totalweight = 0;
						} else {
							cached_ValidWords++;
							totalweight = 21 - cScore;
							totalweight /= 2;
							totalweight = (long)(Math.Pow(totalweight, 6));
							if (totalweight < 1) {
								totalweight = 1;
							}
							cached_Avg += cScore;
							cc++;
							
						}
						CacheTotWeight += totalweight;
						if (cScore <= 0) {
							cached_Zeros++;
						}

						// The random target is reduced by each weight; the word that brings it to
						// zero or below is chosen. If the last word is reached while target
						// remains, because weights fell since the total was cached, the unweighted
						// path is used instead.
						if (cached_totalweight > 0 && ans1 == -1) { //Random Word selector
							TotWeight = TotWeight - totalweight;
							if (TotWeight <= 0 || j == MaxData) {
								
								
								if (TotWeight > 0) {
									return weightedrandomliketotalrandom();
								} else {
									ans1 = j;
									thevar = scorevar;
								}
							}
						}
					}
				}
			}

			// No quizzable word was seen. If one word is introduced, the next pass can use it;
			// otherwise the method gives up with word 0.
			if (cc == 0) {
				cached_Avg = 0;
				if (AwakenWord(1)) {
					if (DeveloperMode != 0) {
						VisualBasicCompat.MsgBox("Awaken failed 3");
					}
					return ";0;score";
				}
			} else {
				cached_Avg = cached_Avg / cc;
			}

			cached_totalweight = CacheTotWeight;
			if (ans1 > -1) {
				return ";" + ans1 + ";" + thevar;
			}
				
			c++;
		} while (ans1 <= -1 && c < 1000);
		if (DeveloperMode != 0) {
			VisualBasicCompat.MsgBox("Stuck in a loop while getting weighted random (Got to end)");
		}
		return ";0;score"; //Melt down - cant find any valid words
	}
	
	/// <summary>
	/// Returns the index of a random QuizLayout for which every Sequence item from position 1 on
	/// has a value for word ans. For flashcards, layouts whose ValidForFlashcards is "0" or "no"
	/// are skipped. At most 50 candidates are kept. When none qualifies, is2 is 0, so the method
	/// returns 0.
	/// </summary>
	public static int FindRandomQuizByWord(int ans, bool forflashcard)
	{ //Finds a valid template for answer eg. english, jpn_h, jpn_k. Then returns the layoutnum of it
		int i = 0;
		bool valid = true;
		int[] its = new int[50];
		string sequence = "";
		int is2 = 0;
		do {
			sequence = DoStringVars(GetVar(QuizLayout[i], "Sequence"), "", "%");
			string mvalidforflash = GetVar(QuizLayout[i], "ValidForFlashcards").ToLower().Trim();
			string mSplitter = GetSplitter(sequence);
			valid = true;
			if (forflashcard) {
				if (mvalidforflash == "0" || mvalidforflash == "no") {
					valid = false;
				}
			}
			if (valid) {
				for (int j = 1; j <= StringSplitter.CountItems(sequence, mSplitter); j++) {
					string item = StringSplitter.GetItem(sequence, mSplitter, j);
					if (GetWordVar(ans, item).Length == 0) {
						valid = false;
					}
				}
			}
			if (valid) {
				its[is2] = i;
				is2++;
			}
			i++;
		} while (QuizLayout[i] != null);
		int rn = (int)(VisualBasicCompat.Rnd() * is2);
		return its[rn];
	}

	/// <summary>
	/// Reads a file through ReadWordLine, placing each word line at MaxData + 1. The first
	/// non-import, non-memory load records the file as WordFile for saving. A surviving ".bak" from
	/// an interrupted save is read instead of the file.
	/// </summary>
	public static void loadFile(string filen, bool import, bool ramonly)
	{
		
		if (string.IsNullOrEmpty(WordFile) && ramonly == false && import == false) {
			WordFile = filen;
		}

		string chkf = filen;
		if (FilePaths.exists(filen + ".bak")) {
			chkf = filen + ".bak";
			VisualBasicCompat.MsgBox("Recovering Backup Scores");
		}
		
		if (FilePaths.exists(chkf)) {
			StreamReader sr = new StreamReader(FilePaths.PathFix(chkf));
			while (sr.Peek() >= 0) {
				string lin = null;
				
				lin = sr.ReadLine();
				// MaxData is raised before the call, and lowered again when the line was not a
				// stored word, so it always names the last stored word.
				MaxData++;
				if (ReadWordLine(lin, MaxData, ramonly, ref sr) == 0) {
					MaxData--;
				}
			}
			sr.Close();
			
		} else {
			ThemeUtil.ErrNotFound(chkf);
		}
		
	}
	#endregion

	#region "Messedup Commands"

	public static void domessagebox(string lin)
	{
		VisualBasicCompat.MsgBox(lin);
	}
	#endregion

	#region "Character Type and by Filtering"
	
	/// <summary>
	/// Turns katakana into hiragana by lowering each katakana code point by 96, the distance
	/// between the two Unicode blocks. Example: "カ" becomes "か". All other characters are copied
	/// unchanged.
	/// </summary>
	public static string FormatConv(string lin, string from, string to)
	{
		//Japanese specific!
		string returnlin = "";
		for (int i = 0; i < lin.Length; i++) {
			string thechar = VisualBasicCompat.SafeSub(lin, i, 1);
			// The prolonged sound mark and the middle dot have no hiragana; they stay.
			if (CharType(thechar) == "jpn-k" && thechar != "ー" && thechar != "・") {
				returnlin += VisualBasicCompat.ChrW(VisualBasicCompat.AscW(thechar) - 96);
			} else {
				returnlin += thechar;
			}
		}
		return returnlin;
	}
	
	/// <summary>
	/// Classifies a string by its first character's code point: the hiragana range gives "jpn-h",
	/// katakana and the blocks after it up to 12799 give "jpn-k", Hangul syllables give "kor", and
	/// any other character above 255 gives "jpn". Latin-1 characters and empty input give "".
	/// </summary>
	public static string CharType(string Lin)
	{
		if (Lin == null) {
			return "";
		}
		if (Lin.Length == 0) {
			return "";
		}
		string lin1 = VisualBasicCompat.SafeSub(Lin, 0, 1);
		if (VisualBasicCompat.AscW(lin1) >= 12353 && VisualBasicCompat.AscW(lin1) <= 12438) {
			return "jpn-h";
		}
		if (VisualBasicCompat.AscW(lin1) >= 12449 && VisualBasicCompat.AscW(lin1) <= 12799) {
			return "jpn-k";
		}
		if (VisualBasicCompat.AscW(lin1) >= 44032 && VisualBasicCompat.AscW(lin1) <= 55203) {
			return "kor";
		}
		if (VisualBasicCompat.AscW(lin1) > 255) {
			if (VisualBasicCompat.AscW(lin1) < 12353 || VisualBasicCompat.AscW(lin1) > 12799) {
				return "jpn";
			}
		}
		
		return "";
	}
	
	/// <summary>
	/// Keeps the characters whose CharType occurs in Allowed. A type of "" always passes, since any
	/// string contains the empty string.
	/// </summary>
	public static string SymbolFilter(string Lin, string Allowed)
	{
		string returnlin = "";
		for (int i = 0; i < VisualBasicCompat.Len(Lin); i++) {
			if (Allowed.Contains(CharType(VisualBasicCompat.SafeSub(Lin, i, 1)))) {
				returnlin += VisualBasicCompat.SafeSub(Lin, i, 1);
			}
		}
		return returnlin;
	}
	#endregion

	#region "Range Limit"
	
	/// <summary>
	/// Accepts num only when it occurs as a substring of options. Example: "2" passes with options
	/// "1,2,3"; "5" gives deflt.
	/// </summary>
	public static string rangelimit(string num, string options, string deflt)
	{
		if (!options.Contains(num)) {
			return deflt;
		}
		return num;
	}

	
	public static int rangelimitI(string num, double min, double max, double step)
	{
		return VisualBasicCompat.CInt(rangelimit(VisualBasicCompat.CDbl(num), min, max, step));
	}
	
	public static double rangelimitS(string num, double min, double max, double step)
	{
		return rangelimit(VisualBasicCompat.CDbl(num), min, max, step);
	}
	
	/// <summary>
	/// When step is positive, num is first rounded to a multiple of step through CInt, then clamped
	/// to the range min to max. Example: num 7, step 5, range 0 to 10 gives 7 / 5 = 1.4, which
	/// rounds to 1, so the result is 5.
	/// </summary>
	public static double rangelimit(double num, double min, double max, double step) //just limits the value to the range
	{
		double rt = num;
		if (step > 0) {
			double tmp2 = num / step;
			tmp2 = VisualBasicCompat.CInt(tmp2);
			rt = tmp2 * step;
		}
		if (rt < min) {
			rt = min;
		}
		if (rt > max) {
			rt = max;
		}
		return rt;
	}
	#endregion

	#region "Quiz Statistics"
	
	/// <summary>
	/// Builds a text report of registered score fields across allowed words. Each field counts as
	/// pending at 999, learned above 20, or active otherwise. Active scores are histogrammed in
	/// slots offset by 20, so score -3 lands in slot 17 and anything below -20 lands in slot 0.
	/// </summary>
	public static string showscores()
	{
		int NoScoreBut = 0;
		int ct = 0;
		int PendingCt = 0;
		int LearnedCt = 0;
		int ZeroCt = 0;
		int[] counts = new int[41 * 2 + 1];
		float avgscore = 0;

		for (int i = 0; i <= MaxData; i++) {
			if (allowedword(i) == false) {
				NoScoreBut++;
			} else {
				
				
				string splitter = GetSplitter(WordArray[i]);
				
				string key = StringSplitter.GetItem(WordArray[i], splitter, 2);
				string template = GetTemplate(key);
				string splittertemp = GetSplitter(template);
				int items = StringSplitter.CountItems(template, splittertemp);
				for (int j = 0; j <= items; j++) {
					string wd = StringSplitter.GetItem(template, splittertemp, j).ToLower();
					if (wd.ToLower().Length >= 5) {
						if (VisualBasicCompat.SafeSub(wd.ToLower(), 0, 5) == "score" && ValidScoreVars.Contains(";" + wd + ";")) {
							string myscore = GetWordVar(i, wd);
							if (myscore == "") {
								myscore = ScoreBlankVal;
							}
							int x = VisualBasicCompat.CInt(myscore);
							if (x == 999) {
								PendingCt++;
							} else if (x > 20) {
								LearnedCt++;
							} else {
								ct++;
								if (x <= 0) {
									ZeroCt++;
								}
								x += 20;
								if (x < 0) {
									x = 0;
								}
								if (x > 80) {
									x = 40;
								}
								counts[x] = counts[x] + 1;
								avgscore += VisualBasicCompat.CInt(myscore);
							}
						}
					}
				}
			}
		}
		
		string retstr = "";

		retstr = retstr + "     ZeroWords:" + ZeroCt + Environment.NewLine;
		retstr = retstr + " Learned words:" + LearnedCt + Environment.NewLine;
		retstr = retstr + " Pending words:" + PendingCt + Environment.NewLine;
		retstr = retstr + "Excluded words:" + NoScoreBut + Environment.NewLine;
		retstr += Environment.NewLine;
		retstr = retstr + "Wordlist size :" + ct;
		

		int sti = 0;
		int eni = 0;
		
		
		sti = 50;
		eni = 0;
		// Narrows the printed histogram to the lowest and highest slots in use.
		for (int i = 0; i <= 80; i++) {
			if (counts[i] > 0 & i < sti) {
				sti = i;
			}
			if (counts[i] > 0 & i > eni) {
				eni = i;
			}
		}
		
		if (ct > 0) {
			retstr = retstr + "  -  Average Score " + Convert.ToString(avgscore / ct) + Environment.NewLine;
		}
		for (int i = sti; i <= eni; i++) {
			if (i - 20 > -10 & i - 20 < 10) {
				retstr += " ";
			}
			retstr = retstr + VisualBasicCompat.Left(Convert.ToString(i - 20) + "    ", 3) + ":";
			if (counts[i] > 0) {
				retstr += "|";
			}
			// Bar length scales with the share of all words. Example: 10 entries with MaxData 99
			// give 10 * 600 / 100 = 60 bars, plus the one added just above for any non-empty slot.
			for (int s = 1; s <= VisualBasicCompat.CInt(counts[i] * 600 / (MaxData + 1)); s++) {
				retstr += "|";
			}
			if (counts[i] > 0) {
				retstr = retstr + "     " + Convert.ToString(counts[i]) + "";
			}
			retstr += Environment.NewLine;
		}

		return retstr;
	}
	#endregion
}
