/*
 * The option list of a TextInput, shown below it. Picking an option closes the list, shows the
 * option in the TextInput and reports it to the TextInput's TextSubmitted subscribers.
 */
using System.Windows.Controls;

namespace Dashboard
{
    public sealed partial class PopupWindow2 : BaseWindow
    {
        private readonly TextInput owner;

        public PopupWindow2(TextInput owner)
        {
            InitializeComponent();
            this.owner = owner;
            OptionList.ItemsSource = owner.Options;
        }

        private void OptionList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string sel = OptionList.SelectedItem as string;
            owner.DisplayedText = sel;
            // Closed before the report, so a dialog that the pick opens is not left under the list.
            Close();
            owner.RaiseTextSubmitted(sel);
        }
    }
}
