namespace FenvaVio.Plug.Model
{
    /// <summary>
    /// The server's reply to a saved user setting: code 1 is success, else message says why.
    /// </summary>
    public class VipUser
    {
        public int code { get; set; }
        public string message { get; set; }
    }
}
