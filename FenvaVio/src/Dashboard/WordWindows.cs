/*
 * The word's info and example windows that the look-up screens open for a word, and the note's
 * dictionary editor. Nothing in the program shows what they hold, so they are plain windows.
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

    /// <summary>The note's dictionary editor that the note page opens; nothing shows what it holds.</summary>
    public sealed class NoteEditDialog2 : BaseWindow
    {
        public NoteEditDialog2(FenvaVio.Plug.Model.Net.NoteInfo note)
        {
        }
    }

    /// <summary>A card of the mini dictionary popup; nothing in the program shows its content.</summary>
    public sealed class InfoCard : System.Windows.Controls.UserControl
    {
    }
}
