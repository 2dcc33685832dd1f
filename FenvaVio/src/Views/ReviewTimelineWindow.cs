/*
 * Shows the words added on one chosen day as a winding timeline of cards on a canvas, three cards
 * to a row, with each row running the opposite way from the one before. RenderTimeline queries
 * UserWord records whose AddTime falls within currentDate and fills in their descriptions. It then
 * places a WordCard for each word, a coloured bar between cards in the same row, and a turn image
 * at the end of each row. NextBrush supplies the colours, cycling through lineColors, and
 * colorIndex carries over from one render to the next. The Loaded handler draws the first day, and
 * the day buttons shift currentDate and redraw.
 */
namespace Views
{
    using FenvaVio.Plug.Model.Spirit4;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;

    public sealed partial class ReviewTimelineWindow : AppPageBase
    {
        /// <summary>
        /// Always a midnight value, since it starts from Date and only ever moves by whole days.
        /// </summary>
        private DateTime currentDate = DateTime.Now.Date;
        private UserWordService userWordService = new UserWordService();
        /// <summary>
        /// Starts at -1 so the first NextBrush call reads entry 0.
        /// </summary>
        private int colorIndex = -1;
        /// <summary>
        /// Nine colour strings, read in order by NextBrush and passed to ColorConverter, so each
        /// must be in a form it accepts.
        /// </summary>
        private string[] lineColors = new string[] { StringDecoder.ut(-712810286), StringDecoder.ut(-712810304), StringDecoder.ut(-712810250), StringDecoder.ut(-712810268), StringDecoder.ut(-712810470), StringDecoder.ut(-712810488), StringDecoder.ut(-712810434), StringDecoder.ut(-712810452), StringDecoder.ut(-712810462) };

        public ReviewTimelineWindow()
        {
            this.InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs args)
        {
            this.RenderTimeline();
        }

