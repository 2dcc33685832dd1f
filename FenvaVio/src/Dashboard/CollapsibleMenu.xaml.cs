/*
 * A drop-down selector with a drag handle. A left press on the header opens or closes itemsBorder.
 * A left press on one of its TextBlock items copies the item's text into labelText, stores the
 * item's Tag as the current value and closes the list. A left press on dragHandle captures the
 * mouse and records dragStart, and every later mouse move goes to the drag subscribers until the
 * button is released. OnLoaded attaches the item and drag-handle listeners, and subscribers are
 * kept in two delegate fields.
 */
#pragma warning disable 1591

namespace Dashboard {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    
    
    public sealed partial class CollapsibleMenu : System.Windows.Controls.UserControl {
        
        /// <summary>
        /// True only from a left press on dragHandle until the next mouse-up on it; drag
        /// subscribers are raised only while it is set.
        /// </summary>
        private bool isDroped = false;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name;

        /// <summary>
        /// Pointer position relative to this control when the current drag began. It is public, so
        /// drag subscribers can measure how far the pointer has moved.
        /// </summary>
        public System.Windows.Point dragStart = new System.Windows.Point();

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private EventHandler LeftDownHandler;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private EventHandler MouseDragHandler;

        public CollapsibleMenu() {
            this.InitializeComponent();
        }

        /// <summary>
        /// This one-argument overload is distinct by signature from the inherited
        /// DependencyObject.SetValue; both item selection and UpdateLabel store the value through
        /// it.
        /// </summary>
        public void SetValue(string name) {
            this.name = name;
        }

        public string GetValue() {
            return this.name;
        }

        /// <summary>
        /// Lock-free add: reads the list, combines value into it and swaps the result in only if
        /// the field still holds what was read; otherwise CompareExchange returns the newer list
        /// and the loop retries. Combining into a null list yields value alone.
        /// </summary>
        private void AddClicked(EventHandler value) {
            EventHandler eventHandler = this.LeftDownHandler;
            EventHandler eventHandler1;
            do {
                eventHandler1 = eventHandler;
                EventHandler combine = (EventHandler)System.Delegate.Combine(eventHandler1, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.LeftDownHandler, combine, eventHandler1);
            }
            while ((object)eventHandler != (object)eventHandler1);
        }

        /// <summary>
        /// Same retry loop using Delegate.Remove, which leaves the list unchanged when value is
        /// absent and yields null once the last handler is gone.
        /// </summary>
        private void RemoveClicked(EventHandler value) {
            EventHandler eventHandler = this.LeftDownHandler;
            EventHandler eventHandler1;
            do {
                eventHandler1 = eventHandler;
                EventHandler remove = (EventHandler)System.Delegate.Remove(eventHandler1, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.LeftDownHandler, remove, eventHandler1);	
            }
            while ((object)eventHandler != (object)eventHandler1);
        }

        /// <summary>
        /// Same compare-and-swap loop as AddClicked, on MouseDragHandler.
        /// </summary>
        private void AddDragged(EventHandler value) {
            EventHandler eventHandler = this.MouseDragHandler;
            EventHandler eventHandler1;
            do {
                eventHandler1 = eventHandler;
                EventHandler combine = (EventHandler)System.Delegate.Combine(eventHandler1, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.MouseDragHandler, combine, eventHandler1);
            }
            while ((object)eventHandler != (object)eventHandler1);
        }
        
        /// <summary>
        /// Mirror of RemoveClicked for MouseDragHandler.
        /// </summary>
        private void RemoveDragged(EventHandler value) {
            EventHandler eventHandler = this.MouseDragHandler;
            EventHandler eventHandler1;
            do {
                eventHandler1 = eventHandler;
                EventHandler remove = (EventHandler)System.Delegate.Remove(eventHandler1, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.MouseDragHandler, remove, eventHandler1);	
            }
            while ((object)eventHandler != (object)eventHandler1);
        }

        public void SubscribeClicked(EventHandler m) {
            this.AddClicked(m);
        }

        public void UnsubscribeClicked(EventHandler m) {
            this.RemoveClicked(m);
        }

