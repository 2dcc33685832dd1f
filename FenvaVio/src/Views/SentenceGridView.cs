/*
 * Renders a DictInfo's example sentences as bordered cards. ShowSentences clears the grid and
 * deserializes the SortSentence JSON into a list. For each item, in list order, it adds a Border
 * holding the sentence above its description.
 */
namespace Views {
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using Newtonsoft.Json;
    using FenvaVio.Plug.Model.Other;
    using HtmlAgilityPack;
    using FenvaVio.Plug;
    using FenvaVio.Plug.Model.Spirit4;

    /// <summary>
    /// InterForWord_描述词典
    /// </summary>
    public sealed partial class SentenceGridView : UserControl
    {
        #region 初始化
        #region 构造函数
        public SentenceGridView()
        {
            InitializeComponent();
        }
        #endregion
        #endregion

        #region 业务逻辑
        #region 方法
        /// <summary>
        /// 显示 dictInfo内容
        /// </summary>
        public void ShowSentences(DictInfo value)
        {
            // Clearing first makes each call replace the previous cards. A null or empty
            // SortSentence leaves the grid empty.
            this.sentenceGrid.Children.Clear();//清空上一个

            if (!string.IsNullOrEmpty(value.SortSentence))
            {
                List<SortSentence> properties = JsonConvert.DeserializeObject<List<SortSentence>>(value.SortSentence);
                foreach (var item in properties)
                {
                    Border b = new Border();

                    // These are local values, so they take precedence over any setter for the same
                    // property in the lcBord style applied below.
                    b.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1AA094"));
                    b.BorderThickness = new Thickness(0.6);
                    b.CornerRadius = new CornerRadius(5);
                    b.Padding = new Thickness(10, 5, 10, 5);
                    // The right and bottom margins of 10 space the cards apart from their
                    // neighbours.
                    b.Margin = new Thickness(0, 0, 10, 10);
                    StackPanel stackPanel = new StackPanel();
                    TextBlock tb_highSentence = new TextBlock();
                    tb_highSentence.Text = item.Sentence;

                    TextBlock tb_desc = new TextBlock();
                    tb_desc.Text = item.Desc;

                    stackPanel.Children.Add(tb_highSentence);
                    stackPanel.Children.Add(tb_desc);
                    b.Child = stackPanel;
                    // FindResource throws if no resource named "lcBord" is found from this control
                    // upward. Only properties not set locally above take their value from the
                    // style.
                    b.Style = FindResource("lcBord") as Style;

                    this.sentenceGrid.Children.Add(b);

                }
            }
        }
        #endregion
        #endregion
    }
}
