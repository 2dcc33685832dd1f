/*
 * SameDict holds two word lists, ListSame and ListUnsame, both created empty; SortSentence pairs a
 * sentence with its description.
 */
using System.Collections.Generic;

namespace FenvaVio.Plug.Model.Other
{
    public class SameDict
    {
        public List<string> ListSame { get; set; }
        public List<string> ListUnsame { get; set; }

        public SameDict()
        {
            ListSame = new List<string>();
            ListUnsame = new List<string>();
        }
    }

    public class SortSentence
    {
        public string Sentence { get; set; }

        public string Desc { get; set; }
    }
}
