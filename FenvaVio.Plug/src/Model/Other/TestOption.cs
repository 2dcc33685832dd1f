/*
 * A test question's options, with ListOption created empty and RightIndex marking the correct one
 * in it.
 */
using System.Collections.Generic;

namespace FenvaVio.Plug.Model.Other
{
    public class TestOption
    {
        public List<string> ListOption { get; set; }

        public int RightIndex { get; set; }

        public TestOption()
        {
            ListOption = new List<string>();
        }
    }
}
