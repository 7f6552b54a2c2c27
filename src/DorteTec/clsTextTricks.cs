/*
 * Applies text conversions read from a script file, each line of which names its action in a split
 * item. GetNfo gathers the descriptive NFO-V1 text that comes before the first CNV-V1 step.
 * ConvertWithScript walks the whole file and applies every CNV-V1 replacement and CNV-V2 trick in
 * file order, each to the result of the one before. Other lines go to AppCore.ReadWordLine
 * together with the shared reader. The helpers FilterChars, FromHtmlUnicode, ToHtmlUnicode and
 * MakeUninstall carry out individual tricks, and ReadVars pulls their var1 to var3 parameters from
 * the step line.
 */
using System;
using System.Text;



namespace DorteTec
{
    class clsTextTricks
    {
        public clsTextTricks()
        {
        }

        /// <summary>
        /// Collects the text values of the NFO-V1 lines before the first CNV-V1 line, joined by CR
        /// LF. A missing file shows a translated message and returns "". MSG-V1 and MSG-V2 lines
        /// are skipped.
        /// </summary>
        public static string GetNfo(string filen)
        {
            if (!FilePaths.exists(filen))
            {
                VisualBasicCompat.MsgBox(ThemeUtil.GetTrans("FileMissing", "File Missing",false) + ":" + filen);
                return "";
            }
          
            string fnt = "";
            

            System.IO.StreamReader mfil = new System.IO.StreamReader(FilePaths.PathFix(filen));
            while (mfil.Peek()>=0)
            {
                string orgLin = mfil.ReadLine(); 

                // The action is the item at index 1 when the line is split by the separator
                // GetSplitter picks for it.
                string splitter = AppCore.GetSplitter(orgLin);
                string action = StringSplitter.GetItem(orgLin, splitter, 1);
                if (action.Equals("NFO-V1") )
                {
                    string q = AppCore.GetVar(orgLin, "text");

                    if (fnt.Length>0 )
                    {
                        // The separator goes in only between entries, so a single entry carries no
                        // line break.
                        fnt = fnt + "\r\n";
                    }
                    fnt = fnt + q;

                }
                else if (action=="MSG-V1"  || action == "MSG-V2" )
                {
                    continue;
                }
                else if (action.Equals("CNV-V1") )
                {
                   
                    // Reading stops at the first conversion step, so description lines after it
                    // are never collected.
                    mfil.Close();
                    return fnt;
                }
                else
                {
                    // Lines of any other action are handed to ReadWordLine with the reader, which
                    // is passed by reference.
                    AppCore.ReadWordLine(orgLin, -1, true,ref mfil); 
                }
            }

            mfil.Close();

            return fnt;
        }



       public static void TextTricksReset()
        {
            AppCore.SetAllIniVal("TextTricks_", "", true);
        }


