/*
 * Displays one Mean as a key and a value side by side, and keeps a selection flag whose only
 * visible effect is the background colour. Bind stores the Mean and copies its Key and Value into
 * the two text blocks, while SetMeaning alone stores it without touching the text.
 */
using FenvaVio.Plug.Model.Other;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dashboard
{
    public sealed partial class MeaningRowView : UserControl
    {
        public MeaningRowView()
        {
            InitializeComponent();
        }

        public void SetMeaning(Mean mean)
        {
            this.meaning = mean;
        }

        public Mean GetMeaning()
        {
            return this.meaning;
        }

        /// <summary>
        /// Selected rows get a LightSkyBlue background and unselected ones a transparent one, so
        /// the parent's colour shows through.
        /// </summary>
        public void SetSelected(bool value)
        {
            this.selected = value;
            bool isSelected = this.selected;
            if (isSelected)
            {
                this.Background = System.Windows.Media.Brushes.LightSkyBlue;
            }
            else
            {
                this.Background = System.Windows.Media.Brushes.Transparent;
            }
        }

        public bool IsSelected()
        {
            bool result = this.selected;
            return result;
        }

        /// <summary>
        /// The Mean is stored first and then dereferenced, so a null argument is kept and then
        /// throws.
        /// </summary>
        public void Bind(Mean mean)
        {
            this.SetMeaning(mean);
            this.KeyText.Text = mean.Key;
            this.ValueText.Text = mean.Value;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Mean meaning;
        private bool selected = false;
    }
}
