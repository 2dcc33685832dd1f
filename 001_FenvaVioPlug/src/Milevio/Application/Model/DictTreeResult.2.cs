namespace Milevio.Application.Model
{
    /// <summary>
    /// Plain value holder; its fields stay zero or false unless the producer sets them.
    /// </summary>
    public class DictTreeResult
    {
        public int Level { get; set; }

        public int Exp { get; set; }

        public int MaxExp { get; set; }

        public int AddExp { get; set; }

        public bool IsUpgrade { get; set; }

    }
}
