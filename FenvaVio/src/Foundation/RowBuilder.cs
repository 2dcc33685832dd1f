/*
 * Builds the drawing editor's content ({instruction, coloring}) from a dictionary entry: the
 * phonetics and then one paragraph per meaning as the rich text (XAML text, the form the editor's
 * rich text box is saved in), and no blocks on the canvas.
 * An instance builds the item layout that SearchResultView draws ({elements: [...]}, each element
 * with its type, place and size under the keys that view reads): a frame, then texts from the top
 * down, each as high as its text wraps to in its font and width.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Text;
using System.Windows;
using System.Windows.Media;
using FenvaVio.Plug.Model.Other;
using Newtonsoft.Json.Linq;

public sealed class RowBuilder
{
    private readonly JArray elements = new JArray();

    private double top;

    /// <summary>The frame of the content, width by height, behind the other elements.</summary>
    public void AddCYAreaProp(double width, double height)
    {
        elements.Add(Element(Localizer.ut(-712771529), 0, 0, width, height));
    }

    /// <summary>Leaves a gap of height above the next element.</summary>
    public RowBuilder AddCYSpaceProp(double height)
    {
        top += height;
        return this;
    }

    public RowBuilder AddCYAreaProp(double height) { return AddCYSpaceProp(height); }

    /// <summary>A text at left under the elements before it, width wide and as high as it wraps to.</summary>
    public RowBuilder AddCYTextProp(string text, int size, string font, int left, int width, bool bold)
    {
        FormattedText measured = new FormattedText(text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
            new Typeface(new FontFamily(font), FontStyles.Normal, bold ? FontWeights.Bold : FontWeights.Normal, FontStretches.Normal),
            size, Brushes.Black, 1.0);
        measured.MaxTextWidth = width;
        JObject element = Element("text", left, top, width, measured.Height);
        element.Add(Localizer.ut(-712776544), text);
        element.Add(Localizer.ut(-712776527), size);
        element.Add(Localizer.ut(-712776497), "#000000");
        element.Add(Localizer.ut(-712776485), (int)TextAlignment.Left);
        element.Add(Localizer.ut(-712776679), bold);
        elements.Add(element);
        top += measured.Height;
        return this;
    }

    public RowBuilder AddCYTitleProp(string text, int size, string font, int left, int width, bool bold) { return AddCYTextProp(text, size, font, left, width, bold); }

    public JObject ToJObject()
    {
        JObject content = new JObject();
        content.Add(Localizer.ut(-712776660), elements);
        return content;
    }

    private static JObject Element(string type, double left, double top, double width, double height)
    {
        JObject element = new JObject();
        element.Add(Localizer.ut(-712776323), type);
        element.Add(Localizer.ut(-712776572), left);
        element.Add(Localizer.ut(-712776513), top);
        element.Add(Localizer.ut(-712776349), width);
        element.Add(Localizer.ut(-712776553), height);
        return element;
    }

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
