/*
 * The link element of a card or summary layout: a label that holds the address a click opens or
 * plays.
 */
using System.Windows.Controls;

namespace Dashboard
{
    public sealed class ClickableLabel : Label
    {
        private string link = string.Empty;

        public void SetLink(string value)
        {
            link = value;
        }

        public string GetLink()
        {
            return link;
        }

        public void SetSoundUrl(string value) { SetLink(value); }

        public string GetSoundUrl() { return GetLink(); }
    }
}
