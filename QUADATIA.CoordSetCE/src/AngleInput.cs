/*
 * Keeps one angle in three matching forms: radians, signed decimal degrees and a 17-character
 * sign-plus-DDD:MM:SS.ffffff string. It can also take over a TextBox so the user edits that string
 * in place. Each property setter recomputes the other two forms and, when a control is bound,
 * writes the string back to it. Regist fixes the control's length, normalizes its current text
 * through strText and hooks three key events: KeyDown marks Delete handled, KeyPress turns
 * keystrokes into overwrites of fixed positions, and KeyUp reparses the text into the numeric
 * fields. UnRegist unhooks them and drops the control.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace QUADATIA.CoordSetCE
{
    /// <summary>
    /// 输入一个角度。
    /// 可绑定到一个Textbox控件上，对该控件输入的字符进行检查，
    /// 符合要求的角度输入和非法字符输入的标志生成。
    /// <para>Angle结果的±来自_host.Text，以输入的符号为准，没有符号就是正值</para>
    /// </summary>
    public class AngleInput
    {
        #region Declarations

        /// <summary>
        /// Radians and signed decimal degrees of the same angle; the three setters and KeyUp always
        /// assign both together.
        /// </summary>
        double _Rad = 0;
        double _Ang = 0;
        /// <summary>
        /// Layout by index: 0 is the sign (space or '-'), 1–3 degrees, 4 ':', 5–6 minutes, 7 ':',
        /// 8–9 whole seconds, 10 '.', and 11–16 the fraction, making 17 characters, the MaxLength
        /// set in Regist.
        /// </summary>
        string _text = " 000:00:00.000000"; 
        /// <summary>
        /// Null until Regist; while null, the setters skip writing text back.
        /// </summary>
        TextBox _host;		// 绑定的控件　

        #endregion

        #region Properties
        /// <summary>
        /// 以弧度为单位的角度值
        /// </summary>
        public double Radian
        {
            get
            {
                return _Rad;
            }
            set
            {
                // Whole turns are removed until the value lies in [−2π, 2π]; the sign is kept, so
                // −π/2 stays negative and prints with '-'.
                while(value > (Math.PI*2))
                    value -= 2*Math.PI;
                while(value < -(Math.PI*2))
                    value += 2*Math.PI;

                _Rad = value;

                string strSign = string.Empty;
                double ratRad = 0.0;

                if(_Rad < 0)
                {
                    strSign ="-";
                    ratRad = Math.Abs(_Rad);
                }
                else
                {
                    strSign =" ";
                    ratRad = _Rad;
                }
               
                // Degrees come from the magnitude plus a 1e-9 bias applied before the truncations
                // below; the bias stays in Angle and shows in the text, e.g. π/6 gives
                // 30.000000001° and ' 030:00:00.000004'.
                _Ang = (ratRad * 180 / Math.PI) +  0.000000001;

                int d = (int)_Ang;
                int m = (int)((_Ang - d) * 60);
                double s = (_Ang - d - m / 60.0)*3600;

                _text = strSign + d.ToString("000") + ":" + m.ToString("00") + ":" + s.ToString("00.000000");
                if(strSign == "-") _Ang = -_Ang;
                
                // 反映到Host上去
                if(_host != null)
                {
                	_host.Text = _text;
                }
            }
        }
        /// <summary>
        /// 以角度为单位的角度值
        /// </summary>
        public double Angle
        {
            get
            {
                return _Ang;
            }
            set
            {
                while(value > 360) value -= 360;		// 规格化
                _Ang = value;
                _Rad = (value * Math.PI) / 180;

                string strSign = string.Empty;
                
                if(_Ang < 0)
                {
                    strSign ="-";
                    // _Ang is made positive here for formatting; its sign is given back after.
                    _Ang = Math.Abs(_Ang);
                }
                else
                {
                    strSign =" ";
                }
               
                int d = (int)_Ang;
                int m = (int)((_Ang - d) * 60);
                double s = (_Ang - d - m / 60.0)*3600;

                _text = strSign + d.ToString("000") + ":" + m.ToString("00") + ":" + s.ToString("00.000000");
                if(strSign == "-") _Ang = -_Ang;
                
                // 反映到Host上去
                if(_host != null) _host.Text = _text;
            }
        }

        /// <summary>
        /// Textbox的表达的角度字符串
        /// </summary>
        public string strText
        {
            get
            {
                return _text;
            }
            set
            {
                // Null or blank input resets all three forms to zero; anything else goes through
                // sign stripping, a regex range check and a field split.
                if(value != null)
                    value = value.Trim();

                if(value == null || value.Length == 0)
                {
                    _text = " 000:00:00.000000";
                    _Ang = 0.0;
                    _Rad = 0.0;
                }
                else
                {
                    // 检查输入的字符串的长度是否超过控件的显示范围
                    // 长度为17位
                    if(_host != null && value.Length > _host.MaxLength)
                    {
                        // Input longer than the control's limit is cut to one character less than
                        // that limit before parsing.
                        value = value.Substring(0, _host.MaxLength - 1);
                    }
                    
                    // Accepted forms, sign excluded: degrees 0–359 alone or followed by ':minutes'
                    // and ':seconds'; minutes 0–59 in one or two digits; seconds 0–59 with up to
                    // six decimals, or 60 with a zero fraction; minutes of 60 only with zero
                    // seconds; 360 only with zero minutes and seconds. Trailing parts may be left
                    // out.
                    Regex reg = new Regex(@"^(?:(?<d>\d{0,2}|[0-2]\d{0,2}|3[0-5]\d{0,1})((:(?<min>\d|[0-5]\d)(:(?<sec>((?:\d|[0-5]\d)(?:\.\d{0,6})?|(60(?:\.0*)?))))?)?|(:(60(:(?<sec>00?(?:.0{0,6})?))?)?)?)|(?<d>360)(:(?<min>00?)(:(?<sec>00?(?:.0{0,6})?))?)?)$");	//检察度分秒
                    string strTemp = string.Empty;

                    // One leading '-', ' ' or '+' is removed here; the sign is read from value
                    // again later, so only '-' makes the result negative.
                    if((value.Substring(0, 1)).Equals("-") || (value.Substring(0, 1)).Equals(" ") || (value.Substring(0, 1)).Equals("+"))
                        strTemp = value.Substring(1);
                    else
                        strTemp = value;

                    
                    // Colons at either end are dropped, so '12:' parses as 12 degrees.
                    strTemp = strTemp.Trim(new char[]{':'});

                    if(reg.IsMatch(strTemp))
                    {
                        string[] strS = new string[3];
                        // E.g. '-12:30:36' leaves '12:30:36', giving d 12, m 30, s 36, so Angle is
                        // −12.51 and the text '-012:30:36.000000'.
                        strS = strTemp.Split(new char[]{':'});

                        double d,m,s;
                        switch(strS.Length)
                        {
                            case 3:
                                d = Double.Parse(strS[0]);
                                m = Double.Parse(strS[1]);
                                s = Double.Parse(strS[2]);
                                break;

                            case 2:
                                d = Double.Parse(strS[0]);
                                m = Double.Parse(strS[1]);
                                s = 0;
                                break;

                            case 1:
                                d = strS[0].Length > 0 ? Double.Parse(strS[0]) : 0;
                                m = 0;
                                s = 0;
                                break;

                            default:
                                d = 0;
                                m = 0;
                                s = 0;
                                break;
                        }
                        _Ang = d + m/60.0+s/3600.0;

                        _Rad = (_Ang/180)*Math.PI;

                        if((value.Substring(0, 1)).Equals("-"))
                        {
                            _Ang = -_Ang;
                            _Rad = -_Rad;
                            _text = value.Substring(0, 1) + d.ToString("000") + ":" + m.ToString("00") + ":" + s.ToString("00.000000");
                        }
                        else
                        {
                            _text = " " + d.ToString("000") + ":" + m.ToString("00") + ":" + s.ToString("00.000000");
                        }
                    }
                    else
                    {
                        // Input failing the pattern is not kept; the angle falls back to zero.
                        _text = " 000:00:00.000000";
                        _Ang = 0.0;
                        _Rad = 0.0;
                    }
                }
                if(_host != null) _host.Text = _text;
            }
        }

        #endregion
        
        #region Operatios

        /// <summary>
        /// 绑定到相应的控件上
        /// </summary>
        /// <param name="hostTextbox">Textbox输入控件</param>
        public void Regist(TextBox hostTextbox)
        {
            _host = hostTextbox;
            // The limit is set before strText is assigned, so its truncation step already uses 17.
            _host.MaxLength = 17;
            this.strText = _host.Text;
            _host.KeyDown += new KeyEventHandler(_host_KeyDown);
            _host.KeyPress += new KeyPressEventHandler(_host_KeyPress);
            _host.KeyUp += new KeyEventHandler(_host_KeyUp);
        }

        /// <summary>
        /// 从相应的控件上解绑。
        /// </summary>
        public void UnRegist()
        {
            if(_host == null) return;
            _host.KeyDown -= new KeyEventHandler(_host_KeyDown);
            _host.KeyPress -= new KeyPressEventHandler(_host_KeyPress);
            _host.KeyUp -= new KeyEventHandler(_host_KeyUp);    
            _host.MaxLength = 32767;
            _host  = null;
        }
        #endregion

        #region Private Members

        private void _host_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Delete is marked handled, leaving the fixed-width text to the KeyPress rules.
            if(e.KeyData == Keys.Delete)
            {
                e.Handled = true;
                return;
            }
        }

        private void _host_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if(_host.ReadOnly)
            {
                e.Handled = true;
                return;
            }
            if(e.KeyChar == 22 || e.KeyChar == 3)
            {
                return;
            }
            // Any selection is collapsed so each edit acts on the single position at the caret.
            if(_host.SelectionLength > 0) _host.SelectionLength = 0;

            // strTemp drops the sign slot, so its index k matches control position k+1.
            string strTemp = _host.Text.Substring(1);
            int n = _host.SelectionStart;

            // For digits, n ends as the strTemp index of the character right of the caret; a caret
            // at 0 is moved past the sign slot first, except for key 8 and '-'.
            if(n == 0 && e.KeyChar != 8 && e.KeyChar != '-')
            {
                n++;
            }
            n = n - 1;
            // For key 8, n is the control-text index of the character left of the caret.
            // Separators at 4, 7 and 10 are stepped over so the digit before them is zeroed, e.g.
            // caret 5 zeroes position 3. Position 0 resets the sign to a space; a caret at 0 gives
            // −1 and changes nothing.
            if(e.KeyChar == 8)
            {
                if(n == 4)
                {
                    n = 3;
                }
                else if(n == 7)
                {
                    n = 6;
                }
                else if(n == 10)
                {
                    n = 9;
                }
                if(n > 0)
                {
                    _host.Text = _host.Text.Substring(0, n) + "0" + _host.Text.Substring(n + 1);
                    _host.SelectionStart = n ;
                }
                else if(n == 0)
                {
                    _host.Text = " " + strTemp;
                    _host.SelectionStart = 0;
                }
                e.Handled = true;
                return;
            }

            if(char.IsNumber(e.KeyChar))
            {
                if(n < _host.MaxLength - 1)
                {
                    // strTemp positions 3, 6 and 9 hold ':', ':' and '.', so the digit goes into
                    // the next slot.
                    if(n == 3 || n == 6 || n == 9)
                    {
                        n++;
                    }

                    // The typed digit overwrites one character, keeping the length fixed, and the
                    // result must pass the same pattern that strText uses.
                    string strTemp2 = strTemp.Substring(0, n) + e.KeyChar.ToString() + strTemp.Substring(n + 1);

                    Regex reg2 = new Regex(@"^(?:(?<d>\d{0,2}|[0-2]\d{0,2}|3[0-5]\d{0,1})((:(?<min>\d|[0-5]\d)(:(?<sec>((?:\d|[0-5]\d)(?:\.\d{0,6})?|(60(?:\.0*)?))))?)?|(:(60(:(?<sec>00?(?:.0{0,6})?))?)?)?)|(?<d>360)(:(?<min>00?)(:(?<sec>00?(?:.0{0,6})?))?)?)$");	//检察度分秒
                    
                    if(!reg2.IsMatch(strTemp2))
                    {
                        Regex reg = new Regex(@"^36.{12}$");
                        if(reg.IsMatch(strTemp2))
                        {
                            _host.Text = _host.Text.Substring(0, 3) + "0:00:00.000000";
                            _host.SelectionStart = 3;
                        }
                        e.Handled = true;
                    }
                    else
                    {
                        // The sign slot is kept and the caret moves past the written digit, e.g.
                        // caret 1 and '1' give ' 100:00:00.000000' with caret 2.
                        _host.Text = _host.Text.Substring(0, 1) + strTemp2;
                        _host.SelectionStart = n + 2;
                        e.Handled = true;
                    }
                }
                else
                {
                    return;
                }
            }

            // '-' is accepted only with the caret at position 0, where it replaces the sign slot.
            if(e.KeyChar == '-')
            {
                if(_host.SelectionStart > 0)
                {
                    e.Handled = true;
                }
                else
                {
                    _host.Text = e.KeyChar.ToString() + strTemp;
                    _host.SelectionStart = 1;
                    e.Handled = true;
                }
                return;
            }
        }

        private void _host_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Reparses whatever the control now shows, so Angle and Radian follow each keystroke.
            this._text = _host.Text;

            double d, m, s;
            string[] strS = new string[3];
            // The sign slot is skipped before splitting into degree, minute and second fields; an
            // emptied box has no fields.
            strS = (_text.Length > 0 ? _text.Substring(1,_text.Length - 1) : "").Split(new char[]{':'});

            // Only a text with three numeric fields is read; anything else resets the stored text
            // to zero.
            if(strS.Length == 3 && Double.TryParse(strS[0], out d) && Double.TryParse(strS[1], out m) && Double.TryParse(strS[2], out s))
            {
                d = Double.Parse(strS[0]);
                m = Double.Parse(strS[1]);
                s = Double.Parse(strS[2]);
            }
            else
            {
                d = s = m = (double)0;
                this._text = " 000:00:00.000000";
            }

            this._Ang = d + m/60.0 + s/3600.0;
            this._Rad = (this._Ang/180)*Math.PI;

            if((this._text.Substring(0, 1)).Equals("-"))
            {
                this._Ang = -this._Ang;
                this._Rad = -this._Rad;
            }
        }
        #endregion
    }
}