        public void SubscribeDragged(EventHandler m) {
            this.AddDragged(m);
        }

        public void UnsubscribeDragged(EventHandler m) {
            this.RemoveDragged(m);
        }

        private void OnHeaderMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if ((e.ChangedButton != System.Windows.Input.MouseButton.Left)) {
                return;
            }
            // Any state other than Visible, Hidden included, opens the list; Visible collapses it.
            this.itemsBorder.Visibility = ((this.itemsBorder.Visibility == System.Windows.Visibility.Visible) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible);
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e) {
            // The foreach casts every child of itemsPanel to TextBlock, so a child of another type
            // throws InvalidCastException.
            foreach (System.Windows.Controls.TextBlock itemPanel in this.itemsPanel.Children) {
                // Removing before adding keeps one subscription per item if Loaded is raised
                // again; removing a handler that was never added does nothing.
                itemPanel.MouseDown -= new System.Windows.Input.MouseButtonEventHandler(this.OnItemMouseDown);
                itemPanel.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnItemMouseDown);
            }
            // Same remove-then-add pattern for the three drag-handle listeners.
            this.dragHandle.MouseDown -= new System.Windows.Input.MouseButtonEventHandler(this.OnDragMouseDown);
            this.dragHandle.MouseMove -= new System.Windows.Input.MouseEventHandler(this.OnDragMouseMove);
            this.dragHandle.MouseUp -= new System.Windows.Input.MouseButtonEventHandler(this.OnDragMouseUp);
            this.dragHandle.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnDragMouseDown);
            this.dragHandle.MouseMove += new System.Windows.Input.MouseEventHandler(this.OnDragMouseMove);
            this.dragHandle.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.OnDragMouseUp);
        }

        private void OnDragMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            this.isDroped = false;
            this.dragHandle.ReleaseMouseCapture();
        }

        private void OnDragMouseMove(object sender, System.Windows.Input.MouseEventArgs e) {
            if (this.isDroped) {
                if ((this.MouseDragHandler != null)) {
                    // The MouseEventArgs is passed on typed as plain EventArgs; subscribers must
                    // cast it back to read the position.
                    this.MouseDragHandler(this, (e as EventArgs));
                }
            }
        }

        private void OnDragMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if ((e.ChangedButton != System.Windows.Input.MouseButton.Left)) {
                return;
            }
            this.isDroped = true;
            this.dragStart = e.GetPosition(this);
            // Capture keeps move and up events coming to dragHandle after the pointer leaves it,
            // so the mouse-up that clears isDroped is not missed.
            this.dragHandle.CaptureMouse();
        }

        private void OnItemMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if ((e.ChangedButton != System.Windows.Input.MouseButton.Left)) {
                return;
            }
            System.Windows.Controls.TextBlock tbk = (sender as System.Windows.Controls.TextBlock);
            this.labelText.Text = tbk.Text;
            // The Tag, not the visible text, becomes the value, so display and value can differ;
            // ToString requires the Tag to be set.
            this.SetValue(tbk.Tag.ToString());
            this.itemsBorder.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void OnMenuItemClick(object sender, System.Windows.RoutedEventArgs e) {
            if ((this.LeftDownHandler != null)) {
                this.LeftDownHandler(this, e);
            }
        }

        /// <summary>
        /// Always stores text as the value. The label is replaced only for the empty string and
        /// three specific localized values, each mapped to its own localized label. Any other text
        /// leaves labelText as it was.
        /// </summary>
        public void UpdateLabel(string text) {
            this.SetValue(text);
            if (text == "") {
                this.labelText.Text = Localizer.ut(-712830202);
            }
            else if (text == Localizer.ut(-712834856)) {
                this.labelText.Text = Localizer.ut(-712830149);
            }
            else if (text == Localizer.ut(-712834872)) {
                this.labelText.Text = Localizer.ut(-712830166);
            }
            else if (text == Localizer.ut(-712834311)) {
                this.labelText.Text = Localizer.ut(-712830119);
            }
        }
    }
}

#pragma warning restore 1591
