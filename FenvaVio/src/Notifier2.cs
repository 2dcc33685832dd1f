/*
 * Reads and writes single values in a text settings file under the current directory, finding
 * entries with a regular expression built around the key. Reading returns the first capture group
 * of the first match, or an empty string when nothing matches. Writing replaces the captured text
 * in place when the key exists. Otherwise it inserts a new line before a marker line, or at the
 * end of the file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// 读写配置文件中的键值
/// </summary>
public sealed class Notifier2
{
    /// <summary>
    /// Fixed once when the type is initialized, so later changes to the current directory do not
    /// move the file.
    /// </summary>
    private static string settingsPath = string.Concat(Directory.GetCurrentDirectory(), ResourceStrings.Get(-712774789));

    /// <summary>
    /// 读取配置值，不存在时返回空字符串
    /// </summary>
    public static string ReadSetting(string key)
    {
        string content = File.ReadAllText(settingsPath, Encoding.UTF8);
        Regex regex = new Regex(ResourceStrings.Get(-712774810) + key + ResourceStrings.Get(-712775017));
        string result;
        if (regex.IsMatch(content))
        {
            // Only the first match counts, even if the key appears several times.
            result = regex.Match(content).Groups[1].Value;
        }
        else
        {
            result = string.Empty;
        }
        return result;
    }

    /// <summary>
    /// 写入配置值，不存在时追加
    /// </summary>
    public static void WriteSetting(string key, string value)
    {
        string content = File.ReadAllText(settingsPath, Encoding.UTF8);
        Regex regex = new Regex(ResourceStrings.Get(-712774810) + key + ResourceStrings.Get(-712775017));
        Match match;
        if (!regex.IsMatch(content))
        {
            AppendSetting(key, value);
        }
        else
        {
            match = regex.Match(content);
            // Removing and then inserting at the same index replaces just the captured value. For
            // example, a captured "5" replaced by "12" shifts the rest of the file by one
            // character and leaves it otherwise unchanged.
            content = content.Remove(match.Groups[1].Index, match.Groups[1].Length);
            content = content.Insert(match.Groups[1].Index, value);
            File.WriteAllText(settingsPath, content);
        }
    }

    /// <summary>
    /// 追加一个配置项
    /// </summary>
    public static void AppendSetting(string key, string value)
    {
        List<string> lines = File.ReadAllLines(settingsPath, Encoding.UTF8).ToList();
        int index = 0;
        // Index ends at the first line whose trimmed text equals the marker. If there is no
        // marker, it equals the line count and the insert appends. A marker on the third line
        // gives index 2, so the new entry goes directly above it.
        foreach (string line in lines)
        {
            if (line.Trim() == ResourceStrings.Get(-712774977))
            {
                break;
            }
            index++;
        }
        // The built line passes through string.Format with no arguments, so key and value must not
        // contain braces.
        lines.Insert(index, string.Format(ResourceStrings.Get(-712775004) + key + ResourceStrings.Get(-712774953) + value + ResourceStrings.Get(-712774969), new object[0]));
        File.WriteAllLines(settingsPath, lines.ToArray(), Encoding.UTF8);
    }

    public static void aoj(string key, string value) { WriteSetting(key, value); }
}