        /// <summary>
        /// Runs the script's conversion steps on srclin in file order, each on the result of the
        /// one before, and returns the result. An empty file name returns srclin unchanged; a
        /// missing file shows a message and also returns it unchanged.
        /// </summary>
        public static string ConvertWithScript(string srclin, string filen)
        {
            // ci is used by replaceallcase for a case-insensitive search under the current
            // culture.
            System.Globalization.CultureInfo ci =System.Globalization.CultureInfo.CurrentCulture;
            if (filen=="")
            {
                return srclin;
            }
            if (!FilePaths.exists(filen))
            {
               VisualBasicCompat.MsgBox(ThemeUtil.GetTrans("FileMissing", "File Missing",false) + ":" + filen);
                return srclin;
            }

            
            
            System.IO.StreamReader mfil = new System.IO.StreamReader(FilePaths.PathFix(filen));
            while (mfil.Peek()>=0 )
            {
                string orgLin = mfil.ReadLine();

                string splitter = AppCore.GetSplitter(orgLin);
                string action = StringSplitter.GetItem(orgLin, splitter, 1);
                if (action.Equals("CNV-V1"))
                {
                    string from = AppCore.GetVar(orgLin, "From");
                    string to = AppCore.GetVar(orgLin, "To");
                    // CNV-V1 is a plain, case-sensitive replacement of every From by To; an empty
                    // From changes nothing.
                    if (srclin.Contains(from))
                    {
                        if (from.Length > 0)
                        {
                            srclin = srclin.Replace(from, to);
                        }
                    }
                }
                else if (action.Equals("CNV-V2"))
                {
                    // The three values start empty for each step, and ReadVars fills only as many
                    // as the trick uses.
                    string var1 = "";
                    string var2 = "";
                    string var3 = "";
                    // The trick name is matched without regard to case; an unknown name shows a
                    // message and leaves the text as it is.
                    switch (AppCore.GetVar(orgLin, "trick").ToLower())
                    {
                        case "touppercase":
                            srclin = srclin.ToUpper();
                            break;
                        case "tolowercase":
                            srclin = srclin.ToLower();
                            break;
                        case "topropercase":
                            System.Globalization.TextInfo myTI = System.Globalization.CultureInfo.CurrentCulture.TextInfo;
                            // ToTitleCase capitalises the first letter of each word under the
                            // current culture and lowers the rest, but leaves words written
                            // entirely in capitals as they are.
                            srclin = myTI.ToTitleCase(srclin);
                            break;
                        case "filterinchars":
                            // Keeps the characters listed in var1 and puts var2 in place of every
                            // other character; an empty var1 skips the step.
                            ReadVars(ref  orgLin, ref  var1, ref  var2, ref  var3, 2);
                            if (var1=="")
                            {
                                break;
                            }
                            srclin = FilterChars(srclin, var1, var2, true);
                            break;
                        case "filterinunicoderange":
                            // var1 and var2 are the inclusive bounds of a character-code range and
                            // var3 is the replacement; the step is skipped if either bound is
                            // empty.
                            ReadVars(ref  orgLin, ref  var1, ref  var2, ref  var3,3);
                            if (var1=="" || var2=="" )
                            {
                                break;
                            }
                            srclin = FilterChars(srclin, VisualBasicCompat.CInt(var1), VisualBasicCompat.CInt(var2), var3, true);
                            break;
                        case "filteroutunicoderange":
                            ReadVars(ref  orgLin, ref  var1, ref  var2, ref  var3,3);
                            if (var1=="" || var2=="" )
                            {
                                break;
                            }
                            srclin = FilterChars(srclin, VisualBasicCompat.CInt(var1), VisualBasicCompat.CInt(var2), var3, false);
                            break;
                        case "filteroutchars":
                            ReadVars(ref  orgLin, ref  var1, ref  var2, ref  var3,2);
                            if (var1=="")
                            {
                                break;
                            }
                            srclin = FilterChars(srclin, var1, var2, false);
                            break;
                        // Hex form, so "A" becomes "&#x41;"; the decimal variant below gives
                        // "&#65;". The listing that ToHtmlUnicode returns is not used.
                        case "tohtmlunicode":
                            string old1 = "";
                            string old2 = "";
                            ToHtmlUnicode(srclin, ref old1, ref old2);
                            srclin = old2;
                            break;
                        case "tohtmlunicodedec":
                            string dold1 = "";
                            string dold2 = "";
                            ToHtmlUnicode(srclin, ref dold1, ref dold2);
                            srclin = dold1;
                            break;
                        case "htmlconv":
                            // Escapes one character at a time. Each test compares the whole
                            // element, so a "<" already turned into "&lt;" is not caught again by
                            // the "&" test. Only CR gains a "<br>", while LF passes through. A tab
                            // becomes four non-breaking spaces, and any character above 127
                            // becomes a hex entity, for example "é" becomes "&#xe9;".
                            System.Text.StringBuilder m = new System.Text.StringBuilder();

                            string srclin2 = srclin;
                            for (int i = 0; i < srclin2.Length; i++)
                            {
                                string element = srclin2.Substring(i, 1);
                                if (element == "<")
                                {
                                    element = "&lt;";
                                }

                                if (element == ">")
                                {
                                    element = "&gt;";
                                }
                                if (element == "&")
                                {
                                    element = "&amp;";
                                }
                                if (element == VisualBasicCompat.Chr(13))
                                {
                                    element = "<br>" + VisualBasicCompat.Chr(13);
                                }
                                if (element == VisualBasicCompat.Chr(9))
                                {
                                    element = "&nbsp;&nbsp;&nbsp;&nbsp;";
                                }
                                if (VisualBasicCompat.AscW(element) > 127)
                                {
                                    string old1b = "";
                                    string old2b = "";
                                    ToHtmlUnicode(element, ref old1b, ref old2b);
                                    element = old2b;
                                }
                                m.Append(element);
                            }

                            srclin = m.ToString();
                            // Replace works left to right without overlap: three spaces become
                            // "&nbsp;&nbsp; " and four become four entities.
                            srclin = srclin.Replace("  ", "&nbsp;&nbsp;");
                            break;
                        case "rotatechars":
                            System.Text.StringBuilder m1 = new System.Text.StringBuilder();
                            // Transposes the text: output line n holds character n of each input
                            // line, in line order, and skips lines too short to have one. "ab"
                            // over "c" gives "ac" and "b", each followed by a newline, so the
                            // result always ends with one.
                            string[] llin = FilePaths.FixCR(srclin, 0).Split('\r');
                            int maxlen = 0;
                            for (int i1 = 0; i1 <= llin.GetUpperBound(0); i1++)
                            {
                                if (llin[i1].Length > maxlen)
                                {
                                    maxlen = llin[i1].Length;
                                }
                            }

                            for (int i1 = 0; i1 < maxlen; i1++)
                            {
                                for (int i2 = 0; i2 <= llin.GetUpperBound(0); i2++)
                                {
                                    if (i1 < llin[i2].Length)
                                    {
                                        m1.Append(llin[i2].Substring(i1, 1));
                                    }
                                }

                                m1.Append(System.Environment.NewLine);
                            }

                            srclin = m1.ToString();
                            break;
                        case "reverselines":
                            System.Text.StringBuilder rln = new System.Text.StringBuilder();
                            string tmpx = FilePaths.FixCR(srclin, 0);
                            // The loop treats CountItems as the highest item index. It writes
                            // items from that index down to 0, with a newline before each but the
                            // first one written, so "a", "b", "c" become "c", "b", "a".
                            for (int i3 = StringSplitter.CountItems(tmpx, VisualBasicCompat.Chr(13)); i3 >= 0; i3--)
                            {
                                if (i3 < StringSplitter.CountItems(tmpx, VisualBasicCompat.Chr(13)))
                                {
                                    rln.Append(System.Environment.NewLine);
                                }
                                rln.Append(StringSplitter.GetItem(tmpx,VisualBasicCompat.Chr(13), i3));
                            }

                            srclin = rln.ToString();
                            break;
                        case "reversechars":
                            System.Text.StringBuilder rchs = new System.Text.StringBuilder();
                            string tmpx1 = FilePaths.FixCR(srclin, 0);
                            // Reverses the characters of each line on its own and keeps the line
                            // order: "ab" over "cd" becomes "ba" over "dc".
                            for (int i4 = 0; i4 <= StringSplitter.CountItems(tmpx1, VisualBasicCompat.Chr(13)); i4++)
                            {
                                if (i4 > 0)
                                {
                                    rchs.Append(System.Environment.NewLine);
                                }
                                string tmpy = StringSplitter.GetItem(tmpx1, VisualBasicCompat.Chr(13), i4);
                                for (int i5 = tmpy.Length - 1; i5 >= 0; i5--)
                                {
                                    rchs.Append(tmpy.Substring(i5, 1));
                                }
                            }

                            srclin = rchs.ToString();
                            break;
                        case "kanatohira":
                            srclin = AppCore.FormatConv(srclin, "jpn-k", "jpn-h");
                            break;
                        case "fromhtmlunicode":
                            srclin = FromHtmlUnicode(srclin);
                            break;
                        case "makeuninstall":
                            srclin = MakeUninstall(srclin);
                            break;
                        case "replaceallcase":
                            ReadVars(ref  orgLin, ref  var1, ref  var2, ref  var3,2);
                            if (var1=="")
                            {
                                break;
                            }
                            if (var2 =="")
                            {
                                var2 = "";
                            }
                            // Here var3 is read directly rather than through ReadVars; an "a" in
                            // any case turns each <NL> in the search and replacement texts into a
                            // newline.
                            if (AppCore.DoStringVars(AppCore.GetVar(orgLin, "var3"), "", "%").ToLower()=="a")
                            {
                                var1 = var1.Replace("<NL>", System.Environment.NewLine);
                                var2 = var2.Replace("<NL>", System.Environment.NewLine);
                            }

                            // The search ignores case under the current culture, and NoCaseReplace
                            // does the replacing.
                            if (ci.CompareInfo.IndexOf(srclin, var1, System.Globalization.CompareOptions.IgnoreCase)>=0)
                            {
                                srclin = VisualBasicCompat.NoCaseReplace(srclin, var1, var2);
                            }
                            break;
                        case "replace":
                            ReadVars(ref orgLin,ref var1,ref var2,ref var3,3);
                            if (var1 == "")
                            {
                                break;
                            }
                            if (var2 == "")
                            {
                                var2 = "";
                            }

                            // Same <NL> rule as replaceallcase, but the search and replacement
                            // here are case-sensitive.
                            if (var3.ToLower() == "a")
                            {
                                var1 = var1.Replace("<NL>", System.Environment.NewLine);
                                var2 = var2.Replace("<NL>", System.Environment.NewLine);
                            }

                            if (srclin.Contains(var1))
                            {
                                srclin = srclin.Replace(var1, var2);
                            }
                            break;
                        case "addsoleol":
                            ReadVars(ref  orgLin, ref  var1, ref  var2, ref  var3,2);
                            // The defaults apply only when both markers are empty; if one is
                            // given, the other stays empty. With the defaults, the line "ab"
                            // becomes "<sol>ab<eol>".
                            if (var2 == "" && var1 == "")
                            {
                                var2 = "<eol>";
                                var1 = "<sol>";
                            }
                            System.Text.StringBuilder m2 = new System.Text.StringBuilder();
                            string tmpd = FilePaths.FixCR(srclin, 0);
                            for (int i6 = 0; i6 <= StringSplitter.CountItems(tmpd, VisualBasicCompat.Chr(13)); i6++)
                            {
                                if (i6 > 0)
                                {
                                    m2.Append(System.Environment.NewLine);
                                }
                                m2.Append(var1 + StringSplitter.GetItem(tmpd, VisualBasicCompat.Chr(13), i6) + var2);
                            }

                            srclin = m2.ToString();
                            break;
                        case "addsplitter":
                            // LF becomes CR and each CR pair becomes one CR, so CR LF endings
                            // count as a single break.
                            string tmpe = srclin.Replace(VisualBasicCompat.Chr(10), VisualBasicCompat.Chr(13));
                            tmpe = tmpe.Replace(VisualBasicCompat.Chr(13) + VisualBasicCompat.Chr(13), VisualBasicCompat.Chr(13));
                            System.Text.StringBuilder m3 = new System.Text.StringBuilder();
                            for (int i7 = 0; i7 <= StringSplitter.CountItems(tmpe, VisualBasicCompat.Chr(13)); i7++)
                            {
                              
                                // ReadVars runs again for every line but gives the same values
                                // each time.
                                ReadVars(ref  orgLin, ref  var1, ref  var2, ref  var3,2);
                                if (var1=="")
                                {
                                    var1 = "<splitter>";
                                }
                                // var2 is the chunk length; if it is not above zero, no line is
                                // written and the result is empty. With length 3, "abcdefg"
                                // becomes "abc<splitter>def<splitter>g".
                                if (VisualBasicCompat.CInt(var2) >0 )
                                {
                                    if (i7 > 0)
                                    {
                                        m3.Append(System.Environment.NewLine);
                                    }

                                    string WorkLin = StringSplitter.GetItem(tmpe, VisualBasicCompat.Chr(13), i7);
                                    for (int i8 = 0; i8 < WorkLin.Length; i8 += VisualBasicCompat.CInt(var2))
                                    {
                                        m3.Append(VisualBasicCompat.SafeSub(WorkLin, i8, VisualBasicCompat.CInt(var2)));
                                        // The splitter goes in only while more characters follow:
                                        // for a 6-character line and chunk 3, after "def" at 3 the
                                        // test 3 < 3 fails, so nothing trails.
                                        if (i8 < WorkLin.Length - VisualBasicCompat.CInt(var2))
                                        {
                                            m3.Append(var1);
                                        }
                                    }
                                }
                            }

                            srclin = m3.ToString();
                            break;
                        case "addwrapper":
                            string tmpf = FilePaths.FixCR(srclin, 0);
                            System.Text.StringBuilder m4 = new System.Text.StringBuilder();
                            for (int i9 = 0; i9 <= StringSplitter.CountItems(tmpf, VisualBasicCompat.Chr(13)); i9++)
                            {
                                // var1 and var2 wrap each chunk and default to "<" and ">"; var3
                                // is the chunk length, and a length not above zero writes nothing.
                                // With length 2, "abcde" becomes "<ab><cd><e>".
                                ReadVars(ref orgLin, ref var1, ref var2, ref var3, 3);
                                if (var1 == "")
                                {
                                    var1 = "<";
                                }
                                if (var2 == "")
                                {
                                    var2 = ">";
                                }
                                if (VisualBasicCompat.CInt(var3) > 0)
                                {
                                    if (i9 > 0)
                                    {
                                        m4.Append(System.Environment.NewLine);
                                    }

                                    string WorkLin1 = StringSplitter.GetItem(tmpf, VisualBasicCompat.Chr(13), i9);
                                    for (int i10 = 0; i10 < WorkLin1.Length; i10 += VisualBasicCompat.CInt(var3))
                                    {
                                        m4.Append(var1);
                                        m4.Append(VisualBasicCompat.SafeSub(WorkLin1, i10, VisualBasicCompat.CInt(var3)));
                                        m4.Append(var2);
                                    }
                                }
                            }

                            srclin = m4.ToString();
                            break;
                        default:
                            VisualBasicCompat.MsgBox("Unknown trick:" + AppCore.GetVar(orgLin, "trick"));
                            break;
                    }
                }
                else
                {
                    // Lines other than CNV-V1 and CNV-V2, including NFO and MSG lines, are handed
                    // to ReadWordLine with the reader.
                    AppCore.ReadWordLine(orgLin, -1, true,ref mfil); 
                }
            }

            mfil.Close();
            return srclin;
        }

       
        /// <summary>
        /// Reads var1, var2 and var3 from the line in that order, up to varcount of them, each
        /// expanded by DoStringVars with "%". Values past varcount keep what the caller had.
        /// </summary>
        private static void ReadVars(ref string Lin,ref string var1,ref string var2 ,ref string var3, int varcount)
        {
            if (varcount >= 1)
            {
                var1 = AppCore.DoStringVars(AppCore.GetVar(Lin, "var1"), "", "%");
            }
            if (varcount >= 2)
            {
                var2 = AppCore.DoStringVars(AppCore.GetVar(Lin, "var2"), "", "%");
            }
            if (varcount >= 3)
            {
                var3 = AppCore.DoStringVars(AppCore.GetVar(Lin, "var3"), "", "%");
            }
        }


