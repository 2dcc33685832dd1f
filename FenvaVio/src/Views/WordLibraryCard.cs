#pragma warning disable 1591

namespace Views {
    using System;
    using System.Collections.Generic;
    using FenvaVio.Plug;
    using FenvaVio.Plug.Model.Spirit4;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    
    
    /// <summary>
    /// WordLibraryCard
    /// </summary>
    public sealed class WordLibraryCard : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private WordLibrary library;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private OnButtonClick buttonClick = null;
        
        internal System.Windows.Controls.Border backgroundBorder;
        internal System.Windows.Controls.TextBlock wordText;
        private bool contentLoaded;
        
        public WordLibraryCard() {
            this.InitializeComponent();
        }
        public FenvaVio.Plug.Model.Spirit4.WordLibrary Library {
            get {
                return library;
            }
            set {
                library = value;
            }
        }
        private void AddButtonClick(FenvaVio.Plug.OnButtonClick handler)
        {
            FenvaVio.Plug.OnButtonClick current;
            FenvaVio.Plug.OnButtonClick previous;
            current = buttonClick;
            do
            {
                previous = current;
                FenvaVio.Plug.OnButtonClick combined = ((FenvaVio.Plug.OnButtonClick)(Delegate.Combine(previous, handler)));
                current = System.Threading.Interlocked.CompareExchange(ref buttonClick, combined, previous);
            }
            while ((object)current != (object)previous);
        }

        private void RemoveButtonClick(FenvaVio.Plug.OnButtonClick handler)
        {
            FenvaVio.Plug.OnButtonClick current;
            FenvaVio.Plug.OnButtonClick previous;
            current = buttonClick;
            do
            {
                previous = current;
                FenvaVio.Plug.OnButtonClick remaining = ((FenvaVio.Plug.OnButtonClick)(Delegate.Remove(previous, handler)));
                current = System.Threading.Interlocked.CompareExchange(ref buttonClick, remaining, previous);
            }
            while ((object)current != (object)previous);
        }
        public void AddClickListener(FenvaVio.Plug.OnButtonClick handler)
        {
            AddButtonClick(handler);
        }
        public void RemoveClickListener(FenvaVio.Plug.OnButtonClick handler)
        {
            RemoveButtonClick(handler);
        }
        public void SetLibrary(FenvaVio.Plug.Model.Spirit4.WordLibrary wordLibrary) {
            Library = wordLibrary;
            this.DataContext = wordLibrary;
        }

        public void ApplyColorIndex(int i)
        {
            string[] ss = {
                StringTable.ut(-712809876),
                StringTable.ut(-712809886),
                StringTable.ut(-712809072),
                StringTable.ut(-712809082),
                StringTable.ut(-712809036),
                StringTable.ut(-712809046),
            };
            backgroundBorder.Background = new SolidColorBrush(
                             (Color)ColorConverter.ConvertFromString(ss[i % ss.Length]));
        }
        
        private void OnWordTextMouseDown(object sender, MouseButtonEventArgs args) {
            if (buttonClick != null)
                buttonClick(this, StringTable.ut(-712817065));
            args.Handled = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (this.contentLoaded) {
                return;
            }
            this.contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(StringTable.ut(-712809193), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 1:
                this.backgroundBorder = ((System.Windows.Controls.Border)(target));
                return;
            case 2:
                this.wordText = ((System.Windows.Controls.TextBlock)(target));
                this.wordText.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnWordTextMouseDown);
                return;
            }
            this.contentLoaded = true;
        }
    }
}
