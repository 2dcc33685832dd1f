/*
 * A card control for one time slot. SetText writes the visible text and GetText reads it back from
 * the same text element, while SetTitle and Hour keep strings in fields that no shown code draws
 * on the card. MarkAlert paints the frame red.
 */
namespace Dashboard
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;

    public sealed partial class TimeSlotCard : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 资源地址
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string resourcePath;

        /// <summary>
        /// 分钟原始数据
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string hourText;

        public TimeSlotCard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置名字
        /// </summary>
        /// <param name="value"></param>
        public void SetText(string value)
        {
            this.valueText.Text = value;
        }

        /// <summary>
        /// 获取名字
        /// </summary>
        public string GetText()
        {
            var value = this.valueText.Text;
            return value;
        }

        /// <summary>
        /// 设置资源地址
        /// </summary>
        /// <param name="value"></param>
        public void SetTitle(string value)
        {
            // The title is only stored in the field and leaves the visible text unchanged, so
            // GetTitle returns null until SetTitle has been called.
            this.resourcePath = value;
        }

        /// <summary>
        /// 获取资源地址
        /// </summary>
        public string GetTitle()
        {
            return this.resourcePath;
        }

        /// <summary>
        /// 原始数据
        /// </summary>
        public string Hour
        {
            get
            {
                return this.hourText;
            }
            set
            {
                // Hour passes its value straight through: whatever string is set, null included,
                // comes back unchanged from the getter.
                this.hourText = value;
            }
        }

        /// <summary>
        /// 设置为红色
        /// </summary>
        public void MarkAlert()
        {
            // The red brush replaces the frame's earlier background, and this method has no way to
            // undo it.
            this.frame.Background = Brushes.Red;
        }
    }
}
