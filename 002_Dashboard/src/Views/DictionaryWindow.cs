using System;
using System.Collections.Generic;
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
    public sealed partial class DictionaryWindow : BaseWindow, System.Windows.Markup.IComponentConnector
    {
        internal System.Windows.Controls.TextBlock headerText;
        internal System.Windows.Controls.Label closeLabel;
        internal System.Windows.Controls.TextBlock dictNameText;
        internal System.Windows.Controls.TextBlock languageText;
        internal ContextMenuAnchor contentHost;
        internal System.Windows.Controls.StackPanel resultPanel;
        internal System.Windows.Controls.TextBlock footerText;
        private bool contentLoaded;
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

        private void l1lilliIililI(object sender, System.Windows.RoutedEventArgs args)
        {
            LoadDictionary();
        }

        private void OnCloseMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            DialogResult = new System.Nullable<bool>(false);
        }

        private void LoadDictionary()
        {
            DictionaryWindow.LoadContext context = new DictionaryWindow.LoadContext();
            context.owner = this;
            dictNameText.Text = userDict.DictName;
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
            ThreadRunner.yx(new ThreadStart(context.Run));
        }

        private void ii1i1i1IIlll(object sender, System.EventArgs args)
        {
            bool isEmpty = pronunciation.Trim() == string.Empty;
            if (!isEmpty)
            {
                SoundPlayer player = AppHost.hhv().hhw();
                bool missing = player == null;
                if (missing)
                {
                    player = new SoundPlayer();
                }
                player.aek(pronunciation, null);
            }
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            bool loaded = contentLoaded;
            if (!loaded)
            {
                contentLoaded = true;
                System.Uri resourceLocator = new System.Uri(StringTable.ut(-712806425), System.UriKind.Relative);
                System.Windows.Application.LoadComponent(this, resourceLocator);
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateEventDelegate(System.Type delegateType, string handler)
        {
            System.Delegate result = Delegate.CreateDelegate(delegateType, this, handler);
            return result;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            int id;
            int value = connectionId;
            id = value;
            switch (id)
            {
                case 1:
                    headerText = (System.Windows.Controls.TextBlock)target;
                    break;
                case 2:
                    closeLabel = (System.Windows.Controls.Label)target;
                    closeLabel.MouseUp += new System.Windows.Input.MouseButtonEventHandler(OnCloseMouseUp);
                    break;
                case 3:
                    dictNameText = (System.Windows.Controls.TextBlock)target;
                    break;
                case 4:
                    languageText = (System.Windows.Controls.TextBlock)target;
                    break;
                case 5:
                    contentHost = (ContextMenuAnchor)target;
                    break;
                case 6:
                    resultPanel = (System.Windows.Controls.StackPanel)target;
                    break;
                case 7:
                    footerText = (System.Windows.Controls.TextBlock)target;
                    break;
                default:
                    contentLoaded = true;
                    break;
            }
        }

        private sealed partial class LoadContext
        {
            public string dictionaryUrl;

            public DictionaryWindow owner;
        }

        private sealed class LookupState
        {
            public string word;

            public string[] lines;

            public string title;

            public DictionaryWindow.LoadContext context;
        }
    }
}
