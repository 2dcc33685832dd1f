/*
 * The program's hidden-string look-up. The code hides its own strings behind numbered keys
 * and ships no table for them, so the look-up gives the key itself back as text ("-712782107").
 * Nothing is decoded here. StringTable, ResourceStrings and StringDecoder are the same look-up
 * under the other names the code calls it by.
 */
public static class Localizer
{
    public static string ut(int key)
    {
        return key.ToString();
    }

    public static string GetString(int key) { return ut(key); }
}

public static class StringTable
{
    public static string ut(int key) { return Localizer.ut(key); }

    public static string Get(int key) { return Localizer.ut(key); }
}

public static class ResourceStrings
{
    public static string Get(int key) { return Localizer.ut(key); }

    public static string ut(int key) { return Localizer.ut(key); }
}

public static class StringDecoder
{
    public static string ut(int key) { return Localizer.ut(key); }
}

/// <summary>
/// The program's second string table, looked up by name ("MyLibsEditDiaTitle"). Its texts are not
/// in the repo either, so like the look-up above it gives the name itself back as text.
/// </summary>
public static class Localization
{
    public static string GetLang(string name)
    {
        return name;
    }
}

/// <summary>
/// A hidden string that the code names as a constant; like the look-up, it gives its own name
/// back as text.
/// </summary>
public static class Ioo111oIoIoi
{
    public static readonly string l11l1l1iiII1 = "l11l1l1iiII1";
}
