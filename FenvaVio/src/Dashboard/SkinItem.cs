/*
 * Shows one skin choice. SkinBrush and SkinName pass straight through to the skinBorder and
 * nameText elements from the markup, so reads return whatever those elements currently hold.
 * SkinKey lives only in a field and is not displayed.
 */
namespace Dashboard
{
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Automation;
	using System.Windows.Automation.Peers;
	using System.Windows.Baml2006;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Ink;
	using System.Windows.Markup;
	using System.Windows.Media;
	using System.Windows.Media.Animation;
	using System.Windows.Media.Effects;
	using System.Windows.Media.Media3D;
	using System.Windows.Media.TextFormatting;

	/// <summary>
	/// SkinItem
	/// </summary>
	public sealed partial class SkinItem : UserControl
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string skinKey;

		public SkinItem()
		{
			InitializeComponent();
		}

		public Brush SkinBrush
		{
			get
			{
				Brush background = skinBorder.Background;
				return background;
			}
			set
			{
				skinBorder.Background = value;
			}
		}

		/// <summary>
		/// The key is only stored here, and no element shows it, so changing it leaves the tile's
		/// look unchanged.
		/// </summary>
		public string SkinKey
		{
			get
			{
				return skinKey;
			}
			set
			{
				skinKey = value;
			}
		}

		public string SkinName
		{
			get
			{
				string text = nameText.Text;
				return text;
			}
			set
			{
				nameText.Text = value;
			}
		}
	}
}
