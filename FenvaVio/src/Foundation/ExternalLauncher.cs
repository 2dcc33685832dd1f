/*
 * Hands outside content to the program's players: Play gives a sound address to the program's
 * sound player (the one the main window registers, else a new one); aim shows a picture that the
 * server keeps under a file name, from the LocalApiHost image address, or a picture stored under
 * qrImg\ in the program's viewer; LoadImage uploads a picked picture to the server, which then keeps
 * it under its file name.
 */
using System.Configuration;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;

public static class ExternalLauncher
{
    public static void Play(DependencyObject owner, string url)
    {
        (AppHost.hhv().hhw() ?? new SoundPlayer()).Play(url, null);
    }

    public static void aim(DependencyObject owner, string fileName, Image image)
    {
        AvatarLoader.LoadImageSource(owner, ConfigurationManager.AppSettings["LocalApiHost"] + "/Image/Show?FileName=" + fileName, image, string.Empty);
    }

    /// <summary>Shows the picture stored under qrImg\ as fileName in the program's zoomable viewer.</summary>
    public static void aim(DependencyObject owner, string fileName)
    {
        Dashboard.ZoomableImageView view = new Dashboard.ZoomableImageView();
        view.Owner = Window.GetWindow(owner);
        view.Show();
        view.ShowImage(FileHelper.LoadBitmapImage(FileHelper.EnsureDirectory("qrImg") + "\\" + fileName));
    }

    /// <summary>
    /// Uploads the picture at path to the program's server under its file name (the name that
    /// /Image/Show?FileName= serves); throws with the server's text when the upload fails.
    /// </summary>
    public static void LoadImage(string path)
    {
        object reply = ApiClient.Post("上传图片", new { FileName = Path.GetFileName(path), FileData = FileEncoder.avl(path) });
        if (!(reply is JObject))
        {
            throw new WebException(reply as string);
        }
    }
}