        /// <summary>
        /// Works line by line, so line breaks are never filtered and come back as
        /// Environment.NewLine. With inclusive, characters found in filter stay and the rest become
        /// replace; without it, the found ones become replace. For filter "ab" and replace "-",
        /// inclusive turns "abc" into "ab-" and exclusive into "--c"; an empty replace deletes
        /// instead.
        /// </summary>
        public static string FilterChars(string source, string filter, string replace, bool inclusive)
        {


            System.Text.StringBuilder m = new System.Text.StringBuilder();
            string srclin = FilePaths.FixCR(source, 0);
            for (int i = 0; i <= StringSplitter.CountItems(srclin, VisualBasicCompat.Chr(13)); i++)
            {

                if (i > 0)
                {
                    m.Append(System.Environment.NewLine);
                }

                string wrklin = StringSplitter.GetItem(srclin, VisualBasicCompat.Chr(13), i);
                for (int i2 = 0; i2 < wrklin.Length; i2++)
                {
                    string element = wrklin.Substring(i2, 1);
                    if (filter.Contains(element))
                    {
                        if (!inclusive)
                        {
                            element = replace;
                        }
                    }
                    else
                    {
                        if (inclusive)
                        {
                            element = replace;
                        }
                    }


                    m.Append(element);
                }
            }


            return m.ToString();

        }
        /// <summary>
        /// Same as the other overload, but a character matches when its code lies between FromU and
        /// ToU, both included. With 48 to 57 and inclusive, "a1" keeps the "1" and replaces the
        /// "a".
        /// </summary>
        public static string FilterChars(string source, int FromU, int ToU, string replace, bool inclusive)
        {

            System.Text.StringBuilder m = new System.Text.StringBuilder();
            string srclin = FilePaths.FixCR(source, 0);

            for (int i = 0; i <= StringSplitter.CountItems(srclin, VisualBasicCompat.Chr(13)); i++)
            {

                if (i > 0)
                {
                    m.Append(System.Environment.NewLine);
                }

                string wrklin = StringSplitter.GetItem(srclin, VisualBasicCompat.Chr(13), i);
                for (int i2 = 0; i2 < wrklin.Length; i2++)
                {
                    string element = wrklin.Substring(i2, 1);
                    if (VisualBasicCompat.AscW(element) >= FromU && VisualBasicCompat.AscW(element) <= ToU)
                    {
                        if (!inclusive)
                        {
                            element = replace;
                        }
                    }
                    else
                    {
                        if (inclusive)
                        {
                            element = replace;
                        }
                    }

                    m.Append(element);
                }
            }


            return m.ToString();

        }


