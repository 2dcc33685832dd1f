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
    
    
    /// <summary>
    /// LibraryPage
    /// </summary>
    public sealed class LibraryPage : PageBase, System.Windows.Markup.IComponentConnector {

        internal System.Windows.Controls.StackPanel itemPanel;

        internal ReviewItemControl libraryItem;

        internal ReviewItemControl emptyItem;

        internal System.Windows.Controls.Frame contentFrame;

        private bool _contentLoaded;

        private ReviewItemControl selected = null;
        
        public LibraryPage() {
            this.InitializeComponent();
        }
    
        private void Page_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            LoadItems();
        }

        private void LoadItems() {
            foreach (ReviewItemControl m in this.itemPanel.Children) {
                m.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnItemMouseDown);
            }
            using (DbSession context = AppHost.hhv().hio()) {
                var list = ((Chloe.DbContext)context).Query<FenvaVio.Plug.Model.Spirit4.MyResLibrary>();
                var cnt = list.Count();
                if (cnt > 0) {
                    this.OnItemMouseDown(this.libraryItem, null);
                }
                else {
                    this.OnItemMouseDown(this.emptyItem, null);
                }
            }
        }

        private void OnItemMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            ReviewItemControl cur = (sender as ReviewItemControl);
            this.contentFrame.Source = new Uri(cur.Key, UriKind.RelativeOrAbsolute);
            if (this.selected != null) {
                this.selected.IsHighlighted = false;
            }
            this.selected = cur;
            this.selected.IsHighlighted = true;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(Localizer.ut(-712813887), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateHandler(System.Type delegateType, string handler) {
            System.Delegate _delegate = System.Delegate.CreateDelegate(delegateType, this, handler);
            return _delegate;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                this.itemPanel = ((System.Windows.Controls.StackPanel)(target));
                return;
            case 2:
                this.libraryItem = ((ReviewItemControl)(target));
                return;
            case 3:
                this.emptyItem = ((ReviewItemControl)(target));
                return;
            case 4:
                this.contentFrame = ((System.Windows.Controls.Frame)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
