/*
 * Code-behind for several WPF views in the Dashboard namespace. The about page and the word card
 * pass clicks straight on: the links go to Process.Start, and a word card hands its stored word to
 * the application host. HighlightButton and ClickableCard each hold a label, an icon loaded from a
 * relative URI and a string payload, and raise their own click event on mouse input. LibraryHomePage
 * connects every navigation item to one handler and picks the start page by counting WordLibrary
 * rows through Chloe. AddWordDialog sets FilePath by copying or downloading a file into a folder
 * it computes on load, and its dialog result depends on that path.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Dashboard
{
    public sealed partial class AboutPage : System.Windows.Controls.Page
    {
        public AboutPage()
        {
            InitializeComponent();
        }

        private void ForumLink_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            // The target string comes from Localizer.ut with a fixed key, and
            // Process.Start(string) opens it through the shell with its default handler.
            Process.Start(Localizer.ut(-712772717));
        }

        private void WebsiteLink_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            Process.Start(Localizer.ut(-712772645));
        }
    }

    public sealed partial class WordCard : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Set by SetWord or BindWord and read back on click, so a card must be bound before it can
        /// be clicked.
        /// </summary>
        private FenvaVio.Plug.Model.Spirit4.UserWord word;

        public WordCard()
        {
            InitializeComponent();
        }

        public void SetWord(FenvaVio.Plug.Model.Spirit4.UserWord value)
        {
            word = value;
        }

        public FenvaVio.Plug.Model.Spirit4.UserWord GetWord()
        {
            return word;
        }

        /// <summary>
        /// Stores the word, then fills the three text blocks. AddTime is read through .Value before
        /// it is formatted with a format string from Localizer.ut, so the word must have an add
        /// time.
        /// </summary>
        public void BindWord(FenvaVio.Plug.Model.Spirit4.UserWord value)
        {
            SetWord(value);
            wordTextBlock.Text = value.Word;
            addTimeTextBlock.Text = value.AddTime.Value.ToString(Localizer.ut(-712812748));
            descriptTextBlock.Text = value.Descript;
        }

        /// <summary>
        /// One brush colours the frame background and the edges of both inner borders.
        /// </summary>
        public void SetAccentBrush(System.Windows.Media.Brush brush)
        {
            frameBorder.Background = brush;
            leftBorder.BorderBrush = brush;
            rightBorder.BorderBrush = brush;
        }

        /// <summary>
        /// ActualHeight stays zero until WPF has measured and arranged the card, so callers get a
        /// real height only after layout.
        /// </summary>
        public double GetCardHeight()
        {
            double height = frameBorder.ActualHeight;
            return height;
        }

        /// <summary>
        /// A click anywhere in the frame passes the bound word's text to hhv().him().QueryWord.
        /// </summary>
        private void FrameBorder_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            AppHost.hhv().him().QueryWord(GetWord().Word);
        }
    }

    public sealed partial class HighlightButton : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// While true, the hover handlers leave Background alone, so a selected button keeps its
        /// highlight.
        /// </summary>
        private bool isSelected = false;
        /// <summary>
        /// Used for both the selected and the hover background; it is public, so callers may
        /// replace it.
        /// </summary>
        public System.Windows.Media.Brush HighlightBrush = null;
        private string payload;

        /// <summary>
        /// Reachable only through AddClick and RemoveClick and raised on left mouse down.
        /// </summary>
        private event System.EventHandler clicked;

        public HighlightButton()
        {
            // This lookup runs before InitializeComponent and before the control has a parent, so
            // the key must resolve from application-level resources; FindResource throws if it
            // does not.
            HighlightBrush = (System.Windows.Media.Brush)(FindResource(Localizer.ut(-712827678)));
            InitializeComponent();
        }
        /// <summary>
        /// Selecting shows the highlight rectangle and sets the highlight brush. Deselecting hides
        /// the rectangle and makes the background transparent even while the pointer is still over
        /// the button.
        /// </summary>
        public void SetSelected(bool selected)
        {
            bool value = selected;
            if (value)
            {
                highlightRect.Opacity = 1d;
                Background = HighlightBrush;
            }
            else
            {
                highlightRect.Opacity = 0d;
                Background = (System.Windows.Media.Brush)System.Windows.Media.Brushes.Transparent;
            }
            isSelected = selected;
        }
        public bool ReadSelected()
        {
            bool selected = isSelected;
            return selected;
        }
        public void AddClick(System.EventHandler handler)
        {
            clicked += handler;
        }
        public void RemoveClick(System.EventHandler handler)
        {
            clicked -= handler;
        }
        public string Label
        {
            get
            {
                string text = labelText.Text;
                return text;
            }
            set
            {
                labelText.Text = value;
            }
        }
        public string IconPath
        {
            get
            {
                return string.Empty;
            }
            set
            {
                // The value must be a relative URI string, because the Uri constructor rejects
                // absolute strings when given UriKind.Relative.
                iconImage.Source = (System.Windows.Media.ImageSource)new System.Windows.Media.Imaging.BitmapImage(new System.Uri(value, System.UriKind.Relative));
            }
        }
        public string Payload
        {
            get
            {
                return payload;
            }
            set
            {
                payload = value;
            }
        }
        /// <summary>
        /// Hover and click handlers are attached here rather than in the constructor, so the button
        /// reacts to the mouse only after it has loaded.
        /// </summary>
        private void OnLoaded(object sender, System.Windows.RoutedEventArgs args)
        {
            MouseEnter -= new System.Windows.Input.MouseEventHandler(HandleMouseEnter);
            MouseLeave -= new System.Windows.Input.MouseEventHandler(HandleMouseLeave);
            MouseDown -= new System.Windows.Input.MouseButtonEventHandler(HandleMouseDown);
            MouseEnter += new System.Windows.Input.MouseEventHandler(HandleMouseEnter);
            MouseLeave += new System.Windows.Input.MouseEventHandler(HandleMouseLeave);
            MouseDown += new System.Windows.Input.MouseButtonEventHandler(HandleMouseDown);
        }
        private void HandleMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            // Only the left button raises clicked. The original MouseButtonEventArgs is passed as
            // the event args, so handlers can cast it back.
            bool isLeftButton = args.ChangedButton == System.Windows.Input.MouseButton.Left;
            if (isLeftButton)
            {
                bool hasHandlers = clicked != null;
                if (hasHandlers)
                {
                    clicked.Invoke((object)this, (System.EventArgs)args);
                }
            }
        }
        private void HandleMouseLeave(object sender, System.Windows.Input.MouseEventArgs args)
        {
            // Leaving only clears the background of an unselected button. A selected one keeps the
            // brush that SetSelected gave it.
            bool notSelected = !ReadSelected();
            if (notSelected)
            {
                Background = (System.Windows.Media.Brush)System.Windows.Media.Brushes.Transparent;
            }
        }
        private void HandleMouseEnter(object sender, System.Windows.Input.MouseEventArgs args)
        {
            bool notSelected = !ReadSelected();
            if (notSelected)
            {
                Background = HighlightBrush;
            }
        }
    }

    public sealed partial class ClickableCard : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The card never reads this itself; it is carried for whoever handles Click.
        /// </summary>
        private string payload;

        public ClickableCard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised on mouse up over the border for any mouse button, unlike HighlightButton, which
        /// fires on left mouse down.
        /// </summary>
        public event System.EventHandler Click;

        public string IconPath
        {
            get
            {
                return string.Empty;
            }
            set
            {
                iconImage.Source = (System.Windows.Media.ImageSource)new System.Windows.Media.Imaging.BitmapImage(new System.Uri(value, System.UriKind.Relative));
            }
        }

        public string Label
        {
            get
            {
                string text = labelText.Text;
                return text;
            }
            set
            {
                labelText.Text = value;
            }
        }

        public string Payload
        {
            get
            {
                return payload;
            }
            set
            {
                payload = value;
            }
        }

        private void CardBorder_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            bool hasHandlers = Click != null;
            if (hasHandlers)
            {
                Click.Invoke((object)this, (System.EventArgs)args);
            }
        }
    }

    public sealed partial class LibraryHomePage : PageBase
    {
        /// <summary>
        /// Null until the first navigation, which InitializeNavigation always triggers on load.
        /// </summary>
        private ReviewItemControl selectedItem = null;
        public LibraryHomePage()
        {
            InitializeComponent();
        }
        private void OnLoaded(object sender, System.Windows.RoutedEventArgs args)
        {
            InitializeNavigation();
        }
        private void InitializeNavigation()
        {
            DbSession session;
            int libraryCount;
            // The foreach casts every child of navPanel to ReviewItemControl, so any other child
            // type throws InvalidCastException.
            foreach (ReviewItemControl item in navPanel.Children)
            {
                item.MouseDown += new System.Windows.Input.MouseButtonEventHandler(NavItem_MouseDown);
            }
            session = AppHost.hhv().hio();
            // Counts WordLibrary rows through the Chloe context from the host. With a count of 3
            // the first item opens, and with 0 the second item opens.
            libraryCount = ((Chloe.DbContext)session).Query<FenvaVio.Plug.Model.Spirit4.WordLibrary>().Count();
            bool hasLibraries = libraryCount > 0;
            if (hasLibraries)
            {
                // The handler is called directly with null args; it reads only sender, so null is
                // accepted.
                NavItem_MouseDown((object)firstNavItem, (System.Windows.Input.MouseButtonEventArgs)null);
            }
            else
            {
                NavItem_MouseDown((object)secondNavItem, (System.Windows.Input.MouseButtonEventArgs)null);
            }
        }
        private void NavItem_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            ReviewItemControl item = sender as ReviewItemControl;
            // The item's Key becomes the frame's source and may be a relative or an absolute URI.
            contentFrame.Source = new System.Uri(item.Key, System.UriKind.RelativeOrAbsolute);
            // The previous item is unhighlighted before the new one is marked, so at most one item
            // shows as highlighted.
            bool hasSelection = (object)selectedItem != null;
            if (hasSelection)
            {
                selectedItem.IsHighlighted = false;
            }
            selectedItem = item;
            selectedItem.IsHighlighted = true;
        }
    }

    public sealed partial class AddWordDialog : BaseWindow
    {
        /// <summary>
        /// Built in OnLoaded, so it is empty until the dialog has loaded.
        /// </summary>
        private string storageDirectory = string.Empty;
        /// <summary>
        /// A path given to the constructor marks a file that already exists. Browse and Download
        /// overwrite it with a new path inside storageDirectory.
        /// </summary>
        public string FilePath = string.Empty;
        public AddWordDialog()
        {
            InitializeComponent();
        }
        public AddWordDialog(string filePath)
        {
            FilePath = filePath;
            InitializeComponent();
        }
        private void CancelLabel_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            // Setting DialogResult closes a window shown with ShowDialog; false reports a cancel.
            DialogResult = new System.Nullable<bool>(false);
        }
        private void Confirm_Clicked(object sender, System.EventArgs args)
        {
            // An empty path shows a message and keeps the dialog open. After a true result the
            // caller reads FilePath.
            bool isEmpty = string.IsNullOrEmpty(FilePath);
            if (isEmpty)
            {
                MessageBoxHelper.ShowMessage(Localizer.ut(-712771056));
            }
            else
            {
                DialogResult = new System.Nullable<bool>(true);
            }
        }
        private void Cancel_Clicked(object sender, System.EventArgs args)
        {
            DialogResult = new System.Nullable<bool>(false);
        }
        private void OnLoaded(object sender, System.Windows.RoutedEventArgs args)
        {
            // The result of PathHelper.hjo and a second Localizer string are joined by plain
            // concatenation, so the second string must supply any separator between them.
            storageDirectory = PathHelper.hjo(Localizer.ut(-712774253)) + Localizer.ut(-712775994);
            // A file passed to the constructor gets the same indicator fill that a successful copy
            // or download sets.
            bool hasFile = !string.IsNullOrEmpty(FilePath);
            if (hasFile)
            {
                statusIndicator.Fill = this.FindResource((object)Localizer.ut(-712771009)) as System.Windows.Media.SolidColorBrush;
            }
        }
        private void Browse_Clicked(object sender, System.EventArgs args)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            bool accepted = dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            if (accepted)
            {
                urlTextBox.Text = dialog.FileName;
                statusIndicator.Visibility = System.Windows.Visibility.Visible;
                // Each pick gets a fresh GUID name plus a fixed suffix, so File.Copy, which does
                // not overwrite, never meets an existing name.
                string fileName = System.Guid.NewGuid().ToString() + Localizer.ut(-712774335);
                FilePath = storageDirectory + fileName;
                System.IO.File.Copy(dialog.FileName, FilePath);
                statusIndicator.Fill = this.FindResource((object)Localizer.ut(-712771009)) as System.Windows.Media.SolidColorBrush;
            }
        }
        private void Download_Clicked(object sender, System.EventArgs args)
        {
            string fileName;
            System.Net.WebClient client;
            // Whitespace-only text counts as empty, and the trimmed text is used as the download
            // address.
            bool isEmpty = urlTextBox.Text.Trim() == string.Empty;
            if (isEmpty)
            {
                MessageBoxHelper.ShowMessage(Localizer.ut(-712771029));
            }
            else
            {
                fileName = System.Guid.NewGuid().ToString() + Localizer.ut(-712774335);
                string previousPath = FilePath;
                FilePath = storageDirectory + fileName;
                client = new System.Net.WebClient();
                // Any exception from DownloadFile, such as a bad address or a network error, is
                // caught and reported in a message, and FilePath goes back to the file it named
                // before. The call blocks the UI thread until the file is written.
                try
                {
                    client.DownloadFile(urlTextBox.Text.Trim(), FilePath);
                    statusIndicator.Fill = this.FindResource((object)Localizer.ut(-712771009)) as System.Windows.Media.SolidColorBrush;
                }
                catch
                {
                    FilePath = previousPath;
                    MessageBoxHelper.ShowMessage(Localizer.ut(-712770994));
                }
            }
        }
        private void StatusIndicator_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            // With a path set, the file is handed to hhv().hhw().aek with no callback; otherwise a
            // message is shown.
            bool isEmpty = string.IsNullOrEmpty(FilePath);
            if (isEmpty)
            {
                MessageBoxHelper.ShowMessage(Localizer.ut(-712770955));
            }
            else
            {
                AppHost.hhv().hhw().Play(FilePath, (FenvaVio.Plug.CallBack)null);
            }
        }
    }
}
