// Stand-in for the outside screen text recognition (OCR), which is not served: it recognises no text.
namespace TextRecognition
{
    public static class TextReader
    {
        /// <summary>The text shown in image; empty here.</summary>
        public static string Recognize(System.Drawing.Bitmap image)
        {
            return string.Empty;
        }
    }
}
