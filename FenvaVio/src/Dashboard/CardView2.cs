/*
 * Draws a word card on a canvas from a JSON layout when the page loads. The word comes from the
 * URL-decoded navigation parameter. A user's own layout in the spirit context wins over the shared
 * template in the resource context, and with neither the page only shows the word in a plain
 * border. LoadCard walks the layout's items and turns each one into a positioned element. Buttons
 * open their link in the browser, and clicking the title opens the example window for the same
 * word.
 */
using Chloe;
using Newtonsoft.Json.Linq;
using FenvaVio.Plug.Model.Spirit4;
using System;
using System.Linq;

namespace Dashboard
{
    public sealed partial class CardView2 : PageBase, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Current word, set on load and reused by PriceText items and the example window.
        /// </summary>
        private string word = string.Empty;

        public CardView2()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            word = ReadNavigationParam("word"); //获取传递过来的参数
            try
            {
                // If decoding throws, the failure is swallowed and the raw parameter is kept.
                word = System.Web.HttpUtility.UrlDecode(word);
            }
            catch
            {
            }

            string cardTemplate = string.Empty;

            //先查询有没有自定义单词卡片
            IQuery<WordLibraryItem> wordQuery = AppHost.Instance().SpiritContext().Query<WordLibraryItem>();
            // Only a record whose CardInfo is not null counts; an empty string still passes this
            // query and then falls through to the shared template below.
            WordLibraryItem userWord = wordQuery.Where(p => p.Word == word && p.CardInfo != null).FirstOrDefault();
            if (userWord != null)
            {
                cardTemplate = userWord.CardInfo;
            }

            //判断卡片是否为空
            if (string.IsNullOrEmpty(cardTemplate))
            {
                IQuery<FenvaVio.Plug.Model.Res.CardTemplate> query = AppHost.Instance().ResContext().Query<FenvaVio.Plug.Model.Res.CardTemplate>();

                FenvaVio.Plug.Model.Res.CardTemplate cardEntity = query.Where(p => p.Word == word).FirstOrDefault();

                if (cardEntity != null)
                {
                    cardTemplate = cardEntity.Template;
                }
            }

