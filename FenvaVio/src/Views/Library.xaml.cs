/*
 * Shows one user word as a card with its roller, review, test and error counts and a mastery mark,
 * lets the user edit the word's note, and turns clicks into named EventParams raised through one
 * UserUIEvent delegate. The host should call SetNoteBook before RefreshWordView, because the
 * mastery check reads MaxReviewCount from the notebook. The click handlers read the word stored by
 * SetWord or RefreshWordView. The library item only decides whether the note box may be edited.
 * Handlers are added and removed with compare-exchange loops, and each raise site checks the field
 * for null first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.Spirit4;
using Chloe;
using System.Linq.Expressions;

namespace Views
{
    /// <summary>
    /// Library.xaml 的交互逻辑
    /// </summary>
    public sealed partial class WordCard2 : UserControl
    {        
        /// <summary>
        /// The word on display; handlers take its Word text and UserWordId from here, so it must be
        /// set before any click arrives.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UserWord word;
        
        /// <summary>
        /// Multicast delegate of all subscribers, or null when there are none; every raise site
        /// tests it before invoking.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UserUIEvent uiEvent;
        
        /// <summary>
        /// When null, the note box is locked read-only on its next focus change instead of being
        /// edited.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MyResLibraryItem libraryItem;
        
        /// <summary>
        /// Supplies MaxReviewCount, the review count at which a word shows as mastered.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MyNoteBook noteBook;

        public WordCard2()
        {
            this.InitializeComponent();
        }

        public void SetWord(UserWord value)
        {
            word = value;
        }

        public UserWord GetWord()
        {
            return word;
        }

        /// <summary>
        /// Reads the field, combines the handler in, and swaps the result in only if the field
        /// still holds what was read. If another thread changed it in between, the loop retries
        /// with the new value, so no concurrent subscription is lost.
        /// </summary>
        private void AddUiEventHandler(UserUIEvent handler)
        {
            UserUIEvent current = uiEvent;
            UserUIEvent previous;
            do
            {
                previous = current;
                UserUIEvent combined = (UserUIEvent)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange<UserUIEvent>(ref this.uiEvent, combined, previous);
            }
            while ((object)current != (object)previous);
        }

        /// <summary>
        /// Same retry loop as adding; once the last handler is removed the field becomes null, so
        /// the raise sites skip invoking.
        /// </summary>
        private void RemoveUiEventHandler(UserUIEvent handler)
        {
            UserUIEvent current = uiEvent;
            UserUIEvent previous;
            do
            {
                previous = current;
                UserUIEvent remaining = (UserUIEvent)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange<UserUIEvent>(ref this.uiEvent, remaining, previous);
            }
            while ((object)current != (object)previous);
        }

        public void SetLibraryItem(MyResLibraryItem value)
        {
            libraryItem = value;
        }

        public MyResLibraryItem GetLibraryItem()
        {
            return libraryItem;
        }

        public void SetNoteBook(MyNoteBook value)
        {
            noteBook = value;
        }

        public MyNoteBook GetNoteBook()
        {
            return noteBook;
        }

        public void SubscribeUiEvent(UserUIEvent handler)
        {
            AddUiEventHandler(handler);
        }

        public void UnsubscribeUiEvent(UserUIEvent handler)
        {
            RemoveUiEventHandler(handler);
        }

        /// <summary>
        /// Stores the word, then fills each counter as its localized label followed by the number.
        /// For example, ReviewCount 5 with MaxReviewCount 5 shows the mastered mark, while
        /// ReviewCount 4 shows grey and leaves the mark clickable.
        /// </summary>
        public void RefreshWordView(UserWord userWord)
        {            
            SetWord(userWord);

            this.WordText.Text = userWord.Word;
            this.RollerText.Text = string.Format(Localization.GetLang("MyLibsWordTooltipRollerCount") + userWord.RollerCount, new object[0]);
            this.ReviewText.Text = string.Format(Localization.GetLang("MyLibsWordTooltipReviewCount") + userWord.ReviewCount, new object[0]);
            this.TestText.Text = string.Format(Localization.GetLang("MyLibsWordTooltipTestCount") + userWord.TestCount, new object[0]);
            this.ErrorText.Text = string.Format(Localization.GetLang("MyLibsWordTooltipErrorCount") + userWord.ErrorCount, new object[0]);
            // Throws if no notebook was set before this call.
            if (userWord.ReviewCount >= GetNoteBook().MaxReviewCount)
            {
                this.MasteryMark.MarkBrush = this.FindResource("LibItemBookMarkOK") as SolidColorBrush;
                this.MasteryMark.ToolTip = Localization.GetLang("MyLibsWordReportMarkOKToolTip");
                // Tag carries the mastery state: an empty string means mastered, and null means
                // OnMarkKnown may still mark it.
                this.MasteryMark.Tag = string.Empty;
            }
            else
            {
                this.MasteryMark.MarkBrush = ColorParser.HexColorConvert("#FF808080");
                this.MasteryMark.ToolTip = Localization.GetLang("MyLibsWordReportMarkCancelToolTip");
                this.MasteryMark.Tag = null;
            }
        }

        public void SetNoteText(string note)
        {
            // Only an exactly empty note is replaced by the localized placeholder; any other text
            // is shown as given.
            this.NoteBox.Text =  (note == string.Empty ? Localization.GetLang("MyLibsWordMarkTagAdd") : note);
        }
     
        private void OnDeleteWord(object sender, EventArgs e)
        {
            // Delete and open-link carry only the action name; the receiver can tell which word
            // from the sender, which is this card.
            if (this.uiEvent != null)
            {
                this.uiEvent(this, new EventParams("DeleteWord"));
            }
        }

        private void OnOpenWordLink(object sender, EventArgs e)
        {
            if (this.uiEvent != null)
            {
                this.uiEvent(this, new EventParams("OpenUserWordLink"));
            }
        }

        private void OnRollerMem(object sender, EventArgs e)
        {
            if (this.uiEvent != null)
            {
                // The word text goes in the first parameter and its UserWordId in Str2; the
                // review, test and error-report handlers use the same layout.
                EventParams eventParams = new EventParams("RollerMemUserWord", this.GetWord().Word);
                eventParams.Str2 = this.GetWord().UserWordId;
                this.uiEvent(this, eventParams);
            }
        }

        private void OnReviewMem(object sender, EventArgs e)
        {
            if (this.uiEvent != null)
            {
                EventParams eventParams = new EventParams("ReviewMemUserWord", this.GetWord().Word);
                eventParams.Str2 = this.GetWord().UserWordId;
                this.uiEvent(this, eventParams);
            }
        }

        private void OnTestMem(object sender, EventArgs e)
        {
            if (this.uiEvent != null)
            {
                EventParams eventParams = new EventParams("TestMemUserWord", this.GetWord().Word);
                eventParams.Str2 = this.GetWord().UserWordId;
                this.uiEvent(this, eventParams);
            }
        }

        private void OnWordMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the word speaks its text through the shared Pronouncer instance.
            Pronouncer.GetInstance().Speak(this.GetWord().Word);
        }

        private void OnReportMemError(object sender, EventArgs e)
        {
            if (this.uiEvent != null)
            {
                EventParams eventParams = new EventParams("ReportWordMemError", this.GetWord().Word);
                eventParams.Str2 = this.GetWord().UserWordId;
                this.uiEvent(this, eventParams);
            }
        }

        private void NoteBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Without a library item the box is made read-only with a no-entry cursor and an
            // explanatory tooltip.
            if (this.GetLibraryItem() == null)
            {
                this.NoteBox.Cursor = Cursors.No;
                this.NoteBox.IsReadOnly = true;
                this.NoteBox.ToolTip = Localization.GetLang("MyLibsWordCannotUpdate");
            }
            else
            {
                // Whitespace-only input restores the placeholder and raises nothing, so an empty
                // note is never sent.
                if (this.NoteBox.Text.Trim() == string.Empty)
                {
                    this.NoteBox.Text = Localization.GetLang("MyLibsWordMarkTagAdd");
                }
                else
                {
                    // Any other text, untrimmed, is sent in Str2 on every focus loss, whether or
                    // not it changed.
                    EventParams eventParams = new EventParams("UpdateUserWordMark", this.GetWord().Word);
                    eventParams.Str2 = this.NoteBox.Text;
                    if (this.uiEvent != null)
                    {
                        this.uiEvent(this, eventParams);
                    }
                }
            }
        }

        private void NoteBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (this.GetLibraryItem() == null)
            {
                this.NoteBox.Cursor = Cursors.No;
                this.NoteBox.IsReadOnly = true;
                this.NoteBox.ToolTip = Localization.GetLang("MyLibsWordCannotUpdate");
            }
            else
            {
                // Clears the placeholder so the user starts typing into an empty box; it compares
                // against the current localized string.
                if (this.NoteBox.Text == Localization.GetLang("MyLibsWordMarkTagAdd"))
                {
                    this.NoteBox.Text = string.Empty;
                }
            }
        }

        private void OnMarkKnown(object sender, MouseButtonEventArgs e)
        {
            // Fires only while the word is not yet mastered and someone is subscribed, so a card
            // is marked once. The UserWordId is sent, then the mark switches to the mastered look
            // at once.
            if (this.MasteryMark.Tag == null && this.uiEvent != null)
            {
                this.uiEvent(this, new EventParams("MarkUserWordAsKnown", this.GetWord().UserWordId));
                this.MasteryMark.MarkBrush = this.FindResource("LibItemBookMarkOK") as SolidColorBrush;
                this.MasteryMark.ToolTip = Localization.GetLang("MyLibsWordReportMarkOKToolTip");
                this.MasteryMark.Tag = string.Empty;
            }
        }
    }
}
