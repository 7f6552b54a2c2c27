using System;
using System.Speech.Synthesis;

internal static class sayitmod
{
    public static int Speaking = 0;

    /// <summary>
    /// Says a list split by "`": "r>N" sets the rate, "l>NAME" picks a voice for the language
    /// named, "w>PATH" sends what follows into that wav file, and any other non-empty item is
    /// said. mode is "pause" to wait until all is said, or "nopause" to go on at once.
    /// </summary>
    public static void sayit(string lin, string mode)
    {
        if (DorteTec.FilePaths.IsLinux)
        {
            return;

        }
        SayWithSpeechEngine(lin, mode);
    }

    // The Windows speech engine is called only from here, so Mono, which has no System.Speech,
    // never compiles it.
    private static void SayWithSpeechEngine(string lin, string mode)
    {
        SpeechSynthesizer synth = new SpeechSynthesizer();
        Prompt last = null;
        foreach (string item in lin.Split('`'))
        {
            string value = item.Length > 2 ? item.Substring(2) : "";
            if (item.StartsWith("r>"))
            {
                synth.Rate = VisualBasicCompat.CInt(value);
            }
            else if (item.StartsWith("l>"))
            {
                foreach (InstalledVoice voice in synth.GetInstalledVoices())
                {
                    if (voice.Enabled && voice.VoiceInfo.Culture.EnglishName.ToLower().StartsWith(value.ToLower()))
                    {
                        synth.SelectVoice(voice.VoiceInfo.Name);
                        break;
                    }
                }
            }
            else if (item.StartsWith("w>"))
            {
                synth.SetOutputToWaveFile(value);
            }
            else if (item.Length > 0)
            {
                if (mode == "pause")
                {
                    synth.Speak(item);
                }
                else
                {
                    last = synth.SpeakAsync(item);
                }
            }
        }

        // Disposing closes a wav file; a "nopause" list is let go once its last item is said.
        if (last == null)
        {
            synth.Dispose();
        }
        else
        {
            synth.SpeakCompleted += delegate (object sender, SpeakCompletedEventArgs e)
            {
                if (e.Prompt == last) synth.Dispose();
            };
        }
    }


    public static string speedspeek(string shorttxt)
    {
        if (shorttxt == null)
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
