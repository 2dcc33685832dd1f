/*
 * Makes a QR code of the typed text (QRCoder) and writes it as a PNG file in the temp folder;
 * ImagePath is that file, which the caller reads once the dialog returns true.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using QRCoder;

namespace Dashboard
{
    public sealed partial class QrCodeGeneratorDialog : BaseWindow
    {
        public string ImagePath = string.Empty;

        public QrCodeGeneratorDialog()
        {
            InitializeComponent();
        }

        private void OnGenerateClick(object sender, EventArgs e)
        {
            string text = CodeTextBox.Text.Trim();
            if (text == string.Empty)
            {
                return;
            }
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(text, QRCodeGenerator.ECCLevel.Q))
            {
                ImagePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".png");
                File.WriteAllBytes(ImagePath, new PngByteQRCode(data).GetGraphic(10));
            }
            PreviewImage.Source = new BitmapImage(new Uri(ImagePath, UriKind.Absolute));
        }

        private void OnConfirmClick(object sender, EventArgs e)
        {
            if (ImagePath != string.Empty)
            {
                DialogResult = true;
            }
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            DialogResult = false;
        }
    }
}
