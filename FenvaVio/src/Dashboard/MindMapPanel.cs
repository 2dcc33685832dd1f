/*
 * A mind map of a JSON object on a canvas: each property (and each array element) is a node, laid
 * out one per line from the centre point, indented by its depth; a property holding a plain value
 * shows "name: value". Read-only maps show their nodes as text, others as editable boxes.
 */
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;

namespace Dashboard
{
    public sealed class MindMapOptions
    {
    }

    public sealed class MindMapPanel : Canvas
    {
        private const double Indent = 120, LineHeight = 24;

        private bool readOnly;

        private Point center;

        private int line;

        public void SetReadOnly(bool value)
        {
            readOnly = value;
        }

        public void SetCenter(Point value)
        {
            center = value;
        }

        public void Render(JObject data, MindMapOptions options)
        {
            Children.Clear();
            line = 0;
            AddNode(null, data, -1);
        }

        private void AddNode(string name, JToken value, int depth)
        {
            if (value is JValue)
            {
                name = name == null ? value.ToString() : name + ": " + value;
            }
            if (name != null)
            {
                UIElement node = readOnly ? (UIElement)new TextBlock { Text = name } : new TextBox { Text = name };
                SetLeft(node, center.X + depth * Indent);
                SetTop(node, center.Y + line++ * LineHeight);
                Children.Add(node);
            }
            if (!(value is JValue))
            {
                foreach (JToken child in value.Children())
                {
                    JProperty property = child as JProperty;
                    if (property != null)
                    {
                        AddNode(property.Name, property.Value, depth + 1);
                    }
                    else
                    {
                        AddNode(null, child, depth + 1);
                    }
                }
            }
        }
    }
}
