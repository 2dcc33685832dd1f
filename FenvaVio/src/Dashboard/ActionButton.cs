/*
 * A clickable button made of a border holding an optional image and a text. Its dependency
 * properties copy their values into those named parts, both in the CLR setters and in change
 * callbacks, so values set from XAML or bindings also take effect. Mouse handlers attached on
 * Loaded dim the control while it is pressed or hovered. On mouse-up, if the control is enabled,
 * they raise Clicked, whose handler list is kept in a delegate field updated without locks.
 */
#pragma warning disable 1591
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Dashboard
{
	public partial class ActionButton : UserControl
	{
		/// <summary>
		/// SetValue from XAML or a binding skips the CLR setter, so this callback is what keeps
		/// textBlock in step in that case.
		/// </summary>
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register(Localizer.ut(-712776344), typeof(string), typeof(ActionButton), new PropertyMetadata(new PropertyChangedCallback(OnTextChanged)));

		public static readonly DependencyProperty BackgroundColorProperty = DependencyProperty.Register(Localizer.ut(-712824860), typeof(Brush), typeof(ActionButton), new PropertyMetadata(new PropertyChangedCallback(OnBackgroundColorChanged)));

		/// <summary>
		/// Both this and BackgroundColor write border.Background, so whichever is set last wins;
		/// the callback casts with as ImageBrush, so any other brush type clears the background to
		/// null.
		/// </summary>
		public static readonly DependencyProperty BackgroundImageProperty = DependencyProperty.Register(Localizer.ut(-712825070), typeof(Brush), typeof(ActionButton), new PropertyMetadata(new PropertyChangedCallback(OnBackgroundImageChanged)));

		public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(Localizer.ut(-712825032), typeof(CornerRadius), typeof(ActionButton), new PropertyMetadata(new PropertyChangedCallback(OnCornerRadiusChanged)));

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int index;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string tag;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EventHandler clicked;

		public string Text
		{
			get
			{
				string result = (string)GetValue(TextProperty);
				return result;
			}
			set
			{
				textBlock.Text = value;
				SetValue(TextProperty, value);
			}
		}

		public Brush BackgroundColor
		{
			set
			{
				border.Background = value;
				SetValue(BackgroundColorProperty, value);
			}
		}

		public Brush BackgroundImage
		{
			set
			{
				border.Background = value;
				SetValue(BackgroundImageProperty, value);
			}
		}

		public CornerRadius CornerRadius
		{
			set
			{
				border.CornerRadius = value;
				SetValue(CornerRadiusProperty, value);
			}
		}

		/// <summary>
		/// The getter always returns an empty string. The setter loads the bitmap from a relative
		/// or absolute Uri, which throws on null or unparsable text, then shows the image and adds
		/// a 3-unit right margin to the text.
		/// </summary>
		public string ImageSource
		{
			get
			{
				return string.Empty;
			}
			set
			{
				image.Source = new BitmapImage(new Uri(value, UriKind.RelativeOrAbsolute));
				image.Visibility = Visibility.Visible;
				textBlock.Margin = new Thickness(0.0, 0.0, 3.0, 0.0);
			}
		}

		/// <summary>
		/// The getter always returns 0, and only the setter has an effect.
		/// </summary>
		public int ImageWidth
		{
			get
			{
				return 0;
			}
			set
			{
				image.Width = value;
			}
		}

		public ActionButton()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Subscriptions go through the compare-and-swap loops below instead of a
		/// compiler-generated event field.
		/// </summary>
		public event EventHandler Clicked
		{
			add
			{
				AddClicked(value);
			}
			remove
			{
				RemoveClicked(value);
			}
		}

		/// <summary>
		/// The name xaml uses (Click="..."): the same event as Clicked.
		/// </summary>
		public event EventHandler Click { add { Clicked += value; } remove { Clicked -= value; } }

		private static void OnTextChanged(DependencyObject A_0, DependencyPropertyChangedEventArgs A_1)
		{
			ActionButton val = A_0 as ActionButton;
			bool flag = val != null;
			if (flag)
			{
				val.textBlock.Text = Convert.ToString(A_1.NewValue);
			}
		}

		private static void OnBackgroundColorChanged(DependencyObject A_0, DependencyPropertyChangedEventArgs A_1)
		{
			ActionButton val = A_0 as ActionButton;
			bool flag = val != null;
			if (flag)
			{
				val.border.Background = (A_1.NewValue as Brush);
			}
		}

		private static void OnBackgroundImageChanged(DependencyObject A_0, DependencyPropertyChangedEventArgs A_1)
		{
			ActionButton val = A_0 as ActionButton;
			bool flag = val != null;
			if (flag)
			{
				val.border.Background = (A_1.NewValue as ImageBrush);
			}
		}

		private static void OnCornerRadiusChanged(DependencyObject A_0, DependencyPropertyChangedEventArgs A_1)
		{
			ActionButton val = A_0 as ActionButton;
			bool flag = val != null;
			if (flag)
			{
				val.border.CornerRadius = (CornerRadius)A_1.NewValue;
			}
		}

		/// <summary>
		/// The index and tag are kept for callers; nothing in this control reads them.
		/// </summary>
		public void SetIndex(int A_0)
		{
			index = A_0;
		}

		public int GetIndex()
		{
			return index;
		}

		public void SetTag(string A_0)
		{
			tag = A_0;
		}

		public string GetTag()
		{
			return tag;
		}

		/// <summary>
		/// Builds the combined delegate from the value read and stores it only if the field still
		/// holds that value; otherwise it retries with the newer value, so two concurrent
		/// subscriptions cannot overwrite each other.
		/// </summary>
		private void AddClicked(EventHandler A_0)
		{
			EventHandler val = clicked;
			while (true)
			{
				EventHandler val2 = (EventHandler)System.Delegate.Combine(val, A_0);
				EventHandler val3 = Interlocked.CompareExchange<EventHandler>(ref clicked, val2, val);
				if (val3 != val)
				{
					val = val3;
					continue;
				}
				break;
			}
		}

		private void RemoveClicked(EventHandler A_0)
		{
			EventHandler val = clicked;
			while (true)
			{
				// Delegate.Remove drops the last matching occurrence; removing a handler that was
				// never added leaves the list unchanged.
				EventHandler val2 = (EventHandler)System.Delegate.Remove(val, A_0);
				EventHandler val3 = Interlocked.CompareExchange<EventHandler>(ref clicked, val2, val);
				if (val3 != val)
				{
					val = val3;
					continue;
				}
				break;
			}
		}

		/// <summary>
		/// Dims the border, not the control itself, so this combines with the press and hover
		/// opacity on the control: disabled and hovered shows at 0.5 × 0.8 = 0.4.
		/// </summary>
		public void SetEnabled(bool A_0)
		{
			base.IsEnabled = A_0;
			bool flag = !A_0;
			if (flag)
			{
				border.Opacity = 0.5;
			}
			else
			{
				border.Opacity = 1.0;
			}
		}

		public void gdf(bool A_0) { SetEnabled(A_0); }

		public bool GetEnabled()
		{
			bool result = base.IsEnabled;
			return result;
		}

		private void OnLoaded(object A_0, RoutedEventArgs A_1)
		{
			base.MouseDown -= HandleMouseDown;
			base.MouseUp -= HandleMouseUp;
			base.MouseDown += HandleMouseDown;
			base.MouseUp += HandleMouseUp;
		}

		/// <summary>
		/// A press dims the whole control to 0.5, and HandleMouseUp or OnMouseLeave restores it.
		/// </summary>
		private void HandleMouseDown(object A_0, MouseButtonEventArgs A_1)
		{
			base.Opacity = 0.5;
		}

		protected void HandleMouseUp(object A_0, MouseButtonEventArgs A_1)
		{
			// Clicked fires on release, not on press, and only while IsEnabled; the mouse-up
			// sender and args are passed through unchanged.
			bool flag = !base.IsEnabled;
			if (!flag)
			{
				base.Opacity = 1.0;
				bool flag2 = clicked != null;
				if (flag2)
				{
					clicked(A_0, A_1);
				}
			}
		}

		protected override void OnMouseEnter(MouseEventArgs A_0)
		{
			base.OnMouseEnter(A_0);
			base.Opacity = 0.8;
		}

		/// <summary>
		/// Leaving also undoes a press dim, so pressing and then dragging out ends at full opacity
		/// with no click raised.
		/// </summary>
		protected override void OnMouseLeave(MouseEventArgs A_0)
		{
			base.OnMouseLeave(A_0);
			base.Opacity = 1.0;
		}
	}
}
