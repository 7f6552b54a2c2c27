/*
 * Splits delimited lines into fields. Overloads without a separator let GetSplitter choose one
 * from the line itself. The plain overload splits on every character of the separator string. The
 * bracket-aware overload walks the line character by character and ignores separators inside the
 * quotes, parentheses or braces named in brackets; with pos -1 it returns the number of separators
 * it found.
 */
using System;

static class StringSplitter
{
	public static string GetItem(string lin, int pos)
	{
		if (lin.Length == 0)
			return "";

		string ch = AppCore.GetSplitter(lin);
		return GetItem(lin, ch, pos);
	}

	public static string GetItem(string lin, string ch, int pos)
	{
		if (lin == null)
			return "";

		if (lin.Length == 0 || ch.Length == 0)
			return "";
		if (lin.Length > 0)
		{
			try
			{
				// A pos past the last field gives "". A negative pos throws inside the try, is
				// logged to the console, and also yields "".
				string[] tmp1 = lin.Split(ch.ToCharArray());
				if (pos > tmp1.GetUpperBound(0))
					return "";
				return tmp1[pos];
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error " + ex.ToString());
			}
		}
		return "";
	}

	public static string GetItem(string lin, string ch, int pos, string brackets)
	{
		if (lin.Length == 0 || ch.Length == 0)
			return "";

		string bracktrack = "";
		string item = "";
		int totalelement = 0;
		string cc;

		// Only a one-character separator can match, since cc is a single character. Example: for
		// a,"b,c",d with "," and brackets containing a quote, the comma inside the quotes is kept,
		// so pos 1 returns "b,c" with its quotes.
		for (int j = 1; j <= lin.Length; j++)
		{
			cc = VisualBasicCompat.Mid(lin, j, 1);
			if (cc == ch && string.IsNullOrEmpty(bracktrack))
			{
				if (totalelement == pos)
					return item;
				item = "";
				totalelement++;
			}
			else
				item += cc;

			if (cc == VisualBasicCompat.Chr(34) && VisualBasicCompat.InStr(brackets, VisualBasicCompat.Chr(34)) > 0)
			{
				if (VisualBasicCompat.Right(bracktrack, 1) == VisualBasicCompat.Chr(34) && !string.IsNullOrEmpty(bracktrack)) // quotes
					bracktrack = VisualBasicCompat.Left(bracktrack, VisualBasicCompat.Len(bracktrack) - 1);
				else
					bracktrack = bracktrack + VisualBasicCompat.Chr(34);
			}
			else if ((cc == "(" || cc == ")") && VisualBasicCompat.InStr(brackets, "(") > 0)
			{
				if (VisualBasicCompat.Right(bracktrack, 1) == "(" && cc == ")" && !string.IsNullOrEmpty(bracktrack))
					bracktrack = VisualBasicCompat.Left(bracktrack, VisualBasicCompat.Len(bracktrack) - 1);
				else
					bracktrack = bracktrack + "(";
			}
			else if ((cc == "{" || cc == "}") && VisualBasicCompat.InStr(brackets, "{") > 0)
			{
				if (VisualBasicCompat.Right(bracktrack, 1) == "{" && cc == "}" && !string.IsNullOrEmpty(bracktrack))
					bracktrack = VisualBasicCompat.Left(bracktrack, VisualBasicCompat.Len(bracktrack) - 1);
				else
					bracktrack = bracktrack + '{';
			}

		}
		// After the loop, item holds the last field. With pos -1 the separator count is returned,
		// and CountItems adds 1 to make it a field count.
		if (totalelement == pos)
			return item;
		if (pos == -1)
			return totalelement.ToString();

		return "";
	}

	public static int CountItems(string lin)
	{
		if (lin.Length == 0)
			return 0;
		string ch = AppCore.GetSplitter(lin);
		return CountItems(lin, ch);

	}

	public static int CountItems(string lin, string ch, string brackets)
	{
		if (lin.Length == 0 || ch.Length == 0)
			return 0;

		return int.Parse(GetItem(lin, ch, -1, brackets)) + 1;
	}

	public static int CountItems(string lin, string ch)
	{
		if (ch == null)
			return 0;
		string[] tmp1 = lin.Split(ch.ToCharArray());
		// Returns the highest index of the split array, so "a,b,c" with "," gives 2.
		return tmp1.GetUpperBound(0);
	}
}
