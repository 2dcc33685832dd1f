/*
 * Shows an online dictionary page for a UserDict entry in a window. On load, the entry's Language
 * picks a URL prefix to which DictName is appended. LoadContext.Run, started through
 * UiDispatcher.Async, downloads that page, strips it and hands the title and text lines to
 * LookupState.Show. Show is posted back to the window's dispatcher to fill headerText and
 * resultPanel. A separate button plays the pronunciation string through the host's sound player
 * when it is not blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Markup;
using FenvaVio;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Net;

namespace Views
{
    public sealed partial class DictionaryWindow : BaseWindow
    {
        /// <summary>
        /// Entry being looked up; LoadDictionary reads its DictName and Language, so the window
        /// needs to be built through the constructor that takes it.
        /// </summary>
        private FenvaVio.Plug.Model.Net.UserDict userDict = null;
        private string pronunciation = string.Empty;

        public DictionaryWindow()
        {
            InitializeComponent();
        }

        public DictionaryWindow(FenvaVio.Plug.Model.Net.UserDict dict)
        {
            userDict = dict;
            InitializeComponent();
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs args)
        {
            LoadDictionary();
        }

        private void OnCloseMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            // Setting DialogResult closes a window that was shown with ShowDialog and reports
            // false to the caller.
            DialogResult = new System.Nullable<bool>(false);
        }

        private void LoadDictionary()
        {
            DictionaryWindow.LoadContext context = new DictionaryWindow.LoadContext();
            context.owner = this;
            dictNameText.Text = userDict.DictName;
            // Maps each supported Language key to the URL prefix of its lookup page; a Language
            // outside these six keys makes the indexer below throw KeyNotFoundException.
            Dictionary<string, string> prefixes = new Dictionary<string, string>{
                {
                    StringTable.ut(-712796308),
                    StringTable.ut(-712807417)
                },
                {
                    StringTable.ut(-712814854),
                    StringTable.ut(-712807389)
                },
                {
                    StringTable.ut(-712814871),
                    StringTable.ut(-712807301)
                },
                {
                    StringTable.ut(-712815085),
                    StringTable.ut(-712806512)
                },
                {
                    StringTable.ut(-712815074),
                    StringTable.ut(-712806483)
                },
                {
                    StringTable.ut(-712815104),
                    StringTable.ut(-712806454)
                }
            };
            context.dictionaryUrl = prefixes[userDict.Language] + userDict.DictName;
            // Run takes no arguments, so the context object carries the URL and the owner window
            // into it.
            UiDispatcher.Async(new ThreadStart(context.Run));
        }

        private void OnPlayPronunciationClick(object sender, System.EventArgs args)
        {
            // A blank or whitespace-only pronunciation means there is nothing to play, and the
            // click does nothing.
            bool isEmpty = pronunciation.Trim() == string.Empty;
            if (!isEmpty)
            {
                // Uses the host's player; a new SoundPlayer is created only when the host returns
                // none.
                SoundPlayer player = AppHost.hhv().hhw();
                bool missing = player == null;
                if (missing)
                {
                    player = new SoundPlayer();
                }
                player.Play(pronunciation, null);
            }
        }

        private sealed partial class LoadContext
        {
            /// <summary>
            /// Full page address built by LoadDictionary; it must be set before Run.
            /// </summary>
            public string dictionaryUrl;

            public DictionaryWindow owner;

            /// <summary>Downloads the dictionary page, then shows its title and text lines on the owner.</summary>
            public void Run()
            {
                var page = new HtmlAgilityPack.HtmlDocument();
                using (var client = new System.Net.WebClient())
                {
                    client.Encoding = System.Text.Encoding.UTF8;
                    page.LoadHtml(client.DownloadString(dictionaryUrl));
                }
                // Script and style nodes are removed so their code does not appear in InnerText;
                // ToList takes a snapshot because removing nodes while enumerating Descendants
                // would change the sequence being walked.
                foreach (var node in page.DocumentNode.Descendants().Where(n => n.Name == "script" || n.Name == "style").ToList())
                {
                    node.Remove();
                }
                var state = new LookupState();
                state.context = this;
                state.word = owner.userDict.DictName;
                var title = page.DocumentNode.SelectSingleNode("//title");
                // Without a title element the word itself becomes the header; entity references
                // such as &amp; are decoded to plain characters.
                state.title = title == null ? state.word : HtmlAgilityPack.HtmlEntity.DeEntitize(title.InnerText).Trim();
                var body = page.DocumentNode.SelectSingleNode("//body") ?? page.DocumentNode;
                // Text is split on line feeds, and each piece is trimmed with empty ones dropped,
                // e.g. "  noun \r\n\r\n  a word" gives ["noun", "a word"].
                state.lines = HtmlAgilityPack.HtmlEntity.DeEntitize(body.InnerText).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
                // Show touches WPF elements, so it is queued on the window's dispatcher rather
                // than called from whatever thread runs this method.
                owner.Dispatcher.BeginInvoke(new Action(state.Show));
            }
        }

        /// <summary>
        /// Result of one download: the word, header title and text lines, plus the context that
        /// leads back to the owner window.
        /// </summary>
        private sealed class LookupState
        {
            public string word;

            public string[] lines;

            public string title;

            public DictionaryWindow.LoadContext context;

            public void Show()
            {
                var owner = context.owner;
                owner.headerText.Text = title;
                // Clearing first means a repeated load replaces the earlier lines instead of
                // adding to them.
                owner.resultPanel.Children.Clear();
                foreach (var line in lines)
                {
                    owner.resultPanel.Children.Add(new TextBlock { Text = line, TextWrapping = TextWrapping.Wrap });
                }
            }
        }
    }
}
