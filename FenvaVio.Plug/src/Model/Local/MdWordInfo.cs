/*
 * A word-list row: topic id, word, accent, Chinese meaning in mean_cn, frequency and word length.
 */
namespace FenvaVio.Plug.Model.Local
{
    public class MdWordInfo
    {
        public int topic_id { get; set; }

        public string word { get; set; }

        public string accent { get; set; }

        public string mean_cn { get; set; }

        public int freq { get; set; }

        public int word_length { get; set; }
    }
}
