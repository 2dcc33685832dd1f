/*
 * Shows an image from a URL in either a Border background or an Image control, preferring a copy
 * cached on disk. An empty URL shows the default image at once, and so does an existing cache
 * file. Otherwise a state object holding the target control and both paths is passed to
 * UiDispatcher.Async together with its download and apply methods. Both public methods follow the
 * same steps and differ only in the property they set.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FenvaVio.Plug;

/// <summary>
/// 加载并缓存头像图片
/// </summary>
public sealed partial class AvatarLoader
{
    /// <summary>
    /// 设置边框背景图片，本地没有缓存时后台下载
    /// </summary>
    public static void LoadBorderBackground(DependencyObject owner, string url, Border border, string defaultImage)
    {
        var state = new BorderLoadState();
        state.sourceUrl = url;
        state.border = border;
        state.fallbackUri = defaultImage;
        // The cache folder sits under the current directory and is created on each call if
        // missing, so the cache path always points into an existing folder.
        string folder = Directory.GetCurrentDirectory() + ResourceStrings.Get(-712774736);
        if (!Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
        // Only an exact empty string selects the default image. The default may be a relative or
        // an absolute URI.
        if (state.sourceUrl == string.Empty)
        {
            state.border.Background = new ImageBrush(new BitmapImage(new Uri(state.fallbackUri, UriKind.RelativeOrAbsolute)));
        }
        else
        {
            // Only the URL's file name forms the cache name, so paths such as a/face.png and
            // b/face.png share one cache file.
            state.cachePath = folder + ResourceStrings.Get(-712775994) + Path.GetFileName(state.sourceUrl);
            if (File.Exists(state.cachePath))
            {
                // A cached file that fails to load is ignored here, and the border keeps its
                // current background.
                try
                {
                    state.border.Background = new ImageBrush(new BitmapImage(new Uri(state.cachePath, UriKind.Absolute)));
                }
                catch
                {
                }
            }
            else
            {
                // The owner and both methods of the state object are handed over, so the border is
                // filled later rather than during this call.
                UiDispatcher.Async(owner, new CallBack(state.DownloadImage), new CallBack(state.ApplyImage));
            }
        }
    }

    /// <summary>
    /// 设置图片控件的图片，本地没有缓存时后台下载
    /// </summary>
    public static void LoadImageSource(DependencyObject owner, string url, Image image, string defaultImage)
    {
        var state = new ImageLoadState();
        state.sourceUrl = url;
        state.image = image;
        state.fallbackUri = defaultImage;
        string folder = Directory.GetCurrentDirectory() + ResourceStrings.Get(-712774736);
        if (!Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
        if (state.sourceUrl == string.Empty)
        {
            state.image.Source = new BitmapImage(new Uri(state.fallbackUri, UriKind.RelativeOrAbsolute));
        }
        else
        {
            state.cachePath = folder + ResourceStrings.Get(-712775994) + Path.GetFileName(state.sourceUrl);
            if (File.Exists(state.cachePath))
            {
                // Unlike the border version, an error while loading the cached file propagates to
                // the caller.
                state.image.Source = new BitmapImage(new Uri(state.cachePath, UriKind.Absolute));
            }
            else
            {
                UiDispatcher.Async(owner, new CallBack(state.DownloadImage), new CallBack(state.ApplyImage));
            }
        }
    }

    private sealed partial class BorderLoadState
    {
        public string sourceUrl;
        /// <summary>
        /// Set only when the source URL is non-empty.
        /// </summary>
        public string cachePath;
        public Border border;
        public string fallbackUri;

        public void DownloadImage()
        {
            Download(sourceUrl, cachePath);
        }

        public void ApplyImage()
        {
            border.Background = new ImageBrush(Load(cachePath, fallbackUri));
        }
    }

    private sealed partial class ImageLoadState
    {
        public string sourceUrl;
        public string cachePath;
        public Image image;
        public string fallbackUri;

        public void DownloadImage()
        {
            Download(sourceUrl, cachePath);
        }

        public void ApplyImage()
        {
            image.Source = Load(cachePath, fallbackUri);
        }
    }

    public static void ant(DependencyObject owner, string url, Border border, string defaultImage) { LoadBorderBackground(owner, url, border, defaultImage); }

    public static void LoadImage(DependencyObject owner, string url, Border border, string defaultImage) { LoadBorderBackground(owner, url, border, defaultImage); }

    /// <summary>Downloads url into cachePath; a failed download leaves no file behind.</summary>
    private static void Download(string url, string cachePath)
    {
        try
        {
            using (var client = new System.Net.WebClient())
            {
                client.DownloadFile(url, cachePath);
            }
        }
        catch
        {
            File.Delete(cachePath);
        }
    }

    /// <summary>The cached picture, or the default one when the download failed.</summary>
    private static BitmapImage Load(string cachePath, string fallbackUri)
    {
        if (!File.Exists(cachePath))
        {
            return new BitmapImage(new Uri(fallbackUri, UriKind.RelativeOrAbsolute));
        }
        var bitmap = new BitmapImage();
        bitmap.BeginInit();
        bitmap.CacheOption = BitmapCacheOption.OnLoad;
        bitmap.UriSource = new Uri(cachePath, UriKind.Absolute);
        bitmap.EndInit();
        bitmap.Freeze();
        return bitmap;
    }
}

/// <summary>Receives the addresses of the pictures found for a word.</summary>
public delegate void ImageLoadedCallback(string[] urls);

/// <summary>The same picture loader under the name the main window calls it by, and the word picture search.</summary>
public static class ImageLoader
{
    /// <summary>Looks for pictures of word in the background and hands their addresses to done, off the UI thread.</summary>
    public static void ako(string word, ImageLoadedCallback done)
    {
        UiDispatcher.Async(() => done(OnlineServices.ImageSearch.Find(word)));
    }

    public static void LoadBackground(DependencyObject owner, string url, Border border, string defaultImage) { AvatarLoader.LoadBorderBackground(owner, url, border, defaultImage); }

    public static void ant(DependencyObject owner, string url, Border border, string defaultImage) { AvatarLoader.LoadBorderBackground(owner, url, border, defaultImage); }
}
