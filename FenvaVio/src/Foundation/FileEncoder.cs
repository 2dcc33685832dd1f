/*
 * File contents as text for the web API: the profile sends its chosen avatar picture this way.
 */
using System;
using System.IO;

public static class FileEncoder
{
    /// <summary>The bytes of the file at path as Base64 text.</summary>
    public static string avl(string path) { return Convert.ToBase64String(File.ReadAllBytes(path)); }
}
