/*
 * Chat data: MessageCmd wraps a Data payload with a CmdType taken from its command constants,
 * MessageEntity holds one message whose English and Chinese sides are told apart by testing
 * Content for Chinese characters, and UserEntity describes a participant.
 */
using System;

namespace FenvaVio.Plug.Model.Chat
{
    public class  MessageCmd
    {
        public const int CMD_USER_MESSAGE = 10;
        public const int CMD_HISTORY_MESSAGE = 11;
        public const int CMD_GET_ONLINE_USER = 12;
        public const int CMD_NEW_USER_JOIN = 13;
        public const int CMD_USER_EXIT = 14;

        public int CmdType { get; set; }
        public object Data { get; set; }
    }

    public class MessageEntity
    {
        public string FromUserId { get; set; }
        public string FromNickName { get; set; }
        public string Content { get; set; }
        public string Desc { get; set; }
        public string PicFile { get; set; }
        public DateTime SendTime { get; set; }
        
        /// <summary>
        /// Returns Desc when Content holds any Chinese character, else Content; Content "苹果" with
        /// Desc "apple" gives "apple".
        /// </summary>
        public string GetEnglish()
        {
            if (IsChineseWord(Content))
                return this.Desc;
            return Content;
        }
        /// <summary>
        /// Mirror of GetEnglish: with Content "apple" and Desc "苹果" it returns Desc, "苹果".
        /// </summary>
        public string GetChinese()
        {
            if (IsChineseWord(Content))
                return this.Content;
            return Desc;
        }

        /// <summary>
        /// True if at least one character lies in U+4E00 to U+9FA5, so "apple 苹果" counts as
        /// Chinese; a new Regex is built on each call and a null string throws.
        /// </summary>
        public static bool IsChineseWord(string str)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]");
            return regex.IsMatch(str);
        }
        
    }

    public class UserEntity
    {
        public string UserId { get; set; }
        public string NickName { get; set; }
        public string PicFile { get; set; }
    }


}
