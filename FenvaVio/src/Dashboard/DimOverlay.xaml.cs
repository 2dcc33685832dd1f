/*
 * The dark layer that the roller window lays over the screen while one word is reviewed:
 * cwr() makes it clear, cwq() fades it in over half a second, cws() hides it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

public partial class DimOverlay : UserControl
{
	public DimOverlay()
	{
		InitializeComponent();
	}

	public void cwr()
	{
		BeginAnimation(OpacityProperty, null);
		Opacity = 0.0;
	}

	public void cwq()
	{
		BeginAnimation(OpacityProperty, new DoubleAnimation(0.0, 1.0, TimeSpan.FromSeconds(0.5)));
	}

	public void cws()
	{
		Visibility = Visibility.Hidden;
	}
}
