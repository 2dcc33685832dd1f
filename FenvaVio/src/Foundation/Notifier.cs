/*
 * The message helpers the screens call: show a message, or ask and get yes or no. Notifier and
 * MessageHelper are both the program's message box (Dashboard.MessageBoxHelper) under other names.
 */
using Dashboard;

public static class Notifier
{
    public static void Show(string text) { MessageBoxHelper.ShowMessage(text); }
    public static void bqw(string text) { MessageBoxHelper.ShowMessage(text); }
    public static void Notice(string text) { MessageBoxHelper.ShowMessage(text); }
    public static bool hkl(string text) { return MessageBoxHelper.ConfirmMessage(text); }
}

public static class MessageHelper
{
    public static void bqw(string text) { MessageBoxHelper.ShowMessage(text); }
    public static void ShowError(string text) { MessageBoxHelper.ShowMessage(text); }
    public static void Warning(string text) { MessageBoxHelper.ShowMessage(text); }
    public static void Info(string text) { MessageBoxHelper.ShowMessage(text); }
    public static void ShowToastTips(string text) { MessageBoxHelper.ShowMessage(text); }
    public static bool hkl(string text) { return MessageBoxHelper.ConfirmMessage(text); }
}
