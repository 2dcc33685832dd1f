/*
 * Rich text kept as text: SerializeRichText writes a RichTextBox's whole document as XAML text (the
 * form comments are sent in), and Render loads such text back into a RichTextBox, replacing what it
 * held. Text that is not XAML makes Render throw; its callers fall back to plain text.
 */
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

public static class ContentRenderer
{
    public static string SerializeRichText(RichTextBox box)
    {
        TextRange range = new TextRange(box.Document.ContentStart, box.Document.ContentEnd);
        using (MemoryStream stream = new MemoryStream())
        {
            range.Save(stream, DataFormats.Xaml);
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    public static void Render(RichTextBox box, string content)
    {
        TextRange range = new TextRange(box.Document.ContentStart, box.Document.ContentEnd);
        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(content)))
        {
            range.Load(stream, DataFormats.Xaml);
        }
    }
}
