/*
 * Shows a floating card popup built from a card's JSON description. GetInstance creates one shared
 * window on first use and returns it afterwards. ShowCard stores the card, clears the canvas and
 * parses the card's Content. RenderCard then walks an array of element entries and branches on
 * each entry's type field: one kind resizes the window and sets its background, and the others add
 * text blocks, a sound label, a clickable link label, or a block showing the card's name. Leaving
 * the window with the mouse notifies the registered hide callbacks and hides it, unless a one-shot
 * skip flag swallows that leave event.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Newtonsoft.Json.Linq;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Local;

namespace Dashboard
{
	public sealed partial class CardPopupWindow : BaseWindow
	{
		/// <summary>
		/// The single shared popup, reused across calls, so CurrentCard and the canvas content
		/// carry over from one ShowCard to the next.
		/// </summary>
		private static CardPopupWindow instance = null;

		/// <summary>
		/// Private so that instances come only from GetInstance.
		/// </summary>
		private CardPopupWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Raised from OnMouseLeave just before the window hides; subscribers are added and removed
		/// through the two callback methods.
		/// </summary>
		private event CallBack HideRequested;

		/// <summary>
		/// ShowCard sets this before rendering starts, because the name element in RenderCard reads
		/// CardName from it.
		/// </summary>
		private MdCardInfo CurrentCard { get; set; }

		public void RegisterHideCallback(CallBack callback)
		{
			HideRequested += callback;
		}

		public void UnregisterHideCallback(CallBack callback)
		{
			HideRequested -= callback;
		}

		public static CardPopupWindow GetInstance()
		{
			if (instance == null)
			{
				instance = new CardPopupWindow();
				// Manual startup location lets callers set Left and Top themselves instead of
				// having WPF position the window.
				instance.WindowStartupLocation = WindowStartupLocation.Manual;
			}
			return instance;
		}

		private void OnLoaded(object sender, System.Windows.RoutedEventArgs args)
		{
		}

		public void ShowCard(MdCardInfo card)
		{
			CurrentCard = card;
			// The window is reused, so the canvas is cleared first to keep elements from the
			// previous card from piling up.
			CardCanvas.Children.Clear();
			// Content must be valid JSON; a parse error propagates to the caller before anything
			// is drawn.
			JObject jSONdata = JObject.Parse(card.Content);
			RenderCard(jSONdata);
		}

		private void RenderCard(JObject json)
		{
			// Elements come from an array under one top-level key; if that key is missing or is
			// not an array, elements is null and the loop throws.
			JArray elements = json[Localizer.GetString(-712776660)] as JArray;
			foreach (JToken item in elements)
			{
				// The type string picks the branch; an entry whose type matches none of the
				// branches adds nothing.
				string elementType = item[Localizer.GetString(-712776323)].ToString();
				if (elementType == Localizer.GetString(-712771529))
				{
					// This branch describes the card itself, so it resizes the whole window rather
					// than adding a child.
					Width = double.Parse(item[Localizer.GetString(-712776349)].ToString());
					Height = double.Parse(item[Localizer.GetString(-712776553)].ToString());
					// A non-empty image path takes precedence, and the colour key is read only
					// when the image key is absent or empty.
					if (item[Localizer.GetString(-712770700)] != null && item[Localizer.GetString(-712770700)].ToString() != string.Empty)
					{
						// RelativeOrAbsolute lets the entry hold either a full URI or a relative
						// path.
						CardCanvas.Background = new ImageBrush(new BitmapImage(new Uri(item[Localizer.GetString(-712770700)].ToString(), System.UriKind.RelativeOrAbsolute)));
					}
					else if (item[Localizer.GetString(-712776456)] != null)
					{
						CardCanvas.Background = ParseBrush(item[Localizer.GetString(-712776456)].ToString());
					}
				}
				else if (elementType == Localizer.GetString(-712770657))
				{
					System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
					textBlock.Text = item[Localizer.GetString(-712776544)].ToString();
					// Numbers are parsed with double.Parse in the current culture; a missing key
					// or non-numeric text throws and stops rendering, leaving the elements added
					// so far on the canvas.
					textBlock.FontSize = double.Parse(item[Localizer.GetString(-712776527)].ToString());
					textBlock.FontWeight = FontWeights.SemiBold;
					textBlock.SetValue(Canvas.LeftProperty, double.Parse(item[Localizer.GetString(-712776572)].ToString()));
					textBlock.SetValue(Canvas.TopProperty, double.Parse(item[Localizer.GetString(-712776513)].ToString()));
					textBlock.Width = double.Parse(item[Localizer.GetString(-712776349)].ToString());
					textBlock.Height = double.Parse(item[Localizer.GetString(-712776553)].ToString());
					textBlock.Tag = elementType;
					textBlock.Foreground = ParseBrush(item[Localizer.GetString(-712776497)].ToString());
					// The integer maps straight onto the TextAlignment enum: 0 Left, 1 Right, 2
					// Center, 3 Justify.
					textBlock.TextAlignment = (TextAlignment)int.Parse(item[Localizer.GetString(-712776485)].ToString());
					if (item[Localizer.GetString(-712776456)] != null)
					{
						// ParseBrush gives null for an unparsable colour, which leaves the
						// background unset.
						textBlock.Background = ParseBrush(item[Localizer.GetString(-712776456)].ToString());
					}
					CardCanvas.Children.Add(textBlock);
				}
				else if (elementType == Localizer.GetString(-712776344))
				{
					// Built like the previous text branch, except that the font weight keeps its
					// default.
					System.Windows.Controls.TextBlock textBlock2 = new System.Windows.Controls.TextBlock();
					textBlock2.Text = item[Localizer.GetString(-712776544)].ToString();
					textBlock2.SetValue(Canvas.LeftProperty, double.Parse(item[Localizer.GetString(-712776572)].ToString()));
					textBlock2.SetValue(Canvas.TopProperty, double.Parse(item[Localizer.GetString(-712776513)].ToString()));
					textBlock2.Width = double.Parse(item[Localizer.GetString(-712776349)].ToString());
					textBlock2.Height = double.Parse(item[Localizer.GetString(-712776553)].ToString());
					textBlock2.FontSize = double.Parse(item[Localizer.GetString(-712776527)].ToString());
					textBlock2.Tag = elementType;
					textBlock2.Foreground = ParseBrush(item[Localizer.GetString(-712776497)].ToString());
					textBlock2.TextAlignment = (TextAlignment)int.Parse(item[Localizer.GetString(-712776485)].ToString());
					if (item[Localizer.GetString(-712776456)] != null)
					{
						textBlock2.Background = ParseBrush(item[Localizer.GetString(-712776456)].ToString());
					}
					CardCanvas.Children.Add(textBlock2);
				}
				else if (elementType == Localizer.GetString(-712771477))
				{
					SoundLabel soundLabel = new SoundLabel();
					soundLabel.SetValue(Canvas.LeftProperty, double.Parse(item[Localizer.GetString(-712776572)].ToString()));
					soundLabel.SetValue(Canvas.TopProperty, double.Parse(item[Localizer.GetString(-712776513)].ToString()));
					soundLabel.Width = double.Parse(item[Localizer.GetString(-712776349)].ToString());
					soundLabel.Height = double.Parse(item[Localizer.GetString(-712776553)].ToString());
					soundLabel.Tag = elementType;
					// A sound is attached only when the sound key is present and non-empty, so a
					// label can be placed without audio.
					if (item[Localizer.GetString(-712770927)] != null && item[Localizer.GetString(-712770927)].ToString() != string.Empty)
					{
						soundLabel.SetSound(item[Localizer.GetString(-712770927)].ToString());
					}
					CardCanvas.Children.Add(soundLabel);
				}
				else if (elementType == Localizer.GetString(-712776696))
				{
					ClickableLabel clickableLabel = new ClickableLabel();
					clickableLabel.SetValue(Canvas.LeftProperty, double.Parse(item[Localizer.GetString(-712776572)].ToString()));
					clickableLabel.SetValue(Canvas.TopProperty, double.Parse(item[Localizer.GetString(-712776513)].ToString()));
					clickableLabel.Width = double.Parse(item[Localizer.GetString(-712776349)].ToString());
					clickableLabel.Height = double.Parse(item[Localizer.GetString(-712776553)].ToString());
					// The link stored here is read back in OnLinkMouseDown when the label is
					// clicked.
					clickableLabel.SetLink(item[Localizer.GetString(-712776644)].ToString());
					clickableLabel.MouseDown += OnLinkMouseDown;
					// FindResource throws if the style key is not found in the resources in scope.
					clickableLabel.Style = base.FindResource(Localizer.GetString(-712808414)) as Style;
					clickableLabel.Tag = elementType;
					CardCanvas.Children.Add(clickableLabel);
				}
				else if (elementType == Localizer.GetString(-712770669))
				{
					System.Windows.Controls.TextBlock textBlock3 = new System.Windows.Controls.TextBlock();
					// The text comes from CurrentCard rather than from the JSON, so this entry
					// supplies only placement, size and alignment.
					textBlock3.Text = CurrentCard.CardName;
					textBlock3.SetValue(Canvas.LeftProperty, double.Parse(item[Localizer.GetString(-712776572)].ToString()));
					textBlock3.SetValue(Canvas.TopProperty, double.Parse(item[Localizer.GetString(-712776513)].ToString()));
					textBlock3.Width = double.Parse(item[Localizer.GetString(-712776349)].ToString());
					textBlock3.Height = double.Parse(item[Localizer.GetString(-712776553)].ToString());
					textBlock3.Tag = elementType;
					textBlock3.FontWeight = FontWeights.SemiBold;
					textBlock3.TextAlignment = (TextAlignment)int.Parse(item[Localizer.GetString(-712776485)].ToString());
					CardCanvas.Children.Add(textBlock3);
				}
			}
			// Forces a layout pass so that measured sizes are current as soon as ShowCard returns.
			CardCanvas.UpdateLayout();
		}

		private void OnLinkMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
		{
			ClickableLabel clickableLabel = sender as ClickableLabel;
			// A label without a link does nothing; otherwise the link goes to the host's link
			// handler.
			if (string.IsNullOrEmpty(clickableLabel.GetLink()))
			{
				return;
			}
			AppHost.Instance().GetLinkHandler().Open(clickableLabel.GetLink(), null);
		}

		protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs args)
		{
			base.OnMouseLeave(args);
			// The flag is one-shot: it swallows a single leave event and resets itself, so the
			// next leave hides normally.
			if (skipMouseLeave)
			{
				skipMouseLeave = false;
				return;
			}

			// The callbacks run before Hide, while the window is still visible.
			if (HideRequested != null)
			{
				HideRequested();
			}
			Hide();
		}

		private SolidColorBrush ParseBrush(string color)
		{
			try
			{
				// ColorConverter accepts forms such as "#FF0000" or a named colour; any failure,
				// including a null input, lands in the catch and the method returns null.
				SolidColorBrush result = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color.Replace(Localizer.GetString(-712777092), string.Empty)));
				return result;
			}
			catch
			{
			}
			return null;
		}
	}
}
