// Stand-in for Gma.QrCodeNet's picture renderer (not served here): draws the modules that the
// QRCoder-backed encoder gives; only the members the payment QR dialog calls are here.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    public enum QuietZoneModules { Zero = 0, Two = 2, Four = 4 }

    public sealed class FixedModuleSize
    {
        public FixedModuleSize(int moduleSize, QuietZoneModules quietZone)
        {
            ModuleSize = moduleSize;
            QuietZone = quietZone;
        }

        public int ModuleSize { get; }
        public QuietZoneModules QuietZone { get; }
    }

    public sealed class GraphicsRenderer
    {
        private readonly FixedModuleSize size;

        public GraphicsRenderer(FixedModuleSize size) { this.size = size; }

        /// <summary>Writes the code, dark on white with its quiet zone, as a picture in the given format.</summary>
        public void WriteToStream(BitMatrix matrix, ImageFormat format, Stream stream)
        {
            int quiet = (int)size.QuietZone;
            int pixels = (matrix.Width + 2 * quiet) * size.ModuleSize;
            using (Bitmap bitmap = new Bitmap(pixels, pixels))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                for (int y = 0; y < matrix.Width; y++)
                    for (int x = 0; x < matrix.Width; x++)
                        if (matrix[x, y])
                            graphics.FillRectangle(Brushes.Black, (x + quiet) * size.ModuleSize, (y + quiet) * size.ModuleSize, size.ModuleSize, size.ModuleSize);
                bitmap.Save(stream, format);
            }
        }
    }
}
