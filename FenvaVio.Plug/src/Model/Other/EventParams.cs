/*
 * Carries a danmaku event: a Type string and up to two string arguments. The three constructors
 * set nothing, only Type, or Type and Str1, so Str2 can only be filled through its property.
 */
using System;

namespace FenvaVio.Plug.Model.Other
{
    /// <summary>
    /// 弹幕事件参数
    /// </summary>
    public class EventParams
    {
        /// <summary>
        /// 事件类型
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 字符串型参数1
        /// </summary>
        public string Str1 { get; set; }
        /// <summary>
        /// 字符串型参数2
        /// </summary>
        public string Str2 { get; set; }
        public EventParams()
        {

        }
        public EventParams(string type)
        {
            this.Type = type;
        }
        /// <summary>
        /// Str2 is left null here.
        /// </summary>
        public EventParams(string type, string str1)
        {
            this.Type = type;
            this.Str1 = str1;
        }
    }
}
