/*
 * Builds the drawing editor's content ({instruction, coloring}) from a dictionary entry: the
 * phonetics and then one paragraph per meaning as the rich text (XAML text, the form the editor's
 * rich text box is saved in), and no blocks on the canvas.
 */
using System.Collections.Generic;
using System.Security;
using System.Text;
using FenvaVio.Plug.Model.Other;
using Newtonsoft.Json.Linq;

public sealed class RowBuilder
{
    public static JObject arn(DictInfo info)
    {
        List<string> lines = new List<string>();
        string phonetic = string.Join("  ", new[] { info.PhoneticUK, info.PhoneticUS }).Trim();
        lines.Add(string.IsNullOrEmpty(phonetic) ? info.Phonetic : phonetic);
        foreach (Mean mean in info.ListMeans ?? new List<Mean>())
        {
            lines.Add((mean.Key + " " + mean.Value).Trim());
        }
        StringBuilder xaml = new StringBuilder("<Section xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xml:space=\"preserve\">");
        foreach (string line in lines)
        {
            if (!string.IsNullOrEmpty(line))
            {
                xaml.Append("<Paragraph><Run>").Append(SecurityElement.Escape(line)).Append("</Run></Paragraph>");
            }
        }
        xaml.Append("</Section>");
        JObject content = new JObject();
        content.Add("instruction", xaml.ToString());
        content.Add("coloring", new JArray());
        return content;
    }
}
