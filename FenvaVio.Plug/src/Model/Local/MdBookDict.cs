/*
 * Links one word, by DictName, to a book through BookId.
 */
namespace FenvaVio.Plug.Model.Local
{
    public class MdBookDict
    {
        public int BookId { get; set; }
        public string DictName { get; set; }
    }
}
