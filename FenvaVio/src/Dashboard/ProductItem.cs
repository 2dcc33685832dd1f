/*
 * One membership plan of the purchase dialog, as a plain card: the plan's values as the server sends
 * them and a purchase button. Paying is a billing service this program cannot reach: the purchase
 * goes to BillingStandIn, which answers unpaid, so no membership is ever granted through this card.
 */
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;

namespace Dashboard
{
    public sealed class ProductItem : UserControl
    {
        private readonly StackPanel valuePanel = new StackPanel();

        private JToken plan;

        public ProductItem()
        {
            Button buyButton = new Button { Content = "购买" };
            buyButton.Click += OnBuyClick;
            StackPanel panel = new StackPanel();
            panel.Children.Add(valuePanel);
            panel.Children.Add(buyButton);
            Content = new Border { BorderThickness = new Thickness(1), BorderBrush = System.Windows.Media.Brushes.Gray, Padding = new Thickness(5), Child = panel };
        }

        /// <summary>Shows the plan: one line for each of its values.</summary>
        public void Bind(JToken plan)
        {
            this.plan = plan;
            valuePanel.Children.Clear();
            foreach (JToken value in plan is JObject ? (System.Collections.Generic.IEnumerable<JToken>)((JObject)plan).PropertyValues() : new[] { plan })
            {
                valuePanel.Children.Add(new TextBlock { Text = value.ToString(), TextWrapping = TextWrapping.Wrap });
            }
        }

        private void OnBuyClick(object sender, RoutedEventArgs e)
        {
            if (!BillingStandIn.Pay(plan))
            {
                MessageBoxHelper.ShowMessage("未支付");
            }
        }
    }
}
