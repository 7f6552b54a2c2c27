using System;

internal static class sayitmod
{
    public static int Speaking = 0;

    public static void sayit(string lin, string lang)
    {
        if (DorteTec.FilePaths.IsLinux)
        {
            return;

        }
    }


    public static string speedspeek(string shorttxt)
    {
        if ((shorttxt == null))
        {
            return "";
        }
        else
        {
            // The "(2)", "(3)" and "(4)" markers are removed before single parentheses, so no
            // stray digit is left behind.
            shorttxt = shorttxt.Replace("|", "");
            shorttxt = shorttxt.Replace("(2)", "");
            shorttxt = shorttxt.Replace("(3)", "");
            shorttxt = shorttxt.Replace("(4)", "");
            // Dots and commas become spaces so neighbouring words stay apart when spoken.
            shorttxt = shorttxt.Replace(".", " ");
            shorttxt = shorttxt.Replace(",", " ");
            shorttxt = shorttxt.Replace("(", "");
            shorttxt = shorttxt.Replace(")", "");
            shorttxt = shorttxt.Replace("[", "");
            shorttxt = shorttxt.Replace("]", " ");
            shorttxt = shorttxt.Replace("/", " slash ");
            shorttxt = shorttxt.Replace(@"\", " slash ");
            // Only one pass is made, so three spaces in a row still leave two.
            shorttxt = shorttxt.Replace("  ", " ");
            return shorttxt;
        }
    }
}
