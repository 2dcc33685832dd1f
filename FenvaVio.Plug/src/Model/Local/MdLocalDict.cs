/*
 * A locally stored word with its info text and an update time string.
 */
namespace FenvaVio.Plug.Model.Local
{
    public class MdLocalDict
    {
        public string DictName { get; set; }
        public string DictInfo { get; set; }
        public string UpdateTime { get; set; }
    }
}
