using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;

namespace Dashboard
{
    /// <summary>
    /// The article reader: the text pasted into it is read aloud a sentence at a time by the system
    /// voice; the previous and next buttons (and hotkeys) move to a sentence and read it. Closing hides it.
    /// </summary>
    public sealed partial class ReaderWindow : BaseWindow
    {
        private static ReaderWindow instance = null;

        private int current = 0;

        public ReaderWindow()
        {
            InitializeComponent();
        }

        public static ReaderWindow Instance()
        {
            if (instance == null)
            {
                instance = new ReaderWindow();
            }
            return instance;
        }

        private string[] Sentences()
        {
            return Regex.Split(ArticleTextBox.Text, @"(?<=[.!?;])\s+|[\r\n]+");
        }

        /// <summary>Reads the current sentence, selecting it in the text.</summary>
        public void ReadCurrent()
        {
            string[] sentences = Sentences();
            current = Math.Max(0, Math.Min(current, sentences.Length - 1));
            string sentence = sentences[current];
            int at = ArticleTextBox.Text.IndexOf(sentence, StringComparison.Ordinal);
            if (at >= 0)
            {
                ArticleTextBox.Select(at, sentence.Length);
            }
            if (sentence.Trim().Length > 0)
            {
                Pronouncer.GetInstance().Speak(sentence);
            }
        }

        public void OnPreviousClick(object sender, RoutedEventArgs e)
        {
            current--;
            ReadCurrent();
        }

        public void OnNextClick(object sender, RoutedEventArgs e)
        {
            current++;
            ReadCurrent();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
