/*
 * Payment QR-code dialog. The six-argument constructor stores the URL to encode, the amount, the
 * order number and the payment type. The parameterless constructor leaves these at their defaults.
 * On load, GenerateQrCode writes the URL as a PNG to post\pcode.png under the current directory,
 * and the image is read back from that file. The amount is then shown, and WatchPayStatus starts
 * on a background thread. A click on label1 closes the dialog with a false result.
 */
namespace Views {
    using System;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Gma.QrCodeNet.Encoding;
    using Gma.QrCodeNet.Encoding.Windows.Render;
    using FenvaVio.Plug;

    /// <summary>
    /// InterForPhensent_二维码窗体
    /// </summary>
    public sealed partial class QrCodeDialog : BaseWindow
    {
        #region 初始化
        #region 字段
        string codePath = string.Empty;
        string gatherpycode = string.Empty;
        string url = string.Empty;
        /// <summary>
        /// Amount shown on load with default number formatting, e.g. 12.5 shows as "12.5".
        /// </summary>
        double aliAmout = 0;
        string autoOrderSN = string.Empty;
        bool mouseLeftIsDown = false;
        int payByAliorWechat = 0;
        #endregion
        #region 构造函数
        /// <summary>
        /// InterForPhensent_二维码窗体
        /// </summary>
        public QrCodeDialog()
        {
            InitializeComponent();
        }
        public QrCodeDialog(string codePath, string gatherpycode, string url, double aliAmout, string autoOrderSN, int payByAliorWechat)
        {
            InitializeComponent();
            this.codePath = codePath;
            this.gatherpycode = gatherpycode;
            this.url = url;
            this.aliAmout = aliAmout;
            this.autoOrderSN = autoOrderSN;
            this.payByAliorWechat = payByAliorWechat;

        }
        #endregion

        #region 交互
        #region 事件
        private void label1_MouseUp(object sender, MouseButtonEventArgs e)
        {
            mouseLeftIsDown = true;
            // Setting DialogResult closes the window and makes ShowDialog return false; it throws
            // if the window was not opened with ShowDialog.
            DialogResult = false;
        }

        /// <summary>
        /// 窗体加载完毕
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //加载AliCode图像
            string aliCodePath = GenerateQrCode();
            BitmapImage qrBitmap = new BitmapImage();
            qrBitmap.BeginInit();
            // OnLoad reads the whole file during EndInit and releases it. IgnoreImageCache stops
            // WPF from reusing an image decoded earlier from the same path, which matters because
            // every dialog overwrites the same file.
            qrBitmap.CacheOption = BitmapCacheOption.OnLoad;
            qrBitmap.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
            qrBitmap.UriSource = new Uri(aliCodePath, UriKind.Absolute);
            qrBitmap.EndInit();
            qrImage.Source = qrBitmap;

            //显示当前操作授权码场景的支付金额
            this.sizeText.Text = string.Format("应支付金额:{0}元", aliAmout);

            //异步调用
            Thread newThread = new Thread(WatchPayStatus);
            //彻底结束进程
            newThread.IsBackground = true;
            // A background thread does not keep the process running once the foreground threads
            // end.
            newThread.Start();

        }


        #endregion
        #endregion
        #endregion

        #region 业务逻辑
        #region 方法
        /// <summary>
        /// 生成二维码
        /// </summary>
        private string GenerateQrCode()
        {
            // Level L adds the least redundancy, giving the smallest matrix for a given URL.
            QrEncoder qrEncoder = new QrEncoder(Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.L);
            QrCode qrCode = new QrCode();
            qrEncoder.TryEncode(url, out qrCode);
            // Each module is drawn as 4 by 4 pixels, with a quiet zone two modules wide around the
            // code.
            GraphicsRenderer renderer = new GraphicsRenderer(new FixedModuleSize(4, Gma.QrCodeNet.Encoding.Windows.Render.QuietZoneModules.Two));

            //定义文件名及路径
            string path = Directory.GetCurrentDirectory() + @"\post\pcode.png";
            // The post folder must already exist: FileMode.Create creates or overwrites the file
            // but not its folder. The using block closes the stream before the path is returned,
            // so the image can open the file.
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                renderer.WriteToStream(qrCode.Matrix, System.Drawing.Imaging.ImageFormat.Png, stream);
            }
            return path;
        }

        void WatchPayStatus()
        {
        }
     
        #endregion
        #endregion
    }
}
