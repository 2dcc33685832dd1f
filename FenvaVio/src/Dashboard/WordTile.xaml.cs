/*
 * A text tile whose background brush and highlight state callers set and read back. Highlighting
 * paints the text with the OrangeRedBrush resource, and clearing it returns the text to black.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Dashboard
{
    /// <summary>
    /// WordTile.xaml 的交互逻辑
    /// </summary>
    public sealed partial class WordTile : UserControl
    {

        #region 属性

        /// <summary>
        /// 是否高亮
        /// </summary>
        bool mIsToMusicStePage;

        #endregion

        public WordTile()
        {
            InitializeComponent();
        }

        public void SetText(string text)
        {
            TextLabel.Text = text;
        }
        public string GetText()
        {
            return TextLabel.Text;
        }

        public void SetBackgroundBrush(Brush brush)
        {
            // Frame is the border layered behind the text, so its background fills the tile
            // without covering the label.
            Frame.Background = brush;
        }      

        public Brush GetBackgroundBrush()
        {
            return Frame.Background;
        }


        public void SetHighlighted(bool highlighted)
        {
            // The flag is stored before the colour changes, so IsHighlighted reports the last
            // requested state. FindResource throws if the brush key can't be found.
            mIsToMusicStePage = highlighted;
            if (highlighted)
            {
                TextLabel.Foreground = this.FindResource("OrangeRedBrush") as SolidColorBrush;
            }
            else
            {
                TextLabel.Foreground = System.Windows.Media.Brushes.Black;
            }
        }

        public bool IsHighlighted()
        {
            return mIsToMusicStePage;
        }
    }
}
