// Stand-in for the outside online translation service (not reachable here): it translates nothing.
namespace OnlineServices
{
    public static class Translation
    {
        /// <summary>text in the other language (English and Chinese); null here, as when the service can't be reached.</summary>
        public static string Translate(string text)
        {
            return null;
        }
    }
}
