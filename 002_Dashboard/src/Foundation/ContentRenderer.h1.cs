/*
 * TEMPORARY PART (branch h1): only ContentRenderer.Render, for Views/SearchInfoCtl. ContentRenderer
 * (with EditorTextHelper / bbh) is being written in another branch; merge this member into it and
 * delete this file. Render loads content, XAML rich text, into the box.
 */
public static partial class ContentRenderer
{
    public static void Render(System.Windows.Controls.RichTextBox box, string content)
    {
        System.Windows.Documents.TextRange range = new System.Windows.Documents.TextRange(box.Document.ContentStart, box.Document.ContentEnd);
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(content)))
        {
            range.Load(stream, System.Windows.DataFormats.Xaml);
        }
    }
}
