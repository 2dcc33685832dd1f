using System;

//==============
// 词本明细
//==============
namespace FenvaVio.Plug.Model.Res
{
    [Chloe.Annotations.TableAttribute("WordLibraryDetails")]
    public class WordLibraryDetails
    {
        /// <summary>
        /// Keyed by WordId; LibraryId groups the words of one library.
        /// </summary>
        [Chloe.Annotations.ColumnAttribute(IsPrimaryKey=true)]
        public String WordId { get; set; }

        public String Word { get; set; }

        public String LibraryId { get; set; }

        public Nullable<int> SynchVersion { get; set; }
    }
}
