/*
 * A listening category with its series in listSeries, which stays null unless set; each
 * ListenSeries has an id, a name and an isLocal flag.
 */
using System.Collections.Generic;

namespace FenvaVio.Plug.Model.Net
{
    public class ListenCate
    {
        public string cateId { get; set; }
        public string cateName { get; set; }
        public List<ListenSeries> listSeries { get; set; }
    }

    public class ListenSeries
    {
        public string seriesId { get; set; }
        public string seriesName { get; set; }

        public bool isLocal { get; set; }
    }
}
