/*
 * Hands outside content to the program's players: Play gives a sound address to the program's
 * sound player (the one the main window registers, else a new one).
 */
using System.Windows;

public static class ExternalLauncher
{
    public static void Play(DependencyObject owner, string url)
    {
        (AppHost.hhv().hhw() ?? new SoundPlayer()).Play(url, null);
    }
}
