/*
 * A named group of UserWord items with a tip text; ListWord stays null unless set.
 */
using System.Collections.Generic;

namespace FenvaVio.Plug.Model.Other
{
    public class WordGroupEntity
    {
        public string GroupName { get; set; }
        public string GroupTip { get; set; }
        public List<Model.Spirit4.UserWord> ListWord { get; set; }
    }
}
