/*
 * A drop-down list window: shows each item by its drop text, and a pick closes the window and
 * hands the item to the callback set through SetCallBack.
 */
using System.Windows.Controls;
using FenvaVio.Plug;

namespace Dashboard
{
    public sealed partial class DropItemWindow : BaseWindow
    {
        private CallBackObject callBack;

        public DropItemWindow(IDropItem[] items)
        {
            InitializeComponent();
            foreach (IDropItem item in items)
            {
                ItemList.Items.Add(new ListBoxItem { Content = item.GetDropText(), Tag = item });
            }
        }

        public void SetCallBack(CallBackObject callBack)
        {
            this.callBack = callBack;
        }

        private void ItemList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBoxItem picked = ItemList.SelectedItem as ListBoxItem;
            Close();
            if (callBack != null)
            {
                callBack(picked.Tag);
            }
        }
    }
}
