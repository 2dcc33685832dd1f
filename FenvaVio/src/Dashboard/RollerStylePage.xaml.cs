/*
 * Edits the style of the floating rollers and shows it on a preview card. OnLoaded hooks every
 * preset swatch and calls ApplyStyle, which copies AppHost.hhv().hhx().rollerStyle onto the
 * preview and the controls; only after that does it set isLoaded. Sliders, checkboxes, preset
 * swatches and the two colour pickers write back into rollerStyle, some also into the basic
 * settings. The opacity and zoom handlers also push the new value onto every open roller. The
 * background is stored either as a colour string starting with '#' or as an image file name under
 * img/telegram.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using FenvaVio.Plug;

namespace Dashboard {
    public sealed partial class RollerStylePage : Page {
        /// <summary>
        /// Stays false while ApplyStyle sets the slider values, so the zoom and corner handlers
        /// ignore the ValueChanged events that loading raises.
        /// </summary>
        bool isLoaded = false;
        public RollerStylePage() {
            InitializeComponent();
        }

        private void OnBackgroundSwatchMouseDown(object sender, MouseButtonEventArgs e)
        {
            Window w = Window.GetWindow(this);
            Point p = BackgroundSwatch.TranslatePoint(new Point(), w);
            // A new brush with the swatch's current colour goes on both the swatch and the preview
            // and is handed to the picker, so all three share one instance. The callback reads
            // brush.Color when it fires.
            SolidColorBrush brush = new SolidColorBrush(((BackgroundSwatch.Background as SolidColorBrush).Color));
            BackgroundSwatch.Background = brush;
            PreviewBorder.Background = brush;
            ColorPickerDialog color = new ColorPickerDialog(brush);
            // Subtracting the picker's size puts its bottom-right corner at the swatch's top-left:
            // with w.Left 400, p.X 50 and Width 300, the picker's Left is 150.
            color.Left = w.Left + p.X - color.Width;
            color.Top = w.Top + p.Y - color.Height;
            color.WindowStartupLocation = WindowStartupLocation.Manual;
            color.Show();
            color.SetCallback(new FenvaVio.Plug.CallBackObject((arg) =>
            {
                // The picked colour replaces the saved background, whether that was a colour or an
                // image name.
                AppHost.hhv().hhx().rollerStyle.background = ColorParser.Convert(brush.Color);
            }));

        }
        private void OnForegroundSwatchMouseDown(object sender, MouseButtonEventArgs e)
        {
            Window w = Window.GetWindow(this);
            Point p = ForegroundSwatch.TranslatePoint(new Point(), w);
            // Same pattern as the background swatch, but the shared brush goes to all three
            // preview texts and the foreground is always stored.
            SolidColorBrush brush = new SolidColorBrush(((ForegroundSwatch.Background as SolidColorBrush).Color));
            ForegroundSwatch.Background = brush;
            SampleText.Foreground = brush;
            AnswerText.Foreground = brush;
            PhoneticText.Foreground = brush;
            ColorPickerDialog color = new ColorPickerDialog(brush);
            color.Left = w.Left + p.X - color.Width;
            color.Top = w.Top + p.Y - color.Height;
            color.WindowStartupLocation = WindowStartupLocation.Manual;
            color.Show();
            color.SetCallback(new FenvaVio.Plug.CallBackObject((arg) =>
            {
                AppHost.hhv().hhx().rollerStyle.foreground = ColorParser.Convert(brush.Color);
            }));
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The foreach casts each child to Border, so SwatchPanel must contain only Borders or
            // an InvalidCastException is thrown.
            foreach (Border item in SwatchPanel.Children)
            {
                item.MouseUp += OnSwatchMouseUp;
            }
            ApplyStyle();
            // Set after ApplyStyle so the guarded handlers skip the slider events it triggers.
            isLoaded = true;
        }

        private void OnSwatchMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A preset is a Border whose TextBlock child supplies the text colour. Its background,
            // corner radius, thickness and padding are copied to the preview and then saved.
            Border border = sender as Border;
            PreviewBorder.Background = border.Background;
            SampleText.Foreground = (border.Child as TextBlock).Foreground;
            AnswerText.Foreground = (border.Child as TextBlock).Foreground;
            PhoneticText.Foreground = (border.Child as TextBlock).Foreground;
            PreviewBorder.CornerRadius = border.CornerRadius;
            PreviewBorder.BorderThickness = border.BorderThickness;
            PreviewBorder.Padding = border.Padding;
            if (border.Background is ImageBrush)
            {
                // Only the file name is kept: a source ending /img/telegram/bg2.png stores
                // bg2.png, and ApplyStyle rebuilds the pack URI from it.
                var bgUrl = System.IO.Path.GetFileName((border.Background as ImageBrush).ImageSource.ToString());
                AppHost.hhv().hhx().rollerStyle.background = bgUrl;
            }
            else if (border.Background is SolidColorBrush)
            {
                AppHost.hhv().hhx().rollerStyle.background = ColorParser.Convert((border.Background as SolidColorBrush).Color);
            }

            AppHost.hhv().hhx().rollerStyle.foreground = ColorParser.Convert((SampleText.Foreground as SolidColorBrush).Color);
            // The radius comes from the bottom-left corner and is truncated, so 6.8 is saved as 6;
            // border is true only when the left thickness is exactly 1.
            AppHost.hhv().hhx().rollerStyle.cornerRadius = (int)PreviewBorder.CornerRadius.BottomLeft;
            AppHost.hhv().hhx().rollerStyle.border = PreviewBorder.BorderThickness.Left == 1;
            // Padding is saved as "left,top,right,bottom", e.g. "10,5,10,5", which is the format
            // ApplyStyle splits back apart.
            AppHost.hhv().hhx().rollerStyle.padding = $"{PreviewBorder.Padding.Left},{PreviewBorder.Padding.Top},{PreviewBorder.Padding.Right},{PreviewBorder.Padding.Bottom}";

            AppHost.hhv().hii().RefreshRollerAnimations();
        }

        private void ApplyStyle()
        {
            // A leading '#' marks a colour; anything else is treated as an image file name under
            // img/telegram in the application's resources.
            if (AppHost.hhv().hhx().rollerStyle.background.StartsWith("#"))
            {
                PreviewBorder.Background = ColorParser.HexColorConvert(AppHost.hhv().hhx().rollerStyle.background);
            }
            else
            {
                PreviewBorder.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri($"pack://application:,,,/img/telegram/{AppHost.hhv().hhx().rollerStyle.background}", UriKind.RelativeOrAbsolute)));
            }
            SampleText.Foreground = ColorParser.HexColorConvert(AppHost.hhv().hhx().rollerStyle.foreground);
            AnswerText.Foreground = SampleText.Foreground;
            PhoneticText.Foreground = SampleText.Foreground;
            PreviewBorder.Opacity = AppHost.hhv().hhx().rollerStyle.opacity;
            PreviewScale.ScaleX = AppHost.hhv().hhx().rollerStyle.zoom;
            PreviewScale.ScaleY = AppHost.hhv().hhx().rollerStyle.zoom;
            PreviewBorder.CornerRadius = new CornerRadius(AppHost.hhv().hhx().rollerStyle.cornerRadius);
            PreviewBorder.BorderThickness = new Thickness(AppHost.hhv().hhx().rollerStyle.border ? 1 : 0);
            AnswerText.Visibility = AppHost.hhv().hhx().rollerStyle.showAnswer ? Visibility.Visible : Visibility.Collapsed;
            PhoneticText.Visibility = AppHost.hhv().hhx().rollerStyle.showPhonetic ? Visibility.Visible : Visibility.Collapsed;
            // The padding string must have four comma-separated integer parts; fewer parts or
            // decimals such as 2.5 make the indexing or int.Parse throw.
            var paddings = AppHost.hhv().hhx().rollerStyle.padding.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            PreviewBorder.Padding = new Thickness(int.Parse(paddings[0]), int.Parse(paddings[1]), int.Parse(paddings[2]), int.Parse(paddings[3]));
            // Assigning the slider values raises their ValueChanged events. While isLoaded is
            // false only the opacity handler acts, and it writes the same opacity back.
            OpacitySlider.Value = AppHost.hhv().hhx().rollerStyle.opacity;
            ZoomSlider.Value = AppHost.hhv().hhx().rollerStyle.zoom;
            CornerSlider.Value = AppHost.hhv().hhx().rollerStyle.cornerRadius;
            ShowAnswerCheck.IsChecked = AppHost.hhv().hhx().rollerStyle.showAnswer;
            ShowPhoneticCheck.IsChecked = AppHost.hhv().hhx().rollerStyle.showPhonetic;
        }

        private void OnOpacityChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // This handler is not guarded by isLoaded. The value goes to both basic.rollerOpacity
            // and rollerStyle.opacity and is applied to every roller in
            // AppHost.hhv().hii().GetRollers(), each of which must be a
            // UIElement.
            AppHost.hhv().hhx().basic.rollerOpacity = e.NewValue;
            AppHost.hhv().hhx().rollerStyle.opacity = e.NewValue;
            foreach (FenvaVio.Plug.IRoller item in AppHost.hhv().hii().GetRollers())
            {
                (item as UIElement).Opacity = e.NewValue;
            }
            PreviewBorder.Opacity = e.NewValue;
        }

        private void OnZoomChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!isLoaded) return;
            AppHost.hhv().hhx().basic.rollerScaleSize = e.NewValue;
            AppHost.hhv().hhx().rollerStyle.zoom = e.NewValue;
            foreach (ReviewPopup2 roller in AppHost.hhv().hii().GetRollers().OfType<ReviewPopup2>())
            {
                roller.zoomTransform.ScaleX = e.NewValue;
                roller.zoomTransform.ScaleY = e.NewValue;
            }
            PreviewScale.ScaleX = e.NewValue;
            PreviewScale.ScaleY = e.NewValue;
        }

        private void cornerSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!isLoaded) return;
            // The radius is stored truncated to int but previewed at full precision, so 4.7 shows
            // as 4.7 now and loads back as 4.
            AppHost.hhv().hhx().rollerStyle.cornerRadius = (int)e.NewValue;
            PreviewBorder.CornerRadius = new CornerRadius(e.NewValue);
        }

        private void OnShowAnswerClick(object sender, RoutedEventArgs e)
        {
            // IsChecked.Value assumes a two-state checkbox, since a null state would throw.
            // Show-answer is stored in both basic.isShowRollerDesc and rollerStyle.showAnswer.
            AppHost.hhv().hhx().basic.isShowRollerDesc = ShowAnswerCheck.IsChecked.Value;
            AppHost.hhv().hhx().rollerStyle.showAnswer = ShowAnswerCheck.IsChecked.Value;
            AppHost.hhv().hii().RefreshRollerAnimations();
            AnswerText.Visibility = ShowAnswerCheck.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OnShowPhoneticClick(object sender, RoutedEventArgs e)
        {
            AppHost.hhv().hhx().rollerStyle.showPhonetic = ShowPhoneticCheck.IsChecked.Value;
            AppHost.hhv().hii().RefreshRollerAnimations();
            PhoneticText.Visibility = ShowPhoneticCheck.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
