/// <summary>
/// Tells what kind of text a selection or look-up holds.
/// </summary>
public static class TextClassifier
{
    /// <summary>One English word: letters, with hyphens or apostrophes inside.</summary>
    public static bool IsWord(string text)
    {
        return IsEnglish(text, false);
    }

    /// <summary>English text to look up: a word or a phrase of words split by spaces.</summary>
    public static bool IsEnglishWord(string text)
    {
        return IsEnglish(text, true);
    }

    private static bool IsEnglish(string text, bool spaces)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return false;
        }
        foreach (char c in text.Trim())
        {
            bool letter = (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
            if (!letter && c != '-' && c != '\'' && !(spaces && c == ' '))
            {
                return false;
            }
        }
        return true;
    }
}
