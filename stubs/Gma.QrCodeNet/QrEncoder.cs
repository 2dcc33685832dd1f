// Stand-in for Gma.QrCodeNet's encoder (not served here): QRCoder does the encoding; only the
// members the payment QR dialog calls are here.
using System;
using QRCoder;
using QRCoder.Exceptions;

namespace Gma.QrCodeNet.Encoding
{
    public enum ErrorCorrectionLevel { L, M, Q, H }

    /// <summary>The dark (true) and light modules of a code, without its quiet zone.</summary>
    public sealed class BitMatrix
    {
        private readonly bool[,] modules;

        public BitMatrix(bool[,] modules) { this.modules = modules; }

        public int Width { get { return modules.GetLength(0); } }

        public bool this[int x, int y] { get { return modules[x, y]; } }
    }

    public sealed class QrCode
    {
        public BitMatrix Matrix { get; internal set; }
    }

    public sealed class QrEncoder
    {
        private readonly ErrorCorrectionLevel level;

        public QrEncoder(ErrorCorrectionLevel level) { this.level = level; }

        /// <summary>Encodes the text; false when it does not fit in a QR code.</summary>
        public bool TryEncode(string content, out QrCode qrCode)
        {
            qrCode = new QrCode();
            QRCodeData data;
            try
            {
                using (QRCodeGenerator generator = new QRCodeGenerator())
                {
                    data = generator.CreateQrCode(content, (QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCodeGenerator.ECCLevel), level.ToString()));
                }
            }
            catch (DataTooLongException)
            {
                return false;
            }
            using (data)
            {
                // QRCoder's matrix carries a quiet zone; the code itself is 21 + 4 per version above 1.
                int size = 21 + 4 * (data.Version - 1);
                int offset = (data.ModuleMatrix.Count - size) / 2;
                bool[,] modules = new bool[size, size];
                for (int y = 0; y < size; y++)
                    for (int x = 0; x < size; x++)
                        modules[x, y] = data.ModuleMatrix[offset + y][offset + x];
                qrCode.Matrix = new BitMatrix(modules);
            }
            return true;
        }
    }
}
