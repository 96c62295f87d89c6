/*
 * Numeric text box whose stored value drives its text. ShowValue formats value with DecimalPlaces
 * in invariant culture. Both the Enter key and leaving the control run Commit, which parses,
 * clamps and stores the number and then redraws. Value starts as NaN, so the box shows 非数字 until
 * Init or Value sets a number.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace InputValue
{
    /// <summary>
    /// 数字输入框：回车或离开时取值（限制在最小值与最大值之间）并触发 UserControlValueChange
    /// </summary>
    public class InputFigure : TextBox
    {
        public delegate void ValueChange(object sender, EventArgs e);

        /// <summary>
        /// 用户输入数值后触发（Init 与 Value 赋值不触发）
        /// </summary>
        public event ValueChange UserControlValueChange;

        private double max = double.MaxValue;
        private double min = double.MinValue;
        private double value = double.NaN;
        private string decimalPlaces = "#0.000";

        /// <summary>
        /// 显示格式
        /// </summary>
        public string DecimalPlaces
        {
            get { return decimalPlaces; }
            set { decimalPlaces = value; ShowValue(); }
        }

        public double Value
        {
            get { return value; }
            set { this.value = value; ShowValue(); }
        }

        public void Init(double max, double min, double value)
        {
            this.max = max;
            this.min = min;
            Value = value;
        }

        private void ShowValue()
        {
            Text = double.IsNaN(value) ? "非数字" : value.ToString(decimalPlaces, CultureInfo.InvariantCulture);
        }

        private void Commit()
        {
            double v;
            // Text that is not an invariant-culture number, such as "1,5" or an empty box, is
            // thrown away: the last value is shown again and no event is raised.
            if (!double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
            {
                ShowValue();
                return;
            }
            // Example: with min 0 and max 10, 12 becomes 10. If min exceeds max, min wins.
            v = Math.Max(min, Math.Min(max, v));
            // Compared before storing. Starting from the initial NaN, any parsed number counts as
            // a change, so the first successful commit raises the event.
            bool changed = v != value;
            Value = v;
            if (changed)
            {
                UserControlValueChange?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Keeps Enter from producing a KeyPress, so the box does not receive it as input.
                e.SuppressKeyPress = true;
                Commit();
            }
            base.OnKeyDown(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Runs after base.OnLeave, so Leave subscribers still see the unparsed text.
            Commit();
        }
    }
}