            if (!string.IsNullOrEmpty(cardTemplate))
            {
                // The blank-card border is hidden so it does not cover the drawn canvas;
                // JObject.Parse throws on text that is not valid JSON.
                this.CardBorder.Visibility = System.Windows.Visibility.Collapsed;

                LoadCard(JObject.Parse(cardTemplate));
            }
            else
            {
                //如果单词中没定义则显示空白模板
                this.WordText.Text = word;
                // In this branch the canvas stays empty.
                this.CardBorder.Visibility = System.Windows.Visibility.Visible;
            }
        }



        /// <summary>
        /// 加载卡片数据
        /// </summary>
        /// <param name="templateJToken"></param>
        private void LoadCard(JObject templateJToken)
        {
            // The layout must contain a cardItems array, or cardItems is null and the loop throws.
            // Items are added in array order, so later ones are drawn on top of earlier ones.
            JArray cardItems = templateJToken["cardItems"] as JArray;

            foreach (JToken jToken in cardItems)
            {

                // Each item needs a type, and types not listed in the switch are ignored. Numbers
                // are stored as text and parsed, so every key a case reads must be present or
                // ToString and Double.Parse throw.
                string type = jToken["type"].ToString();

                switch (type)
                {
                    case "UserControl":
                        //加载UserControl
                        this.Width = Double.Parse(jToken["width"].ToString());
                        this.Height = Double.Parse(jToken["height"].ToString());
                        string backgroundImageKey = ResourceStrings.Get(-712770700);
                        // A non-empty image value takes precedence over the background colour; its
                        // URI may be relative or absolute.
                        if (jToken[backgroundImageKey] != null && jToken[backgroundImageKey].ToString() != string.Empty)
                        {
                            this.ContentCanvas.Background = new System.Windows.Media.ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(jToken[backgroundImageKey].ToString(), UriKind.RelativeOrAbsolute)));
                        }
                        else if (jToken["background"] != null)
                        {
                            this.ContentCanvas.Background = GetSolidColorBrush(jToken["background"].ToString());
                        }
                        break;
                    case "Text":
                        System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
                        textBlock.Text = jToken["text"].ToString();
                        textBlock.FontSize = Double.Parse(jToken["fontSize"].ToString());
                        // Text items are always semi-bold, whatever the layout says.
                        textBlock.FontWeight = System.Windows.FontWeights.SemiBold;
                        textBlock.SetValue(System.Windows.Controls.Canvas.LeftProperty, double.Parse(jToken["left"].ToString()));
                        textBlock.SetValue(System.Windows.Controls.Canvas.TopProperty, double.Parse(jToken["top"].ToString()));
                        textBlock.Width = Double.Parse(jToken["width"].ToString());
                        textBlock.Height = Double.Parse(jToken["height"].ToString());
                        textBlock.Tag = type;

                        //设置前景色
                        textBlock.Foreground = GetSolidColorBrush(jToken["foreground"].ToString());
                        // textAlignment holds the numeric value of TextAlignment, so "0" gives
                        // Left and "2" gives Center.
                        textBlock.TextAlignment = (System.Windows.TextAlignment)Int32.Parse(jToken["textAlignment"].ToString());
                        // Background is optional and a missing key leaves the block without one,
                        // while foreground is required.
                        if (jToken["background"] != null)
                        {
                            textBlock.Background = GetSolidColorBrush(jToken["background"].ToString());
                        }

                        this.ContentCanvas.Children.Add(textBlock);
                        break;


                    case "TextWrapping":
                        System.Windows.Controls.TextBlock textBlockWrap = new System.Windows.Controls.TextBlock();
                        textBlockWrap.Text = jToken["text"].ToString();
                        textBlockWrap.SetValue(System.Windows.Controls.Canvas.LeftProperty, Double.Parse(jToken["left"].ToString()));
                        textBlockWrap.SetValue(System.Windows.Controls.Canvas.TopProperty, Double.Parse(jToken["top"].ToString()));
                        textBlockWrap.Width = Double.Parse(jToken["width"].ToString());
                        // Works like Text except that the text wraps inside the given width and
                        // the weight is not set to semi-bold.
                        textBlockWrap.TextWrapping = System.Windows.TextWrapping.Wrap;
                        textBlockWrap.Height = Double.Parse(jToken["height"].ToString());
                        textBlockWrap.FontSize = Double.Parse(jToken["fontSize"].ToString());
                        textBlockWrap.Tag = type;

                        //设置前景色
                        textBlockWrap.Foreground = GetSolidColorBrush(jToken["foreground"].ToString());
                        textBlockWrap.TextAlignment = (System.Windows.TextAlignment)Int32.Parse(jToken["textAlignment"].ToString());
                        if (jToken["background"] != null)
                        {
                            textBlockWrap.Background = GetSolidColorBrush(jToken["background"].ToString());
                        }

                        this.ContentCanvas.Children.Add(textBlockWrap);
                        break;

                    case "ProgressBar":
                        // A ProgressBar item is drawn with a SoundLabel.
                        SoundLabel cardProgressBar = new SoundLabel();
                        cardProgressBar.SetValue(System.Windows.Controls.Canvas.LeftProperty, Double.Parse(jToken["left"].ToString()));
                        cardProgressBar.SetValue(System.Windows.Controls.Canvas.TopProperty, Double.Parse(jToken["top"].ToString()));
                        cardProgressBar.Width = Double.Parse(jToken["width"].ToString());
                        cardProgressBar.Height = Double.Parse(jToken["height"].ToString());
                        cardProgressBar.Tag = type;

                        string progressValueKey = ResourceStrings.Get(-712770927);
                        // The value is applied only when its key is present and non-empty.
                        if (jToken[progressValueKey] != null && jToken[progressValueKey].ToString() != string.Empty)
                        {
                            cardProgressBar.ApplyValue(jToken[progressValueKey].ToString());
                        }

                        this.ContentCanvas.Children.Add(cardProgressBar);
                        break;
                    case "Button":
                        ClickableLabel cardButton = new ClickableLabel();
                        cardButton.SetValue(System.Windows.Controls.Canvas.LeftProperty, Double.Parse(jToken["left"].ToString()));
                        cardButton.SetValue(System.Windows.Controls.Canvas.TopProperty, Double.Parse(jToken["top"].ToString()));
                        cardButton.Width = Double.Parse(jToken["width"].ToString());
                        cardButton.Height = Double.Parse(jToken["height"].ToString());
                        // The link key is required; an empty link is allowed and makes the click
                        // handler do nothing.
                        cardButton.SetLink(jToken[ResourceStrings.Get(-712776644)].ToString());
                        cardButton.MouseDown += Button_MouseDown;
                        // FindResource throws when the ugloButton style cannot be resolved from
                        // this page or the application.
                        cardButton.Style = FindResource("ugloButton") as System.Windows.Style;
                        cardButton.Tag = type;

                        this.ContentCanvas.Children.Add(cardButton);
                        break;
                    case "PriceText":
                        System.Windows.Controls.TextBlock priceTextBlock = new System.Windows.Controls.TextBlock();
                        // PriceText shows the current word, not text from the layout, and takes no
                        // font size or colours from it.
                        priceTextBlock.Text = word;
                        priceTextBlock.SetValue(System.Windows.Controls.Canvas.LeftProperty, Double.Parse(jToken["left"].ToString()));
                        priceTextBlock.SetValue(System.Windows.Controls.Canvas.TopProperty, Double.Parse(jToken["top"].ToString()));
                        priceTextBlock.Width = Double.Parse(jToken["width"].ToString());
                        priceTextBlock.Height = Double.Parse(jToken["height"].ToString());
                        priceTextBlock.Tag = type;
                        priceTextBlock.FontWeight = System.Windows.FontWeights.SemiBold;
                        priceTextBlock.TextAlignment = (System.Windows.TextAlignment)Int32.Parse(jToken["textAlignment"].ToString());

                        this.ContentCanvas.Children.Add(priceTextBlock);
                        break;
                }
            }

            // Forces a layout pass once all children are in place.
            this.ContentCanvas.UpdateLayout();
        }
        private void Button_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ClickableLabel cardButton = sender as ClickableLabel;
            // Only the ClickableLabel instances created in LoadCard are hooked to this handler, so
            // the cast holds.
            if (string.IsNullOrEmpty(cardButton.GetLink()))
            {
                return;
            }

            AppHost.Instance().CommonCtrl().Open(cardButton.GetLink(), null);
        }


        #region 事件方法
        private System.Windows.Media.SolidColorBrush GetSolidColorBrush(string _color)
        {
            try
            {
                // Any parse failure returns null instead of throwing.
                return new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(_color));
            }
            catch
            {
                return null;
            }
        }

        private void TitleText_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The speech synthesizer is closed before a modeless example window opens for the
            // current word.
            AppHost.Instance().SpeechCtrl().CloseSpeechSynthesizer();
            WordExampleWindow exampleWindow = new WordExampleWindow(word);
            exampleWindow.Show();
        }
        #endregion
    }
}
