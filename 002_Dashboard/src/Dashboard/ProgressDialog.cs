/*
 * A dialog that closes with a false result when its message label is clicked, and builds a
 * SkinViewModel from AppPaths.hiz() when created.
 */
namespace Dashboard
{
    public sealed partial class ProgressDialog : BaseWindow
    {
        private SkinViewModel viewModel = new SkinViewModel(AppPaths.hiz());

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
