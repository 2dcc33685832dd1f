using System.Collections.Generic;

namespace FenvaVio.Plug.Model.Other
{
    public class JoinPoint
    {
        /// <summary>
        /// y值
        /// </summary>
        public double Y { get; set; }
        /// <summary>
        /// x值
        /// </summary>
        public double X { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        public double Sleep { get; set; }
        /// <summary>
        /// 触发帧数
        /// </summary>
        public int Num { get; set; }
        public List<object> ListElement { get; set; }
        /// <summary>
        /// List is created here so callers can add elements without a null check.
        /// </summary>
        public JoinPoint()
        {
            this.ListElement = new List<object>();
        }
    }
}