        private void RenderTimeline()
        {
            double left;
            double top;
            Rectangle leftConnector;
            int row;
            Image rightTurnImage;
            Image leftTurnImage;
            Rectangle rightConnector;
            this.DateLabel.Text = this.currentDate.ToString(StringDecoder.ut(-712810416));
            // Clearing first removes the cards, bars and images drawn for the previous day.
            this.WordCanvas.Children.Clear();
            // dayEnd is built by formatting currentDate with a decoded format and parsing the
            // result back. Together with currentDate it bounds the inclusive AddTime range used in
            // the query.
            DateTime dayEnd = DateTime.Parse(this.currentDate.ToString(StringDecoder.ut(-712810379)));
            // Sorted by AddTime so the cards follow the order in which the words were added.
            List<UserWord> query = AppHost.hhv().hio().Query<UserWord>().Where(o => (o.AddTime >= this.currentDate) && (o.AddTime <= dayEnd)).OrderBy(o => o.AddTime).ToList();
            this.userWordService.FillWordDescriptions(query);
            // Odd rows run left to right from x 150, and even rows run right to left, starting
            // under the last card of the row above.
            left = 150.0;
            top = 30.0;
            double rowHeight = 165.0;
            int index = 1;
            row = 1;
            WordCard previousCard = null;
            foreach (UserWord word in query)
            {
                Brush brush = this.NextBrush();
                WordCard card = new WordCard();
                card.SetValue(Canvas.LeftProperty, left);
                card.SetValue(Canvas.TopProperty, top);
                card.BindWord(word);
                card.SetAccentBrush(brush);
                this.WordCanvas.Children.Add(card);
                // UpdateLayout forces a measure so ActualWidth is real here; without it, the
                // widths used for alignment and spacing could be zero.
                card.UpdateLayout();
                // Example: the previous card is at x L with width w1, so the step below set left
                // to L - w1 - 100. Adding w1 - w2 gives L - 100 - w2, which puts the new card's
                // right edge 100 left of the previous card, matching the bar width. For a row's
                // first card, left still holds the x of the last card above, so their right edges
                // line up.
                if (((row % 2) == 0) && (previousCard != null))
                {
                    left += previousCard.ActualWidth - card.ActualWidth;
                    card.SetValue(Canvas.LeftProperty, left);
                }
                // The last card gets neither a bar nor a turn image.
                if (index < query.Count)
                {
                    // Every third card ends a row, so it gets a turn image toward the next row
                    // instead of a bar.
                    if ((index % 3) == 0)
                    {
                        if ((row & 1) == 0)
                        {
                            leftTurnImage = new Image();
                            leftTurnImage.Source = new BitmapImage(new Uri(StringDecoder.ut(-712809569), UriKind.RelativeOrAbsolute));
                            // Even rows end on the left, so the image sits 140 left of the card
                            // and is clamped at 0 to stay on the canvas.
                            double imageLeft = left - 140.0;
                            double imageTop = top + (card.GetCardHeight() / 2.0);
                            imageTop -= 27.0;
                            if (imageLeft < 0.0)
                            {
                                imageLeft = 0.0;
                            }
                            leftTurnImage.Width = 200.0;
                            leftTurnImage.Height = 220.0;
                            leftTurnImage.SetValue(Canvas.LeftProperty, imageLeft);
                            leftTurnImage.SetValue(Canvas.TopProperty, imageTop);
                            // A negative ZIndex keeps turn images behind the cards.
                            leftTurnImage.SetValue(Panel.ZIndexProperty, -20);
                            this.WordCanvas.Children.Add(leftTurnImage);
                        }
                        else
                        {
                            rightTurnImage = new Image();
                            rightTurnImage.Source = new BitmapImage(new Uri(StringDecoder.ut(-712809542), UriKind.RelativeOrAbsolute));
                            // Odd rows end on the right, and the image overlaps the card's right
                            // edge by 50.
                            double imageLeft = (left + card.ActualWidth) - 50.0;
                            double imageTop = (top + (card.GetCardHeight() / 2.0)) - 27.0;
                            rightTurnImage.Width = 200.0;
                            rightTurnImage.Height = 220.0;
                            rightTurnImage.SetValue(Canvas.LeftProperty, imageLeft);
                            rightTurnImage.SetValue(Canvas.TopProperty, imageTop);
                            rightTurnImage.SetValue(Panel.ZIndexProperty, -20);
                            this.WordCanvas.Children.Add(rightTurnImage);
                        }
                    }
                    else if ((row & 1) == 0)
                    {
                        // The bar uses the card's own brush and is 100 wide to fill the gap
                        // between cards; it sits on the left edge because even rows run leftwards.
                        leftConnector = new Rectangle();
                        leftConnector.Width = 100.0;
                        leftConnector.Height = 4.0;
                        leftConnector.Fill = brush;
                        double connectorLeft = left - leftConnector.Width;
                        double connectorTop = top + (card.GetCardHeight() / 2.0);
                        leftConnector.SetValue(Canvas.LeftProperty, connectorLeft);
                        leftConnector.SetValue(Canvas.TopProperty, connectorTop);
                        leftConnector.SetValue(Panel.ZIndexProperty, 20);
                        this.WordCanvas.Children.Add(leftConnector);
                    }
                    else
                    {
                        // Odd rows run rightwards, so the bar starts at the card's right edge.
                        rightConnector = new Rectangle();
                        rightConnector.Width = 100.0;
                        rightConnector.Height = 4.0;
                        rightConnector.Fill = brush;
                        double connectorLeft = left + card.ActualWidth;
                        double connectorTop = top + (card.GetCardHeight() / 2.0);
                        rightConnector.SetValue(Canvas.LeftProperty, connectorLeft);
                        rightConnector.SetValue(Canvas.TopProperty, connectorTop);
                        rightConnector.SetValue(Panel.ZIndexProperty, 20);
                        this.WordCanvas.Children.Add(rightConnector);
                    }
                }
                // After a row's third card, the row counter advances and top moves down 165. Only
                // odd rows reset left to 170; an even row keeps the last x so its first card can
                // align its right edge with the card above.
                if ((index % 3) == 0)
                {
                    row++;
                    if ((row & 1) == 0)
                    {
                        top += rowHeight;
                    }
                    else
                    {
                        top += rowHeight;
                        left = 170.0;
                    }
                }
                else if ((row & 1) == 0)
                {
                    left -= card.ActualWidth + 100.0;
                }
                else
                {
                    left += card.ActualWidth + 100.0;
                }
                previousCard = card;
                index++;
            }
            // The extra 200 leaves room for the last row's cards. When the word count is a
            // multiple of 3, top has already moved one row past the last card.
            this.WordCanvas.Height = top + 200.0;
        }

        /// <summary>
        /// Returns a new brush for the next colour, wrapping from the last entry back to the first.
        /// Because colorIndex is never reset, a redraw continues from where the previous one
        /// stopped.
        /// </summary>
        private Brush NextBrush()
        {
            this.colorIndex++;
            if (this.colorIndex > (this.lineColors.Length - 1))
            {
                this.colorIndex = 0;
            }
            Brush brush = new SolidColorBrush((System.Windows.Media.Color) System.Windows.Media.ColorConverter.ConvertFromString(this.lineColors[this.colorIndex]));
            return brush;
        }

        private void OnPreviousDay(object sender, EventArgs args)
        {
            // There is no lower limit on going back.
            this.currentDate = this.currentDate.AddDays(-1.0);
            this.RenderTimeline();
        }

        private void OnNextDay(object sender, EventArgs args)
        {
            // Forward moves stop at today, so future days are never shown.
            if (this.currentDate < DateTime.Now.Date)
            {
                this.currentDate = this.currentDate.AddDays(1.0);
                this.RenderTimeline();
            }
        }
    }
}
