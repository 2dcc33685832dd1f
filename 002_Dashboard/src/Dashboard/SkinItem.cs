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
	public sealed class SkinItem : UserControl, IComponentConnector
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string skinKey;
		internal Border skinBorder;
		internal TextBlock nameText;
		private bool contentLoaded;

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

		/// <summary>
		/// InitializeComponent
		/// </summary>
		[DebuggerNonUserCodeAttribute()]
		[GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (contentLoaded)
			{
				return;
			}
			contentLoaded = true;
			Uri resourceLocator = new Uri(ResourceStrings.Get(-712825577), UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}

		[GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCodeAttribute()]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				skinBorder = (Border)target;
				break;
			case 2:
				nameText = (TextBlock)target;
				break;
			default:
				contentLoaded = true;
				break;
			}
		}
	}
}
