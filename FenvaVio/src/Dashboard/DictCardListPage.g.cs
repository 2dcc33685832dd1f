using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Other;

namespace Dashboard {

    public sealed partial class DictCardListPage : System.Windows.Controls.Page {

        public DictCardListPage() {
            InitializeComponent();
        }

        private void OnPageLoaded(object sender, RoutedEventArgs e) {
            foreach (DictCardControl card in itemPanel.Children) {
                card.SubscribeButtonClick(new OnButtonClick(OnCardButtonClick));
            }
            RefreshCards();
        }

        private void OnCardButtonClick(object sender, string action) {
            SortContext context = new SortContext();
            context.sourceCard = sender as DictCardControl;
            if (action == Localizer.GetString(-712772156)) {
                DictCardView swapCard = AppHost.GetInstance().GetUserData().dictCard
                    .Where(context.IsDescendingCandidate)
                    .OrderByDescending<DictCardView, int>(SortCache.sortKeySelector.GetDescendingKey)
                    .FirstOrDefault();
                if (swapCard == null) {
                    return;
                }
                int sort = swapCard.sort;
                swapCard.sort = context.sourceCard.GetCard().sort;
                context.sourceCard.GetCard().sort = sort;
                RefreshCards();
            } else if (action == Localizer.GetString(-712772103)) {
                DictCardView swapCard = AppHost.GetInstance().GetUserData().dictCard
                    .Where(context.IsAscendingCandidate)
                    .OrderBy<DictCardView, int>(SortCache.sortKeySelector.GetAscendingKey)
                    .FirstOrDefault();
                if (swapCard == null) {
                    return;
                }
                int sort = swapCard.sort;
                swapCard.sort = context.sourceCard.GetCard().sort;
                context.sourceCard.GetCard().sort = sort;
                RefreshCards();
            }
        }

        private void RefreshCards() {
            AppHost.GetInstance().GetUserData().dictCard.Sort();
            int index = 0;
            foreach (DictCardControl card in itemPanel.Children) {
                DictCardView view = AppHost.GetInstance().GetUserData().dictCard[index];
                card.LoadCard(view);
                index++;
            }
        }

        private sealed partial class SortCache {
            public static readonly SortCache sortKeySelector = new SortCache();
            public int GetDescendingKey(DictCardView card) { return card.sort; }
            public int GetAscendingKey(DictCardView card) { return card.sort; }
        }

        private sealed partial class SortContext {
            public DictCardControl sourceCard;
            /// <summary>The cards above the source card (lower sort), the nearest of which it swaps with on the first button.</summary>
            public bool IsDescendingCandidate(DictCardView card) { return card.sort < sourceCard.GetCard().sort; }
            /// <summary>The cards below the source card (higher sort), for the second button.</summary>
            public bool IsAscendingCandidate(DictCardView card) { return card.sort > sourceCard.GetCard().sort; }
        }
    }
}
