/*
 * Keeps a TextBox limited to a signed integer between minvalue and maxvalue, and mirrors its
 * content in _text and _number. Regist attaches the box and its handlers; KeyPress rejects any
 * keystroke whose resulting text would fail CheckValid, and KeyUp resyncs the fields. UnRegist
 * detaches the handlers again.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace QUADATIA.CoordSetCE
{
    public class IntNumberInput
    {
        TextBox _host;
        int _number = 0;
        string _text = "0";

        /// <summary>
        /// Change these bounds before Regist or before setting values; checks use them as they
        /// stand at call time.
        /// </summary>
        public int maxvalue = Int32.MaxValue;
        public int minvalue = Int32.MinValue;
        public bool sign = true;

        public int Number
        {
            get
            {
                return _number;
            }
            set
            {
                // An out-of-range value is replaced by minvalue, not clamped: with range 0 to 100,
                // setting 150 stores 0.
                if (value < minvalue || value > maxvalue)
                {
                    _number = minvalue;
                }
                else
                {
                    _number = value;
                }

                _text = _number.ToString();
                if (_host != null)
                    _host.Text = _text;
            }
        }

        public string strText
        {
            get
            {
                return _text;
            }
            set
            {
                if (value != null) value = value.Trim();
                // Empty or invalid text becomes "0", even when 0 lies outside the range; minvalue
                // is used only if parsing that text fails.
                if (value == null || value.Length == 0)
                {
                    _text = "0";
                }
                else
                {
                    if (CheckValid(value))
                    {
                        _text = value;
                    }
                    else
                    {
                        _text = "0";
                    }
                }

                try
                {
                    _number = Int32.Parse(_text);
                }
                catch
                {
                    _number = minvalue;
                }
                if (_host != null)
                    _host.Text = _text;
            }
        }

        public void Regist(TextBox hostTextbox)
        {
            _host = hostTextbox;
            strText = _host.Text;
            _host.KeyPress += new KeyPressEventHandler(_host_KeyPress);
            _host.KeyUp += new KeyEventHandler(_host_KeyUp);
        }

        public void UnRegist()
        {
            if (_host == null) return;

            _host.KeyPress -= new KeyPressEventHandler(_host_KeyPress);
            _host.KeyUp -= new KeyEventHandler(_host_KeyUp);
            _host = null;
        }

        void _host_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (_host.ReadOnly)
                {
                    e.Handled = true;
                    return;
                }
                // Backspace (8) and Ctrl+V, Ctrl+X and Ctrl+C (22, 24, 3) pass without checking;
                // pasted text is checked later in KeyUp.
                if (e.KeyChar == 8 || e.KeyChar == 22 || e.KeyChar == 24 || e.KeyChar == 3)
                {
                    return;
                }
                if ("0123456789+-".IndexOf(e.KeyChar) == -1)
                {
                    e.Handled = true;
                    return;
                }
                // Builds the text as it would read after the key replaces the selection. With
                // "12", the caret at 1 and "5" typed, the result is "152". A lone "-" in an empty
                // box fails the pattern and is refused.
                string strValue = String.Empty;
                if (_host.Text.Length > 0)
                {
                    strValue = _host.Text.Substring(0, _host.SelectionStart);
                }
                strValue += e.KeyChar.ToString();
                if (_host.SelectionStart + _host.SelectionLength < _host.Text.Length)
                {
                    strValue += _host.Text.Substring(_host.SelectionStart + _host.SelectionLength);
                }

                if (!CheckValid(strValue))
                {
                    e.Handled = true;
                }
            }
            catch
            {
                // On any error in the check, the box is reset to "0".
                _host.Text = "0";
            }
        }

        void _host_KeyUp(object sender, KeyEventArgs e)
        {
            // Catches pasted or cut text: anything invalid resets the box to "0" before the fields
            // are resynced.
            if (!CheckValid(_host.Text)) _host.Text = "0";
            _text = _host.Text;
            _number = Int32.Parse(_text);
        }

        public bool CheckValid(string s)
        {
            // Requires an optional sign followed by digits only. Parse then rejects values beyond
            // Int32, and the range test rejects values outside minvalue..maxvalue.
            if (!System.Text.RegularExpressions.Regex.IsMatch(s, @"^[+\-]?\d+$"))
            {
                return false;
            }

            Int32 val = minvalue;
            try
            {
                val = Int32.Parse(s);
            }
            catch
            {
                return false;
            }

            if (val < minvalue || val > maxvalue)
            {
                return false;
            }

            return true;
        }
    }
}
