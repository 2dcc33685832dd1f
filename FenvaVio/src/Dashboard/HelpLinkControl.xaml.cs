/*
 * A help entry with a title, a link and an attached file. Releasing the mouse on the link passes a
 * non-empty LinkUrl to Process.Start. Releasing it on the file part builds a path from FileName
 * and plays it through AppHost.hhv().hhw(), but only when that file exists.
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
    using System.Windows.Media.Animation;
    
    
    public sealed partial class HelpLinkControl : System.Windows.Controls.UserControl {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string fileName;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string linkUrl;

        public HelpLinkControl() {
            this.InitializeComponent();
        }

        public string FileName {
            set {
                this.fileName = value;
            }
            get {
                return this.fileName;
            }
        }

        public string Title {
            get {
                string loName = this.titleBlock.Text;
                return loName;
            }
            set {
                this.titleBlock.Text = value;
            }
        }

        public string LinkUrl {
            get {
                return this.linkUrl;
            }
            set {
                this.linkUrl = value;
            }
        }

        private void OnLinkMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            bool isLinkValid = !string.IsNullOrEmpty(this.LinkUrl);
            if (isLinkValid) {
                System.Diagnostics.Process.Start(this.LinkUrl);
            }
        }

        private void OnFileMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // The path is PathHelper.hjo applied to one localized string, followed by a second
            // localized string and then FileName, joined by plain concatenation.
            string zjm = string.Concat(PathHelper.hjo(Localizer.ut(-712771744)), Localizer.ut(-712775994), this.FileName);
    
            bool loZjm = System.IO.File.Exists(zjm);
            if (loZjm) {
                // No completion callback is passed; a missing file is skipped without any report.
                AppHost.hhv().hhw().Play((zjm), ((FenvaVio.Plug.CallBack)(null)));
            }
        }
    }
}

#pragma warning restore 1591
