/*
 * A numeric up/down control: the minus and plus images step Value by one, and typing in the box
 * parses a new value. Each of these paths reports the result through ValueChanged, while the Value
 * setter keeps the box text matching the stored number.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dashboard
{
    /// <summary>
    /// CounterControl.xaml 的交互逻辑
    /// </summary>
    public sealed partial class CounterControl : UserControl
    {
        //最小值
        public int MinimumValue = 0;

        //当前值
        int mCurNumber = 0;

        #region 属性
        public int Value
        {
            get { return mCurNumber; }
            // Assigning Value from code updates the text but raises no ValueChanged.
            set { mCurNumber = value; ValueBox.Text = value.ToString(); }
        }


        event FenvaVio.Plug.CallBackInt mClickCallBack = null;
        public event FenvaVio.Plug.CallBackInt ValueChanged
        {
            add { mClickCallBack += value; }
            remove { mClickCallBack -= value; }
        }

        #endregion

        public CounterControl()
        {
            InitializeComponent();
        }



        /// <summary>
        /// 向下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMinusMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // At the floor the value stays the same but the callback still fires: with
            // MinimumValue 0 and Value 0, a click reports 0 again.
            if (Value > MinimumValue)
            {
                Value = Value - 1;

            }
            if (mClickCallBack != null)
            {
                mClickCallBack(Value);
            }

        }

        /// <summary>
        /// 向上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPlusMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // No upper limit is checked when stepping up.
            Value = Value + 1;

            if (mClickCallBack != null)
            {
                mClickCallBack(Value);
            }
        }

        /// <summary>
        /// 文本输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnValueKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Every key release re-parses the trimmed text, e.g. " 12 " becomes 12 and the box
                // is rewritten as "12". Empty text, non-numbers and numbers too large for int
                // throw and are ignored, leaving Value and the callback untouched. A typed value
                // below MinimumValue, such as -5, is raised to MinimumValue.
                Value = Math.Max(MinimumValue, int.Parse(ValueBox.Text.Trim()));

                if (mClickCallBack != null)
                {
                    mClickCallBack(Value);
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {

            }
        }
    }
}
