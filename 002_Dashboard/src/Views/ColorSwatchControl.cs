using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Views
{
	public sealed class ColorSwatchControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
		internal Border SwatchBorder;

		internal TextBlock SwatchLabel;

		private bool _contentLoaded;

		public ColorSwatchControl()
		{
			InitializeComponent();
		}

		public void SetSwatchBrush(System.Windows.Media.Brush brush)
		{
			SwatchBorder.Background = brush;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!_contentLoaded)
			{
				_contentLoaded = true;
				System.Uri resourceLocator = new System.Uri(StringTable.Get(-712825310), System.UriKind.Relative);
				System.Windows.Application.LoadComponent(this, resourceLocator);
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				SwatchBorder = (Border)target;
				break;
			case 2:
				SwatchLabel = (TextBlock)target;
				break;
			default:
				_contentLoaded = true;
				break;
			}
		}
	}
}
