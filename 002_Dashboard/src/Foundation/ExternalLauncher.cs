/*
 * Hands outside content to the program's players: Play gives a sound address to the program's
 * sound player (the one the main window registers, else a new one); aim shows a picture of the
 * server, named by its file name, in an Image.
 */
using System.Configuration;
using System.Windows;
using System.Windows.Controls;

public static class ExternalLauncher
{
    public static void Play(DependencyObject owner, string url)
    {
        (AppHost.hhv().hhw() ?? new SoundPlayer()).Play(url, null);
    }

    public static void aim(DependencyObject owner, string file, Image image)
    {
        AvatarLoader.LoadImageSource(owner, ConfigurationManager.AppSettings["LocalApiHost"] + "/Image/Show?FileName=" + file, image, string.Empty);
    }
}
