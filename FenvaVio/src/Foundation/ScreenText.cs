/*
 * Text from outside the program: the selection translated (through the outside translation service),
 * the words on the screen under the pointer and in a part of the screen (through the screen text
 * recognition), and one word reviewed from the desktop roller.
 */
using System.Collections.Generic;
using System.Linq;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Spirit4;

public static class Translator
{
    /// <summary>text and its translation; null when the service gives none.</summary>
    public static TransResult Translate(string text)
    {
        string target = OnlineServices.Translation.Translate(text);
        return target == null ? null : new TransResult { Source = text, Target = target };
    }
}

public static class ScreenWordReader
{
    /// <summary>The text recognised in the screen area of the given pixels.</summary>
    public static string ReadArea(int left, int top, int width, int height)
    {
        using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(width, height))
        {
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image))
            {
                graphics.CopyFromScreen(left, top, 0, 0, image.Size);
            }
            return TextRecognition.TextReader.Recognize(image);
        }
    }

    /// <summary>The English words recognised in a strip of the screen around the pointer, in order.</summary>
    public static List<string> ReadWordsAtCursor()
    {
        System.Drawing.Point point = default(System.Drawing.Point);
        NativeWindowApi.GetCursorPos(ref point);
        string text = ReadArea(point.X - 150, point.Y - 20, 300, 40);
        return text.Split(new[] { ' ', '\t', '\r', '\n', ',', '.', ';', ':', '!', '?', '"', '(', ')' }, System.StringSplitOptions.RemoveEmptyEntries)
            .Where(TextClassifier.IsWord).Distinct().ToList();
    }
}

public sealed class WordReviewer
{
    private static readonly WordReviewer instance = new WordReviewer();

    public static WordReviewer Instance()
    {
        return instance;
    }

    /// <summary>Opens the review window on the user's words with this text.</summary>
    public void Review(string word)
    {
        List<UserWord> words;
        using (DbSession db = AppHost.hhv().GetUserDb())
        {
            words = db.Query<UserWord>().Where(w => w.Word == word).ToList();
        }
        if (words.Count > 0)
        {
            new Views.ReviewWindow(words).Show();
        }
    }
}
