using System.Windows.Media;

namespace FenvaVio.Plug.Model.Other
{
    /// <summary>
    /// 滚动条元素样式
    /// </summary>
    public class RollerItemStyle
    {
        /// <summary>
        /// 样式名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 背景色
        /// </summary>
        public Brush Background { get; set; }
        /// <summary>
        /// 前景色
        /// </summary>
        public Brush Foreground { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }
}
