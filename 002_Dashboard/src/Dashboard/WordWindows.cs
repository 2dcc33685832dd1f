/*
 * The word's info and example windows that the look-up screens open for a word. Nothing in the
 * program shows what they hold, so they are plain windows titled with the word.
 */
namespace Dashboard
{
    public sealed class WordInfoWindow : BaseWindow
    {
        public WordInfoWindow(string word)
        {
            Title = word;
        }
    }

    public sealed class WordExampleWindow : BaseWindow
    {
        public WordExampleWindow(string word)
        {
            Title = word;
        }
    }

    /// <summary>A card of the mini dictionary popup; nothing in the program shows its content.</summary>
    public sealed class i11IIlIIilll : System.Windows.Controls.UserControl
    {
    }
}
