/*
 * Integer up-down control: a TextBox accepts only digit keys, its text is parsed and kept within
 * MinValue and MaxValue, and up and down buttons step the value by one. SpinBoxValue is the source
 * of truth; its change callback rewrites the text, and any text that does not parse or is out of
 * range is replaced by the current value. IsHighlighted only switches the text between bold and
 * normal weight.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BririTor.Common.UserControls
{
    /// <summary>
    /// SpinBox.xaml 的交互逻辑
    /// </summary>
    public partial class SpinBox : UserControl
    {
        public SpinBox()
        {
            InitializeComponent();
            MinValue = 0;
            SpinBoxValue = 0;
            // MaxValue and MinValue are registered without a default, so without this the range
            // would be 0 to 0.
            MaxValue = 100;
            // SpinBoxValue was set to 0, its default, which raises no change callback, so the text
            // is filled in directly.
            textBox.Text = SpinBoxValue.ToString();
        }
        #region SpinBox属性
        /// <summary>
        /// Setting SpinBoxValue from code or a binding is not range-checked; only typed text and
        /// the buttons compare against MinValue and MaxValue.
        /// </summary>
        public static readonly DependencyProperty SpinBoxValueProperty =
            DependencyProperty.Register("SpinBoxValue", typeof(int), typeof(SpinBox), new UIPropertyMetadata(new PropertyChangedCallback(SpinBoxValueChangedCallback)));
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(int), typeof(SpinBox), new UIPropertyMetadata());
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(int), typeof(SpinBox), new UIPropertyMetadata());
        public static readonly DependencyProperty IsHighlightedProperty =
            DependencyProperty.Register("IsHighlighted", typeof(bool), typeof(SpinBox), new UIPropertyMetadata(new PropertyChangedCallback(IsHighlightedChanged)));

        public int SpinBoxValue
        {
            get { return (int)GetValue(SpinBoxValueProperty); }
            set { SetValue(SpinBoxValueProperty, value); }
        }

        public int MaxValue
        {
            get { return (int)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public int MinValue
        {
            get { return (int)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public bool IsHighlighted
        {
            get
            {
                return (bool)GetValue(IsHighlightedProperty);
            }
            set
            {
                SetValue(IsHighlightedProperty, value);
            }
        }
        
        /// <summary>
        /// Gets called when the SpinBox’s Value property is changed.
        /// </summary>
        private static void SpinBoxValueChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Keeps the text in step with values set from code or bindings, not only from typing.
            if (sender != null && sender is SpinBox)
            {
                (sender as SpinBox).textBox.Text = ((int)e.NewValue).ToString();
            }
        }

        private static void IsHighlightedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender != null && sender is SpinBox)
            {
                SpinBox spinBox = sender as SpinBox;
                if ((bool)e.NewValue)
                {
                    spinBox.textBox.FontWeight = FontWeights.Bold;
                }
                else
                {
                    spinBox.textBox.FontWeight = FontWeights.Normal;
                }
            }
        }
        #endregion

        #region 事件方法
        #region 键盘输入仅允许数字和Tab键
        /// <summary>
        /// Tab, top-row digits and numpad digits pass; any other key is marked handled. Shift is
        /// checked only for the numpad keys.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                e.Handled = false;
                return;
            }
            else if (e.Key >= Key.D0 && e.Key <= Key.D9)
            {
                e.Handled = false;
                return;
            }
            else if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9 && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
        }
        #endregion

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox control = sender as TextBox;

            try
            {
                // Conversion throws for empty text or a number outside the int range, and the
                // catch puts the current value back. With the range 0 to 100, typing 150 fails the
                // range check and the text reverts to the previous value.
                int number = System.Convert.ToInt32(control.Text);
                if (number <= MaxValue && number >= MinValue)
                {
                    SpinBoxValue = number;
                    control.Text = SpinBoxValue.ToString();
                }
                else
                {
                    control.Text = SpinBoxValue.ToString();
                }
            }
            catch
            {
                control.Text = SpinBoxValue.ToString();
            }
        }
        #region 窗口事件处理用于输入值的自动增加和减少
        private void Up_Click(object sender, RoutedEventArgs e)
        {
            int number = SpinBoxValue;
            // At the bounds a click does nothing: with MaxValue 100 and value 100, the incremented
            // 101 fails the check and the value stays.
            number++;
            if (number <= MaxValue)
            {
                SpinBoxValue = number;
                textBox.Text = SpinBoxValue.ToString();
            }
        }
        private void Down_Click(object sender, RoutedEventArgs e)
        {
            int number = SpinBoxValue;
            number--;
            if (number >= MinValue)
            {
                SpinBoxValue = number;
                textBox.Text = SpinBoxValue.ToString();
            }
        }
        #endregion

        #endregion
    }
}
