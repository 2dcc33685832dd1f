/*
 * A listening article within a series, with nullable sort order and creation time, media and lyric
 * file paths, and an IsLocal flag.
 */
using System;

namespace FenvaVio.Plug.Model.Net
{
    public class ArticleInfo 
    {
        public string ArticleId { get; set; }
        public string ArticleName { get; set; }
        public string SeriesId { get; set; }
        public int? Sort { get; set; }
        public string MediaFile { get; set; }
        public DateTime? CreateTime { get; set; }
        public string Remark { get; set; }
        public string LrcFile { get; set; }
        public bool IsLocal { get; set; }
    }
}
