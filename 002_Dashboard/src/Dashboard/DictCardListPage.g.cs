using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Other;

namespace Dashboard {

    public sealed partial class DictCardListPage : System.Windows.Controls.Page, System.Windows.Markup.IComponentConnector {

        internal System.Windows.Controls.StackPanel itemPanel;

        private bool _contentLoaded;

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

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(Localizer.GetString(-712772120), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateHandlerDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            ((DictCardListPage)(target)).Loaded += new System.Windows.RoutedEventHandler(this.OnPageLoaded);
            return;
            case 2:
            this.itemPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            }
            this._contentLoaded = true;
        }

        private sealed partial class SortCache {
            public static readonly SortCache sortKeySelector = new SortCache();
        }

        private sealed partial class SortContext {
            public DictCardControl sourceCard;
        }
    }
}
