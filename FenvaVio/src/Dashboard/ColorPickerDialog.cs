/*
 * Hosts a ColorControlPanel in a window. When it is built with a brush, every colour change is
 * written straight into that brush, so anything painted with it updates while the user picks. The
 * close label closes it (every caller shows it modeless). A callback set through SetCallback gets each picked colour
 * as a new SolidColorBrush; one set through SetClosedCallback is called when it closes.
 */
#pragma warning disable 1591
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ColorTools;

namespace Dashboard
{
	public sealed partial class ColorPickerDialog : BaseWindow
	{
		private SolidColorBrush targetBrush = null;
		private FenvaVio.Plug.CallBackObject colorCallback = null;
		private FenvaVio.Plug.CallBackObject closedCallback = null;

		public ColorPickerDialog()
		{
			InitializeComponent();
		}

		public ColorPickerDialog(SolidColorBrush A_0)
		{
			targetBrush = A_0;
			InitializeComponent();
		}

		public ColorControlPanel GetColorPanel()
		{
			ColorControlPanel result = colorPanel;
			return result;
		}

		public void SetCallback(FenvaVio.Plug.CallBackObject callback) { colorCallback = callback; }

		/// <summary>Called once the picker has closed, with the brush it was built with.</summary>
		public void SetClosedCallback(FenvaVio.Plug.CallBackObject callback) { closedCallback = callback; }

		protected override void OnClosed(System.EventArgs e)
		{
			base.OnClosed(e);
			closedCallback?.Invoke(targetBrush);
		}

		private void OnCloseClick(object A_0, MouseButtonEventArgs A_1)
		{
			Close();
		}

		private void OnLoaded(object A_0, RoutedEventArgs A_1)
		{
			colorPanel.ColorChanged += OnColorChanged;
		}

		private void OnColorChanged(object A_0, ColorControlPanel.ColorChangedEventArgs A_1)
		{
			// With the parameterless constructor targetBrush stays null and changes are ignored
			// here; callers can still reach the panel through GetColorPanel. A frozen brush would
			// throw when its Color is set.
			bool flag = targetBrush == null;
			if (!flag)
			{
				targetBrush.Color = A_1.CurrentColor;
			}
			colorCallback?.Invoke(new SolidColorBrush(A_1.CurrentColor));
		}
	}
}
