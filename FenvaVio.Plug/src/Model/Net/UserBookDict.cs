/*
 * One word in a user's book with its learned flag and times; the two Str properties turn these
 * into display text.
 */
using System;

namespace FenvaVio.Plug.Model.Net
{
    public class UserBookDict
    {
        public string BookDictId { get; set; }
        public string BookId { get; set; }
        public string UserId { get; set; }
        public string DictName { get; set; }

        public bool? IsLearned { get; set; }
        public DateTime? LearnTime { get; set; }
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// Only true gives "是" (yes); false and null both give an empty string.
        /// </summary>
        public string IsLearnedStr
        {
            get
            {
                if (this.IsLearned == null)
                    return "";
                else
                    return this.IsLearned.Value == true ? "是" : "";

            }
        }
        /// <summary>
        /// When IsLearned is true, LearnTime must have a value and is shown as year-month-day
        /// hour:minute on a 24-hour clock; in every other case the result is empty.
        /// </summary>
        public string LearnTimeStr
        {
            get
            {
                if (this.IsLearned == true)
                {
                    return this.LearnTime.Value.ToString("yyyy-MM-dd HH:mm");
                }
                else
                    return "";


            }
        }
    }
}
