/// <summary>
/// Appends an error text, with its time, to the log file in the program's folder.
/// </summary>
public static class ErrorLogger
{
    private static readonly object fileLock = new object();

    public static void Log(string text)
    {
        lock (fileLock)
        {
            System.IO.File.AppendAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "error.log"),
                System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + System.Environment.NewLine);
        }
    }

    public static void awp(string text) { Log(text); }
}