        /// <summary>
        /// Decodes &amp;nbsp;, &amp;lt; and &amp;gt; in any case first, then numeric entities in
        /// decimal or hex form; &amp;amp; and other named entities are left as they are.
        /// </summary>
        public static string FromHtmlUnicode(string inline)
        {
            System.Text.StringBuilder m = new System.Text.StringBuilder();
            int i;
            int z = 0;
            string zs = "";
            string zx = "";
            bool x = false;
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;

            if (ci.CompareInfo.IndexOf(inline, "&nbsp;", System.Globalization.CompareOptions.IgnoreCase)>=0 )
            {
                inline = VisualBasicCompat.NoCaseReplace(inline, "&nbsp;", " ");
            }
            if (ci.CompareInfo.IndexOf(inline, "&lt;", System.Globalization.CompareOptions.IgnoreCase)>=0)
            {
                inline = VisualBasicCompat.NoCaseReplace(inline, "&lt;", "<");
            }
            if (ci.CompareInfo.IndexOf(inline, "&gt;", System.Globalization.CompareOptions.IgnoreCase)>=0)
            {
                inline = VisualBasicCompat.NoCaseReplace(inline, "&gt;", ">");
            }

            // z is the parse state: 0 is plain text, 1 follows "&" and 2 follows "&#". zx holds
            // the entity text read so far and zs the digits. For "a&#66;", "a" is written, "&" and
            // "#" move z to 2, both "6"s go into zs, and ";" writes "B".
            for(i=0;i<inline.Length;i++)
            {
                string element = inline.Substring(i,1);
                if (element == "&")
                {
                    zs = "";
                    z = 1;
                    x = false;
                    zx = zx + element;
                    element = "";
                }
                else if (element == "#")
                {
                    if (z == 1)
                    {
                        z = 2;
                        zx = zx + element;
                        element = "";
                    }
                    else
                    {
                        m.Append(zx);
                        z = 0;
                        zx = "";
                    }
                }
                else if (element.ToLower() == "x")
                {
                    if (z == 2)
                    {
                        x = true;
                        zx = zx + element;
                        element = "";
                    }
                    else
                    {
                        m.Append(zx);
                        z = 0;
                        zx = "";
                    }
                }
                else if (element.ToLower() == ";")
                {
                    if (z == 2)
                    {
                        // A value that cannot be parsed or converted goes to ThemeUtil.ErrCatch,
                        // and the collected entity text is then dropped.
                        try
                        {
                            // An "x" after "&#" selects hex, so "&#x41;" and "&#65;" give the same
                            // character. Codes above the basic plane become a surrogate pair.
                            if (x)
                            {
                                m.Append(char.ConvertFromUtf32(System.Convert.ToInt32(zs, 16)));
                            }
                            else
                            {
                                m.Append(char.ConvertFromUtf32(System.Convert.ToInt32(zs)));
                            }
                        }
                        catch (Exception myErr)
                        {
                            ThemeUtil.ErrCatch( myErr);
                        }

                        zs = "";
                        element = "";
                        zx = "";
                    }
                    z = 0;
                }

                // After "&", anything but "#" ends the attempt and the "&" is written back before
                // the current character, so "&b" stays "&b".
                if (z == 1 && element != "")
                {
                    m.Append(zx);
                    z = 0;
                    zx = "";
                }
                if (z == 0)
                {
                    m.Append(element);
                }
                if (z == 2)
                {
                    zs = zs + element;
                }
                // More than eight collected characters end the attempt, and are written back.
                if (z == 2 && zs.Length > 8)
                {
                    m.Append(zx + zs);
                    z = 0;
                    zx = "";
                }

            }

            // An entity still open at the end of the text is written back as it stood.
            if (z != 0) m.Append(zx + zs);
            return m.ToString();
        }


