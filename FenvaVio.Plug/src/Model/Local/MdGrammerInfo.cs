using System;
using System.Collections.Generic;
using System.Linq;

namespace FenvaVio.Plug.Model.Local
{
    /// <summary>
    /// A grammar question: stem in task, options packed into vars, an explanation and the answer.
    /// Reading task, explanation or the options turns each backtick into an apostrophe, while the
    /// stored values keep the raw text.
    /// </summary>
    public class MdGrammerInfo 
    {
        /// <summary>
        /// Start as empty strings so the getters can call Replace before any value is set.
        /// </summary>
        private string _task = "";
        private string _explanation = "";

        /// <summary>
        /// 自增ID
        /// </summary>
        public int _id { get; set; }
        /// <summary>
        /// 题干
        /// </summary>

        public string task
        {
            get
            {
                return _task.Replace("`", "'");
            }
            set
            {
                _task = value;
            }
        }
        /// <summary>
        /// 选项
        /// </summary>
        public string vars { get; set; }
        public string explanation
        {
            get
            {
                return _explanation.Replace("`", "'");
            }
            set
            {
                _explanation = value;
            }
        }
        /// <summary>
        /// 答案
        /// </summary>
        public string answer { get; set; }

        /// <summary>
        /// Splits vars on "####" and drops empty pieces, so "it`s####its########it" gives ["it's",
        /// "its", "it"]; vars must be set before this is called.
        /// </summary>
        public List<string> GetOptions()
        {
            List<string> list = this.vars.Replace("`", "'").Split(new string[] { "####" }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
            return list;
        }
    }
}
