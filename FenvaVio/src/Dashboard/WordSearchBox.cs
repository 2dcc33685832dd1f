/*
 * Text input that swaps between a placeholder TextBlock and the real inputBox. The placeholder
 * shows while the text is empty, and a press on it or BeginEdit reveals and focuses inputBox. When
 * inputBox loses focus with empty text, the placeholder returns and EditCommitted is raised. Its
 * subscribers are kept in _touchLostFocusEvent through compare-and-swap loops. SetMultiline
 * switches between a centred single line and a stretched box that accepts Enter.
 */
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
    public sealed partial class WordSearchBox : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// Only reported by IsMultiline; the layout itself is changed in SetMultiline.
        /// </summary>
        private bool isMutiLine = false;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private EventHandler _touchLostFocusEvent;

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
            // Visibility is chosen from inputBox.Text after the assignment, not from the argument,
            // so the display matches what the box holds.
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
                // AcceptsReturn lets Enter insert a new line; single-line mode turns it off again.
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

        /// <summary>
        /// Lock-free add: Combine and CompareExchange repeat until no other thread has replaced the
        /// list between the read and the swap.
        /// </summary>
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
        
        /// <summary>
        /// Same loop with Delegate.Remove; an absent handler leaves the list as is, and removing
        /// the last one leaves null.
        /// </summary>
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
            // Made visible before Focus is called, because a collapsed element cannot take
            // keyboard focus.
            this.inputBox.Visibility = System.Windows.Visibility.Visible;
            this.placeholderBlock.Visibility = System.Windows.Visibility.Collapsed;
            this.inputBox.Focus();
            // e is null when BeginEdit calls this directly; for a real press, marking it handled
            // stops it bubbling to parent elements.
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
            // Raised on every focus loss, whether or not the text changed.
            if ((this._touchLostFocusEvent != null)) {
                this._touchLostFocusEvent(this, e);
            }
        }

        public bool HasFocus() {
            bool forcus = this.inputBox.IsFocused;
            return forcus;
        }

        public void FocusPlaceholder() {
            // Made focusable first so Focus can succeed; moving focus here takes it away from
            // inputBox, which raises inputBox's LostFocus if it held focus.
            this.placeholderBlock.Focusable = true;
            this.placeholderBlock.Focus();
        }

        public void BeginEdit() {
            // Reuses the placeholder-press logic with a null event argument, so no mouse is
            // needed.
            this.OnPlaceholderMouseDown(this.placeholderBlock, null);
        }
    }
}

#pragma warning restore 1591