        /// <summary>
        /// Builds a listing with one line per UTF-16 character: the character, its decimal and
        /// lowercase hex codes each padded or cut to 7 columns, and the note from descr. Entity
        /// forms are appended to ulin1 (decimal) and ulin2 (hex), so callers pass them empty: "é"
        /// adds "&amp;#233;" and "&amp;#xe9;".
        /// </summary>
        public static string ToHtmlUnicode(string inlin, ref string ulin1, ref string ulin2)
        {
            System.Text.StringBuilder m = new System.Text.StringBuilder();




            for (int i = 0; i < inlin.Length; i++)
            {
                string element = inlin.Substring(i, 1);

                int sd = element.ToCharArray()[0];
                string u1 = sd.ToString();
                string u2 = sd.ToString("x");
                m.Append(element + "    " + u1.PadRight(7).Substring(0, 7));
                m.Append("    " + u2.PadRight(7).Substring(0, 7) + descr(element));
                m.Append(System.Environment.NewLine);
                u1 = "&#" + u1 + ";";
                u2 = "&#x" + u2 + ";";
                ulin1 = ulin1 + u1;
                ulin2 = ulin2 + u2;

            }

           

            return m.ToString();

        }


        /// <summary>
        /// Names CR and LF for the listing and returns "" for any other character. Only the first
        /// character counts, and an empty string throws IndexOutOfRangeException.
        /// </summary>
        public static string descr(string lin)
        {

            int sd = lin.ToCharArray()[0];
            switch (sd)
            {
                case 13: return "CR";
                case 10: return "NewLine";
                default: return "";
            }
        }



