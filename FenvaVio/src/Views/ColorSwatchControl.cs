/*
 * Shows a colour sample whose background brush is set from code through SetSwatchBrush.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Views
{
	public sealed partial class ColorSwatchControl : System.Windows.Controls.UserControl
	{
		public ColorSwatchControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The brush is assigned as given, so null clears the background.
		/// </summary>
		public void SetSwatchBrush(System.Windows.Media.Brush brush)
		{
			SwatchBorder.Background = brush;
		}
	}
}
