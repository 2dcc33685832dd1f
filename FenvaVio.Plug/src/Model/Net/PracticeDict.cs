using System;
using System.Collections.Generic;

namespace FenvaVio.Plug.Model.Net
{
    /// <summary>
    /// A three-choice practice item: Options holds answer texts, RealOption the correct one, and
    /// EnglishWord the word. RandomOptions reorders the first three options by one of the six
    /// permutations.
    /// </summary>
    public class PracticeDict
    {
        public string DictId { get; set; }
        public string DictName { get; set; }
        public List<string> Options { get; set; }

        public string RealOption { get; set; }

        public string EnglishWord { get; set; }

        private static readonly Random SharedRandom = new Random();

        public PracticeDict()
        {
            Options = new List<string>();
        }


        /// <summary>
        /// 产生0-2之间的6个对应的乱序信息
        /// </summary>
        public void RandomOptions()
        {
            // Each row is one ordering of positions 0 to 2; row 2, {1, 2, 0}, turns [a, b, c] into
            // [b, c, a].
            int[,] arrays = new int[6, 3] {
                    { 0, 1, 2 },
                    { 0, 2, 1 },
                    { 1, 2, 0 },
                    { 1, 0, 2 },
                    { 2, 0, 1 },
                    { 2, 1, 0 }
                };
            // One generator shared by all items, so calls landing on the same
            // millisecond still pick independent orderings.
            int index;
            // Random is not thread-safe, so every use of the shared instance takes this lock.
            lock (SharedRandom)
            {
                index = SharedRandom.Next(0, arrays.GetLength(0));
            }
            List<string> list = new List<string>();
            // Only the first three options are read, so Options needs at least three entries and
            // any beyond the third are dropped; RealOption is not changed.
            for (int i = 0; i < arrays.GetLength(1); i++)
            {
                list.Add(Options[arrays[index, i]]);
            }
            this.Options = list;
        } 
    }

    
}
