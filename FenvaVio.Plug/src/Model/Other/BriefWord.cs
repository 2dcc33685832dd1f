/*
 * Pairs a word with its meaning as two plain strings.
 */
namespace FenvaVio.Plug.Model.Other
{
    public class BriefWord
    {
        public string Word { get; set; }
        public string Mean { get; set; }
    }
}
