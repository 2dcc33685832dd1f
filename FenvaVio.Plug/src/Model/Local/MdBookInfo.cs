/*
 * A local word book with name, word count, source and an import flag.
 */
namespace FenvaVio.Plug.Model.Local
{
    public class MdBookInfo 
    {
        public int BookId { get; set; }
        public string BookName { get; set; }
        public int DictNum { get; set; }
        public string BookSource { get; set; }
        public bool IsImport { get; set; }
    }
}
