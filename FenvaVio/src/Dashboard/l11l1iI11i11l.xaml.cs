/*
 * Displays one example sentence, English above Chinese, and hands its sound to the player from
 * AppHost when the English text is pressed. ShowSentence must run first, because it stores the
 * sentence that the press handler reads, and a press before that would dereference null.
 */
#pragma warning disable 1591,1573,0114,0108,0169
namespace Dashboard {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Markup;
    
    
    public sealed partial class SentencePlayer : System.Windows.Controls.UserControl {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private FenvaVio.Plug.Model.Other.WSentence sentence;

        public SentencePlayer() {
            this.InitializeComponent();
        }
    
        public void SetSentence(FenvaVio.Plug.Model.Other.WSentence value) {
            this.sentence = value;
        }
    
        public FenvaVio.Plug.Model.Other.WSentence GetSentence() {
            return this.sentence;
        }

        /// <summary>
        /// Same playback as EnglishText_MouseDown, but with plain EventArgs.
        /// </summary>
        private void Sentence_Play(object sender, System.EventArgs e) {
            SoundPlayer player = AppHost.hhv().hhw();
            if ((player != null)) {
                player.Play(this.GetSentence().sound, null);
            }
        }
        
        /// <summary>
        /// Stores the sentence before filling both text blocks from its en and zh fields.
        /// </summary>
        public void ShowSentence(string key, FenvaVio.Plug.Model.Other.WSentence value) {
            this.SetSentence(value);
            this.EnglishText.Text = value.en;
            this.ChineseText.Text = value.zh;
        }
        
        /// <summary>
        /// Any mouse button starts playback; nothing happens when hhw() returns null.
        /// </summary>
        private void EnglishText_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            SoundPlayer player = AppHost.hhv().hhw();
            if ((player != null)) {
                player.Play(this.GetSentence().sound, null);
            }
        }
    }
}

#pragma warning restore 1591,1573,0114,0108,0169
