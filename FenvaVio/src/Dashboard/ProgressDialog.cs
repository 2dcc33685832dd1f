/*
 * A dialog that closes with a false result when its message label is clicked.
 */
namespace Dashboard
{
    public sealed partial class ProgressDialog : BaseWindow
    {
        public ProgressDialog()
        {
            InitializeComponent();
        }

        private void OnCloseMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            DialogResult = new System.Nullable<bool>(false);
        }
    }
}
