// Stand-in for the outside web picture search (not reachable here): it finds no pictures.
namespace OnlineServices
{
    public static class ImageSearch
    {
        /// <summary>The addresses of pictures of word; none here.</summary>
        public static string[] Find(string word)
        {
            return new string[0];
        }
    }
}
