#pragma warning disable 1591

namespace Dashboard {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// WordSearchBox
    /// </summary>
    public sealed class WordSearchBox : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        private bool isMutiLine = false;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private EventHandler _touchLostFocusEvent;

        internal System.Windows.Controls.TextBox inputBox;

        internal System.Windows.Controls.TextBlock placeholderBlock;

        private bool _contentLoaded;
        
        // 构造函数
        public WordSearchBox() {
            this.InitializeComponent();
        }

        public string Placeholder {
            get {
                string text = this.placeholderBlock.Text;
                return text;
            }
            set {
                this.placeholderBlock.Text = value;
            }
        }

        public void SetText(string text) {
            this.inputBox.Text = text;
            if ((this.inputBox.Text == string.Empty)) {
                this.inputBox.Visibility = System.Windows.Visibility.Collapsed;
                this.placeholderBlock.Visibility = System.Windows.Visibility.Visible;
            } else {
                this.inputBox.Visibility = System.Windows.Visibility.Visible;
                this.placeholderBlock.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        public string GetText() {
            string text = this.inputBox.Text;
            return text;
        }

        public void SetMultiline(bool isMutiLine) {
            this.isMutiLine = isMutiLine;
            if (this.isMutiLine) {
                this.inputBox.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                this.placeholderBlock.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                this.inputBox.AcceptsReturn = true;
            }
            else {
                this.inputBox.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                this.placeholderBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                this.inputBox.AcceptsReturn = false;
            }
        }

        public bool IsMultiline() {
            bool ismutiLine = this.isMutiLine;
            return ismutiLine;
        }

        private void AddEditCommitted(EventHandler value) {
            EventHandler eventHandler = this._touchLostFocusEvent;
            EventHandler eventHandler1;
            do {
                eventHandler1 = eventHandler;
                EventHandler combine = (EventHandler)System.Delegate.Combine(eventHandler1, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._touchLostFocusEvent, combine, eventHandler1);
            }
            while ((object)eventHandler != (object)eventHandler1);
        }
        
        private void RemoveEditCommitted(EventHandler value) {
            EventHandler eventHandler = this._touchLostFocusEvent;
            EventHandler eventHandler1;
            do {
                eventHandler1 = eventHandler;
                EventHandler remove = (EventHandler)System.Delegate.Remove(eventHandler1, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._touchLostFocusEvent, remove, eventHandler1);	
            }
            while ((object)eventHandler != (object)eventHandler1);
        }

        /// <summary>
        /// EditCommitted
        /// </summary>
        public event EventHandler EditCommitted
        {
            add {
                this.AddEditCommitted(value);
            }
            remove {
                this.RemoveEditCommitted(value);
            }
        }

        // 提示文本,鼠标按下事件
        private void OnPlaceholderMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            this.inputBox.Visibility = System.Windows.Visibility.Visible;
            this.placeholderBlock.Visibility = System.Windows.Visibility.Collapsed;
            this.inputBox.Focus();
            if ((e != null)) {
                e.Handled = true;
            }
        }

        // 输入框失去焦点事件
        private void OnInputLostFocus(object sender, System.Windows.RoutedEventArgs e) {
            if ((this.inputBox.Text == string.Empty)) {
                this.inputBox.Visibility = System.Windows.Visibility.Collapsed;
                this.placeholderBlock.Visibility = System.Windows.Visibility.Visible;
            }
            if ((this._touchLostFocusEvent != null)) {
                this._touchLostFocusEvent(this, e);
            }
        }

        public bool HasFocus() {
            bool forcus = this.inputBox.IsFocused;
            return forcus;
        }

        public void FocusPlaceholder() {
            this.placeholderBlock.Focusable = true;
            this.placeholderBlock.Focus();
        }

        public void BeginEdit() {
            this.OnPlaceholderMouseDown(this.placeholderBlock, null);
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(Localizer.ut(-712827693), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        /// <summary>
        /// Connect
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                this.inputBox = ((System.Windows.Controls.TextBox)(target));
                this.inputBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnInputLostFocus);
                return;
            case 2:
                this.placeholderBlock = ((System.Windows.Controls.TextBlock)(target));
                this.placeholderBlock.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnPlaceholderMouseDown);
                return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
