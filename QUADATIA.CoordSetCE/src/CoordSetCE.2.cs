/*
 * Two helpers attach to a Windows Forms TextBox and keep a numeric value in step with what the
 * user types. LongitudeInput holds one longitude three ways: radians, signed degrees, and a fixed
 * 17-character "DDD:MM:SS.ssssss" text ending in an E or W mark. Each of its setters recomputes
 * the other two forms and, when a box is bound, writes the text into it. Regist binds a box and
 * attaches key handlers that overwrite digits in place, refuse edits the degree pattern rejects,
 * and re-parse the box on key-up; UnRegist detaches them. NumberInput does the same for a plain
 * signed decimal, filtering keys as they are typed and re-parsing on key-up.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace QUADATIA.CoordSetCE
{
    /// <summary>
    /// Keeps _longRad, _longAngle and _text describing the same longitude, with west negative;
    /// setters work whether or not a box is bound.
    /// </summary>
    public class LongitudeInput
    {
        /// <summary>
        /// The bound box, or null when unregistered, in which case setters only update the fields.
        /// </summary>
        private TextBox _host = null;

        private double _longRad = 0;
        private double _longAngle = 0;
        /// <summary>
        /// Layout the key handlers index into: 0-2 degrees, 3 and 6 colons, 7-8 whole seconds, 9
        /// the point, 10-15 fraction, 16 the mark.
        /// </summary>
        private string _text = "000:00:00.000000E";
        
        public double longRadian
        {
            get{return _longRad;}
            set 
            {
                // Wraps into [-π, π] so the sign picks the hemisphere; for example 4 rad becomes
                // about -2.283 rad and shows as west.
                while (value > Math.PI)
                    value -= 2 * Math.PI;
                while (value < -Math.PI)
                    value += 2 * Math.PI;

                _longRad = value;
                // The 1E-9 nudge lifts the magnitude of a value that lands just below a whole degree or minute, so
                // the int casts below don't truncate it down a step.
                _longAngle = _longRad * 180 / Math.PI + (_longRad < 0 ? -1E-9 : 1E-9);

                double temp = _longAngle;

                if (_longAngle < 0)
                    temp = -_longAngle;

                // Whole degrees and minutes are truncated from the magnitude and the rest becomes
                // seconds; 10.25 gives 10, 15 and 0.
                int _wDegree = (int)(temp);
                int _wMin = (int)((temp - _wDegree) * 60);
                double _wSec = (temp - _wDegree - _wMin / 60.0) * 3600.0;

                // The wrapped value's sign chooses the mark, since the digits above were built
                // from the magnitude.
                if (value < 0)
                {
                    _text = _wDegree.ToString("000") + ":" + _wMin.ToString("00") + ":" + _wSec.ToString("00.000000") + "W";
                }
                else
                    _text = _wDegree.ToString("000") + ":" + _wMin.ToString("00") + ":" + _wSec.ToString("00.000000") + "E";

                if (_host != null)
                    _host.Text = _text;
            }
        }

        public double longAngle
        {
            get { return _longAngle; }
            set 
            {
                // Unlike longRadian this setter does not wrap; 190 throws instead of becoming
                // -170.
                if (value > 180 || value < -180)
                    throw new Exception("Value range exceeds the limit");

                _longAngle = value;
                _longRad = value * Math.PI / 180;
                // Example: -30.5 gives magnitude 30.5, then 30 degrees, 30 minutes and 0 seconds,
                // producing "030:30:00.000000W".
                double temp = value;

                if (value < 0)
                    temp = -value;

                int _wDegree = (int)(temp);
                int _wMin = (int)((temp - _wDegree) * 60);
                double _wSec = (temp - _wDegree - _wMin / 60.0) * 3600.0;

                if (value < 0)
                {
                    _text = _wDegree.ToString("000") + ":" + _wMin.ToString("00") + ":" + _wSec.ToString("00.000000") + "W";
                }
                else
                    _text = _wDegree.ToString("000") + ":" + _wMin.ToString("00") + ":" + _wSec.ToString("00.000000") + "E";

                if (_host != null)
                    _host.Text = _text;
            }
        }

        public string strText
        {
            get{return _text;}
            set
            {
                // Parses free text such as "-12:30" or "12:30:15.5e" into the fixed layout and
                // both numeric forms.
                if (value != null)
                    value = value.Trim();

                if (value == null || value.Length == 0)
                {
                    _text = "000:00:00.000000E";
                    _longAngle = 0;
                    _longRad = 0;
                }
                else
                {
                    // With a bound box, input at least MaxLength long is cut to MaxLength-1 body
                    // characters plus a mark.
                    if (_host != null && value.Length >= _host.MaxLength)	//插入“E”或“W”
                    {
                        if (value.Substring(value.Length - 1).Equals("E") || value.Substring(value.Length - 1).Equals("W")
                            || value.Substring(value.Length - 1).Equals("e") || value.Substring(value.Length - 1).Equals("w"))
                        {
                            if (value.Substring(0, 1).Equals("+") || value.Substring(0, 1).Equals("-") || value.Substring(0, 1).Equals(" "))
                            {
                                value = value.Substring(1, _host.MaxLength - 1) + value.Substring(value.Length - 1);
                            }
                            else
                            {
                                value = value.Substring(0, _host.MaxLength - 1) + value.Substring(value.Length - 1);
                            }
                        }
                        else
                        {
                            if (value.Substring(0, 1).Equals("+") || value.Substring(0, 1).Equals(" "))
                            {
                                value = value.Substring(1, _host.MaxLength - 1) + "E";
                            }
                            else if (value.Substring(0, 1).Equals("-"))
                            {
                                value = value.Substring(1, _host.MaxLength - 1) + "W";
                            }
                            else
                            {
                                value = value.Substring(0, _host.MaxLength - 1) + "E";
                            }
                        }
                    }
                    else
                    {
                        // Shorter input takes the same sign and mark rules without cutting.
                        if (value.Substring(value.Length - 1).Equals("E") || value.Substring(value.Length - 1).Equals("W")
                            || value.Substring(value.Length - 1).Equals("e") || value.Substring(value.Length - 1).Equals("w"))
                        {
                            // When a mark is present, a leading sign or space is dropped and the
                            // mark alone sets the hemisphere, so "-10E" is east.
                            if (value.Substring(0, 1).Equals("+") || value.Substring(0, 1).Equals("-") || value.Substring(0, 1).Equals(" "))
                            {
                                value = value.Substring(1);
                            }
                        }
                        else
                        {
                            // Without a mark, a leading '-' becomes W; a '+', a space or no sign
                            // becomes E.
                            if (value.Substring(0, 1).Equals("+") || value.Substring(0, 1).Equals(" "))
                            {
                                value = value.Substring(1) + "E";
                            }
                            else if (value.Substring(0, 1).Equals("-"))
                            {
                                value = value.Substring(1) + "W";
                            }
                            else
                            {
                                value = value + "E";
                            }
                        }
                    }

                    // Upper-cases the mark so a typed "w" still negates below.
                    value = value.Substring(0, value.Length - 1) + value.Substring(value.Length - 1).ToUpper();
                    // Accepts degrees 0-179 with minutes 0-59 and seconds below 60 or exactly 60,
                    // or 180 with zero minutes and seconds; later fields may be shortened or left
                    // out.
                    Regex r = new Regex(@"^(?:(?<d>\d{0,2}|0\d{0,2}|1[0-7]\d)((:(?<min>\d|[0-5]\d)(:(?<sec>((?:\d|[0-5]\d)(?:\.\d{0,6})?|(60(?:\.0*)?))))?)?|(:(60(:(?<sec>00?(?:.0{0,6})?))?)?)?)|(?<d>180)(:(?<min>00?)(:(?<sec>00?(?:.0{0,6})?))?)?)(?<mark>[NEWS])?$");
                    string text = value.Substring(0,value.Length-1);
                    // Trimming colons lets "12:" split into a single degree field.
                    text = text.Trim(new char[1] { ':' });
                    if (r.IsMatch(value))
                    {
                        string[] strSec = new string[3];
                        strSec = text.Split(':');
                        double _uDegree;
                        double _uMin;
                        double _uSec;
                        // Example: "-12:30" became "12:30W", splits into 2 fields, gives
                        // "012:30:00.000000W" and 12.5 degrees, then -12.5 after the W check.
                        switch (strSec.Length)
                        {
                            case 3:
                                _uDegree = double.Parse(strSec[0]);
                                _uMin = double.Parse(strSec[1]);
                                _uSec = double.Parse(strSec[2]);
                                break;
                            case 2:
                                _uDegree = double.Parse(strSec[0]);
                                _uMin = double.Parse(strSec[1]);
                                _uSec = 0;

                                break;
                            case 1:
                                _uDegree = strSec[0].Length > 0 ? double.Parse(strSec[0]) : 0;
                                _uMin = 0;
                                _uSec = 0;

                                break;
                            default:
                                _uDegree = 0;
                                _uMin = 0;
                                _uSec = 0;
                                break;

                        }
                        // The stored mark is the last character, upper-cased above. Only a
                        // "W" negates the value below.
                        _text = _uDegree.ToString("000") + ":" + _uMin.ToString("00") + ":" + _uSec.ToString("00.000000") +value.Substring(value.Length-1) ;

                        _longAngle = _uDegree + _uMin / 60.0 + _uSec / 3600.0;
                        _longRad = _longAngle/180*Math.PI;

                        if (value.Substring(value.Length - 1).Equals("W"))
                        {
                            _longAngle = -_longAngle;
                            _longRad = -_longRad;
                        }
                    }
                    else
                    {
                        // Input the pattern refuses, such as "181", resets to zero east.
                        _text = "000:00:00.000000E";
                        _longAngle = 0;
                        _longRad = 0;
                    }
                }

                if (_host != null)
                    _host.Text = _text;
            }
        }

        /// <summary>
        /// MaxLength 17 matches the layout, and the current box text is normalised through strText
        /// before the handlers attach, so editing starts from the fixed layout.
        /// </summary>
        public void Regist(TextBox hostTextbox)
        {
            _host = hostTextbox;
            _host.MaxLength = 17;
            strText = _host.Text;

            _host.KeyDown += new KeyEventHandler(_host_KeyDown);
            _host.KeyPress += new KeyPressEventHandler(_host_KeyPress);
            _host.KeyUp += new KeyEventHandler(_host_KeyUp);
        }

        /// <summary>
        /// 32767 is the TextBox default limit; removing a new delegate works because delegates to
        /// the same method on the same instance compare equal.
        /// </summary>
        public void UnRegist()
        {
            if (_host == null) return;

            _host.KeyDown -= new KeyEventHandler(_host_KeyDown);
            _host.KeyPress -= new KeyPressEventHandler(_host_KeyPress);
            _host.KeyUp -= new KeyEventHandler(_host_KeyUp);
            _host.MaxLength = 32767;
            _host = null;
        }

        private void _host_KeyDown(object sender,KeyEventArgs e)
        {
            // Delete is marked handled; Backspace is handled in KeyPress instead, where the width
            // is kept.
            if (e.KeyData == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        private void _host_KeyPress(object sender,KeyPressEventArgs e)
        {
            if (_host.ReadOnly)
            {
                e.Handled = true;
                return;
            }

            // Ctrl+V (22) and Ctrl+C (3) return unprocessed and are left to the control.
            if (e.KeyChar == 22 || e.KeyChar == 3) //如果复制、粘贴，就不让修改
            {
                return;
            }

            // Collapsing the selection makes a keystroke replace just one character.
            if (_host.SelectionLength > 0)
                _host.SelectionLength = 0;

            string showText = _host.Text;
            int curpos = _host.SelectionStart;

            if (e.KeyChar != (char)8)
            {
                if (char.IsNumber(e.KeyChar))
                {
                    if (curpos < _host.MaxLength - 1)
                    {
                        // Typing at a colon or the point moves past it, so a digit typed with the
                        // caret at 3 lands at 4.
                        if (curpos == 3 || curpos == 6 || curpos == 9)
                            curpos++;
                        // Candidate text with the character at the caret replaced by the typed
                        // digit, checked before anything changes.
                        string temstr = showText.Substring(0, curpos) + e.KeyChar.ToString() + showText.Substring(curpos + 1);

                        Regex r = new Regex(@"^(?:(?<d>\d{0,2}|0\d{0,2}|1[0-7]\d)((:(?<min>\d|[0-5]\d)(:(?<sec>((?:\d|[0-5]\d)(?:\.\d{0,6})?|(60(?:\.0*)?))))?)?|(:(60(:(?<sec>00?(?:.0{0,6})?))?)?)?)|(?<d>180)(:(?<min>00?)(:(?<sec>00?(?:.0{0,6})?))?)?)(?<mark>[NEWS])?$");
                        // A rejected candidate is swallowed; one matching the pattern below
                        // instead sets exactly 180 east with the caret after "18".
                        if (!r.IsMatch(temstr))
                        {
                            r = new Regex(@"^18.{14}$");
                            if (r.IsMatch(temstr))
                            {
                                _host.Text = "180:00:00.000000E";
                                _host.SelectionStart = 2;
                            }
                            e.Handled = true;
                        }
                        else
                        {
                            // Removing the character at the caret and leaving the key unhandled
                            // lets the control insert the digit there, an overwrite that keeps 17
                            // characters; "012:..." with the caret at 1 and key 5 becomes
                            // "052:...".
                            showText = showText.Remove(curpos, 1);
                            _host.Text = showText;
                            _host.SelectionStart = curpos;
                        }
                    }
                }
                else //如果是非数字
                {
                    // Non-digits act only at the mark slot, where E or W replaces the mark
                    // upper-cased.
                    if (curpos == _host.MaxLength - 1)
                    {
                        if (e.KeyChar.ToString().Equals("E") || e.KeyChar.ToString().Equals("W") || e.KeyChar.ToString().Equals("e") || e.KeyChar.ToString().Equals("w"))
                        {
                            _host.Text = showText.Substring(0, curpos) + e.KeyChar.ToString().ToUpper();
                            _host.SelectionStart = curpos + 1;
                            e.Handled = true;
                        }
                    }
                }
            }
            else
            {
                // Backspace at the very end moves the caret before the mark and is swallowed, so
                // the mark stays.
                if (curpos == _host.MaxLength)
                {
                    _host.SelectionStart = _host.MaxLength - 1;
                    e.Handled = true;
                }
                else if (curpos > 0)
                {
                    // Backspace zeroes the digit before the caret by inserting "0" and letting the
                    // control delete one character; caret 5 in "012:34:..." gives "012:04:..."
                    // with the caret at 4, and caret 4 jumps the colon and gives "010:34:...".
                    if (curpos == 4)
                        curpos = 3;
                    else if (curpos == 7)
                        curpos = 6;
                    else if (curpos == 10)
                        curpos = 9;

                    showText = showText.Insert(curpos, "0");
                    _host.Text = showText;
                    _host.SelectionStart = curpos;
                }

            }
        }

        /// <summary>
        /// Re-reads the box after every key and recomputes both numeric forms; the box text itself
        /// is not rewritten here.
        /// </summary>
        private void _host_KeyUp(object sender,KeyEventArgs e)
        {
            _text = _host.Text;

            double _wDegree;
            double _wMin;
            double _wSec;

            string[] strSec = new string[3];
            // The final character is the hemisphere mark, so it is removed before the fields are
            // parsed; an emptied box has no fields.
            string str = _text.Length > 0 ? _text.Substring(0, _text.Length - 1) : "";
            // A well-formed box splits into exactly 3 fields; any other count falls back to zero.
            strSec = str.Split(':');
            if (strSec.Length == 3)
            {
                try
                {
                    _wDegree = double.Parse(strSec[0]);
                    _wMin = double.Parse(strSec[1]);
                    _wSec = double.Parse(strSec[2]);
                }
                catch (FormatException)
                {
                    // On a field that does not parse, only the cached text and values reset; the
                    // box keeps its content.
                    _wDegree = _wMin = _wSec = 0;
                    _text = "000:00:00.000000E";
                }
            }
            else
            {
                _wDegree = _wMin = _wSec =0;
                _text = "000:00:00.000000E";
            }

            _longAngle = _wDegree + _wMin / 60.0 + _wSec / 3600.0;
            _longRad = _longAngle / 180 * Math.PI;

            // Only a W mark negates, matching the setters.
            if (_text.Substring(_text.Length - 1).Equals("W"))
            {
                _longAngle = -_longAngle;
                _longRad = -_longRad;
            }
        }

    }

    /// <summary>
    /// Binds a box to a signed decimal; an empty text stands for 0.
    /// </summary>
    public class NumberInput
    {
        private TextBox _host = null;

        private double _number = 0;

        /// <summary>
        /// Whether the box text already holds a decimal point; recomputed on each keypress before
        /// the point key is judged.
        /// </summary>
        bool flag;//该变量用来判断小数点是否存在，由于检测的局限性，必须设定一下

        public double Number
        {
            get{return _number;}
            set 
            {
                _number = value;
                // Four decimals, so 3.14159 shows as "3.1416".
                _text = _number.ToString("f4");
                if ( _host != null )
                    _host.Text = _text;
            }
        }

        private string _text = "0.0000";
        public string strText
        {
            get
            {
                return _text;
            }
            set
            {
                if (value != null)
                    value = value.Trim();

                if (value == null || value.Length == 0)
                {
                    _text = "";
                    _number = 0;
                }
                else
                {
                    // Optional sign, digits, optional point and more digits; the lookahead refuses
                    // empty text, so "12." and a lone "-" pass while ".5" fails because a digit
                    // must precede the point.
                    Regex r = new Regex("^(?!$)[+\\-]?(\\d+(\\.)?\\d*)?$");

                    if (r.IsMatch(value))
                    {
                        _text = value;
                        if(_text=="-" || _text=="+")
                            _number=0;
                        else
                            _number = double.Parse(_text);
                    }
                    else
                    {
                        _text = "" ;
                        _number = 0;
                    }
                }

                if(_host!=null)
                    _host.Text = _text;
            }
        }

       

        public void Regist(TextBox hostTextbox)
        {
            _host = hostTextbox;
            // Normalises the box's current text; text the pattern refuses clears the box.
            strText = _host.Text;
            flag = false;
            _host.KeyPress += new KeyPressEventHandler(_host_KeyPress);
            _host.KeyUp += new KeyEventHandler(_host_KeyUp);
        }

        public void UnRegist()
        {
            if (_host == null)
                return;

            _host.KeyPress -= new KeyPressEventHandler(_host_KeyPress);
            _host.KeyUp -= new KeyEventHandler(_host_KeyUp);
            _host = null;
        }

        private void _host_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (_host.ReadOnly)
            {
                e.Handled = true;
                return;
            }

            // Backspace (8) and Ctrl+V, Ctrl+X, Ctrl+C (22, 24, 3) pass unfiltered.
            if (e.KeyChar == 8 || e.KeyChar == 22 || e.KeyChar == 24 || e.KeyChar == 3) //如果复制、粘贴，就不让修改
            {
                return;
            }

            string strText1 = _host.Text;
            // Matches text holding a point, such as "-12." or ".", to set the flag.
            Regex r = new Regex("^[+\\-]?\\d*\\.\\d*$");
            if (r.IsMatch(strText1))
            {
                flag = true;
            }
            else
            {
                flag = false;
            }

            char pointChar = '.';

            // Digits always pass; only non-digits are filtered below.
            if (!char.IsNumber(e.KeyChar))  //如果是非数字
            {
                if (pointChar == e.KeyChar) // 如果是小数点
                {
                    if (flag) //如果小数点存在，对小数点不响应
                    {
                        e.Handled = true;
                    }
                    else   //设置表示小数点存在的变量=true
                    {
                        flag = true;
                    }
                }
                else if (e.KeyChar == '-')
                {
                    // A minus is allowed only with the caret at the start of the box.
                    if (_host.SelectionStart > 0)
                        e.Handled = true;
                    else
                        return;
                }
                else
                {
                    if (e.KeyChar == (char)8)
                    {
                        return;
                    }
                    // Any other non-digit, '+' included, is swallowed.
                    e.Handled = true;
                }

            }

        }

        /// <summary>
        /// Routing the box text through the strText setter clears content the pattern refuses, such
        /// as pasted "1a", before the number is recomputed from what was accepted.
        /// </summary>
        private void _host_KeyUp(object sender, KeyEventArgs e)
        {
            strText = _host.Text;
            if (strText.Length > 0)
            {
                if (strText == "-" || strText == "+")
                    _number = 0;
                else
                    _number = double.Parse(strText);
            }
            else
                _number = 0;
        }

     
    }
}
