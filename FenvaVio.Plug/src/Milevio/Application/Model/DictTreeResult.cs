/*
 * A plain data holder for a level result: level, current and maximum experience, experience added,
 * and an upgrade flag.
 */
namespace Milevio.Application.Model
{
    public class DictTreeResult
    {
        public int Level { get; set; }
        public int Exp { get; set; }
        public int MaxExp { get; set; }
        public int AddExp { get; set; }
        public bool IsUpgrade { get; set; }
    }
}