        /// <summary>
        /// Uses only the first CR item of path as the root. Returns all Delete lines, then all
        /// RMDir lines. files already ends with a newline, so the added one leaves a blank line
        /// between the two sections.
        /// </summary>
        public static string MakeUninstall(string path)
        {//returns answer in CRLF sep list

            string folders = "";
            string files = "";
            MakeUninstallDir(StringSplitter.GetItem(path, VisualBasicCompat.Chr(13), 0), StringSplitter.GetItem(path, VisualBasicCompat.Chr(13), 0), ref folders, ref files);
            return files + System.Environment.NewLine + folders;
        }

        /// <summary>
        /// Walks the tree depth first and adds a folder's RMDir line only after those of its
        /// subfolders, so inner folders come before outer ones and the root comes last. Files in
        /// subfolders are listed before a folder's own files. Each occurrence of rootpath in a path
        /// becomes "$INSTDIR", and every line is indented two spaces.
        /// </summary>
        public static void MakeUninstallDir(string rootpath, string path, ref string folders, ref string files)
        {
            foreach (string dstr in System.IO.Directory.GetDirectories(path))
            {
                // Recurse.
                MakeUninstallDir(rootpath, dstr, ref  folders, ref  files);
            }

            foreach (string element in System.IO.Directory.GetFiles(path))
            {
                files = files + "  Delete \"" + element.Replace(rootpath, "$INSTDIR") + "\"" + System.Environment.NewLine;
            }
            folders = folders + "  RMDir \"" + path.Replace(rootpath, "$INSTDIR") + "\"" + System.Environment.NewLine;


        }


    }
}
