/*
 * A word entry with its source and an integer Sort order.
 */
namespace FenvaVio.Plug.Model.Local
{
    public class MdStrangeDict
    {
        public string DictName { get; set; }
        public string Source { get; set; }
        public int Sort { get; set; }
    }
}
