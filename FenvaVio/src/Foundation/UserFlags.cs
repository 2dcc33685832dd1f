/// <summary>
/// The program's flags, kept in Notifier2's settings file.
/// </summary>
public static class UserFlags
{
    public static string Get(string key) { return Notifier2.ReadSetting(key); }

    public static void Set(string key, string value) { Notifier2.WriteSetting(key, value); }
}

/// <summary>The text hash the DES helpers derive their key from: the MD5 of the text, as hex.</summary>
public static class Md5Helper
{
    public static string HexDigest(string text)
    {
        using (var md5 = System.Security.Cryptography.MD5.Create())
        {
            byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text));
            return System.BitConverter.ToString(hash).Replace("-", string.Empty);
        }
    }
}
