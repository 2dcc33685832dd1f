/*
 * Runs work on a background thread and, for the two-step form, its follow-up on the owner's UI
 * thread.
 */
using System.Threading;
using System.Windows;
using FenvaVio.Plug;

public static class UiDispatcher
{
    public static void Async(ThreadStart work)
    {
        var thread = new Thread(work);
        thread.IsBackground = true;
        thread.Start();
    }

    public static void Async(DependencyObject owner, CallBack work, CallBack done)
    {
        Async(() =>
        {
            work();
            owner.Dispatcher.BeginInvoke(done);
        });
    }
}
