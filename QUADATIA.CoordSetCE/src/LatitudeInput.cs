/*
 * Keeps a geodetic latitude as radians, as signed degrees and as a 16-character DD:MM:SS.ffffffH
 * string whose last character is N or S, with S meaning negative. Each of the three setters
 * rebuilds the other forms and pushes the text to a bound TextBox. strText accepts looser input
 * with a sign or a hemisphere suffix and normalizes it. After Regist, KeyPress edits the text by
 * fixed positions and lets the control's own processing finish some keys, KeyUp reparses the text
 * into the numeric fields, and KeyDown marks Delete handled.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace QUADATIA.CoordSetCE
{
    /// <summary>
    /// 大地纬度输入类
    /// 可绑定到Windows.Forms.Textbox输入控件上,提供相应的有效性检验,输出相应的纬度值
    /// 对于输入控件的设置,起始数值为0.000000N
    /// </summary>
    public class LatitudeInput
    {
        // Textbox字符串表达形式
        // DD:MM:SS.SSSS+/-
        // 其中“+/-”为北纬和南纬标识，N表示北纬，S表示南纬
        #region Declarations

        private double _latRad = 0;
        private double _latAng = 0;
        /// <summary>
        /// Layout: 0–1 degrees, 2 ':', 3–4 minutes, 5 ':', 6–7 seconds, 8 '.', 9–14 fraction and 15
        /// the hemisphere letter, making 16 characters, the MaxLength set in Regist.
        /// </summary>
        private string _text = "00:00:00.000000N";
        private TextBox _host;

        #endregion

        #region Properties

        /// <summary>
        /// 弧度表达的纬度
        /// </summary>
        /// <remarks>
        /// 自动对输入值进行规格化，负值表示南纬
        /// </remarks>
        public double latRadian
        {
            get
            {
                return _latRad;
            }
            set
            {
                while(value > (Math.PI/2)) value -= Math.PI;
                while(value < -Math.PI/2) value += Math.PI;

                // Values beyond ±π/2 have π subtracted or added repeatedly, so 100° comes out as
                // −80° and its text ends in S.
                _latRad = value;
                // A 1e-9 degree bias is added before the truncations below, so 30° gives
                // 30.000000001 and '30:00:00.000004N'; the letter follows the sign of the
                // normalized value.
                _latAng = (_latRad * 180 / Math.PI) + 0.000000001;

                double dat = _latAng;
                if(_latAng < 0) dat = -_latAng;
                // dat is the magnitude; d, m and s are the truncated degrees, the truncated
                // minutes and the leftover seconds.
                int d = (int)dat;
                int m = (int)((dat-d) * 60);
                double s = (dat - d - m/60.0)*3600;

                if(value < 0) _text = d.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00.000000") + "S";
                else _text = d.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00.000000") + "N";

                if(_host != null)
                    _host.Text = _text;
            }   
        }
        /// <summary>
        /// 度表达的纬度
        /// </summary>
        /// <remarks>
        /// 自动对输入值进行检验，超出-90到90度的值抛出异常，负值表示南纬
        /// </remarks>
        public double latAngle
        {
            get
            {
                return _latAng;
            }
            set
            {
                // Out-of-range values throw before any state changes; in range no bias is added,
                // e.g. −12.5 gives '12:30:00.000000S' and latRadian of about −0.2182.
                if (value > 90 || value < -90) throw new Exception("Value range exceeds the limit");

                _latAng = value;
                _latRad = (value * Math.PI) / 180;

                double dat = value;
                if (value < 0) dat = -value;
                int d = (int)dat;
                int m = (int)((dat-d) * 60);
                double s = (dat - d - m/60.0)*3600;

                if(value < 0) _text = d.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00.000000") + "S";
                else _text = d.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00.000000") + "N";

                if(_host != null)
                    _host.Text = _text;
            }
        }
        /// <summary>
        /// Textbox的表达的纬度字符串
        /// </summary>
        /// <remarks>
        /// 在设置这个属性的时候,现根据其中N、S的后缀判定该数值为南半球还是北半球,
        /// 如果没有N、S后缀,则根据是否有"-"判定为北纬还是南纬,无符号按照正值处理
        /// </remarks>
        public string strText
        {
            get
            {
                return _text;
            }
            set
            {
                if(value != null) value = value.Trim();

                if(value == null || value.Length == 0)
                {
                    _text = "00:00:00.000000N";
                    _latAng = 0;
                    _latRad = 0;
                }
                else
                {
                    // The hemisphere becomes a suffix and any leading '+', '-' or space is
                    // removed. A trailing N or S in either case wins over the sign; otherwise '-'
                    // adds S and anything else adds N. Input as long as the limit keeps only limit
                    // − 1 characters of the body.
                    if (_host != null && value.Length >= _host.MaxLength)
                    {
                        if ((value.Substring(value.Length - 1)).Equals("N") || (value.Substring(value.Length - 1)).Equals("S")
                            || (value.Substring(value.Length - 1)).Equals("n")|| (value.Substring(value.Length - 1)).Equals("s"))
                        {
                            if ((value.Substring(0, 1)).Equals("+") || (value.Substring(0, 1)).Equals("-") || (value.Substring(0, 1)).Equals(" "))
                            {
                                value = (value.Substring(1, _host.MaxLength - 1)) + (value.Substring(value.Length - 1));
                            }
                            else
                            {
                                value = (value.Substring(0, _host.MaxLength - 1)) + (value.Substring(value.Length - 1));
                            }
                        }
                        else if ((value.Substring(0, 1)).Equals("+") || (value.Substring(0, 1)).Equals(" "))
                        {
                            value = (value.Substring(1, _host.MaxLength - 1)) + "N";
                        }
                        else if ((value.Substring(0, 1)).Equals("-"))
                        {
                            value = (value.Substring(1, _host.MaxLength - 1)) + "S";
                        }
                        else
                        {
                            value = (value.Substring(0, _host.MaxLength - 1)) + "N";
                        }
                    }
                    else
                    {
                        if ((value.Substring(value.Length - 1)).Equals("N") || (value.Substring(value.Length - 1)).Equals("S")
                            || (value.Substring(value.Length - 1)).Equals("n")|| (value.Substring(value.Length - 1)).Equals("s"))
                        {
                            if ((value.Substring(0, 1)).Equals("+") || (value.Substring(0, 1)).Equals("-") || (value.Substring(0, 1)).Equals(" "))
                            {
                                value = (value.Substring(1));
                            }
                        }
                        else if ((value.Substring(0, 1)).Equals("+") || (value.Substring(0, 1)).Equals(" "))
                        {
                            value = (value.Substring(1)) + "N";
                        }
                        else if ((value.Substring(0, 1)).Equals("-"))
                        {
                            value = (value.Substring(1)) + "S";
                        }
                        else
                        {
                            value = value + "N";
                        }
                    }

                    // Only the suffix is uppercased, so 's' counts as S.
                    value = value.Substring(0, value.Length - 1) + value.Substring(value.Length - 1).ToUpper();
                    // Accepts degrees 0–89 as one digit, two digits or a leading 0 plus two, or 90
                    // only with zero minutes and seconds. Minutes and seconds follow the same 0–59
                    // rules as the angle input, and an optional final letter N, E, W or S may
                    // follow.
                    Regex reg = new Regex(@"^(?:(?<d>\d|0?[0-8]\d)((:(?<min>\d|[0-5]\d)(:(?<sec>((?:\d|[0-5]\d)(?:\.\d{0,6})?|(60(?:\.0*)?))))?)?|(:(60(:(?<sec>00?(?:.0{0,6})?))?)?)?)|(?<d>90)(:(?<min>00?)(:(?<sec>00?(?:.0{0,6})?))?)?)(?<mark>[NEWS])?$");	//检察度分秒
                    // The regex checks value with its suffix, while the fields are split from this
                    // suffix-free body.
                    string strTemp = value.Substring(0, value.Length - 1);
                    strTemp = strTemp.Trim(new char[]{':'});

                    if(reg.IsMatch(value))
                    {
                        string[] strS = new string[3];
                        // E.g. '-45:30' became '45:30S', giving d 45, m 30, s 0, the text
                        // '45:30:00.000000S' and latAngle −45.5.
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
                                d = Double.Parse(strS[0]);
                                m = 0;
                                s = 0;
                                break;

                            default:
                                d = 0;
                                m = 0;
                                s = 0;
                                break;
                        }

                        _text = d.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00.000000")+ value.Substring(value.Length - 1);

                        _latAng = d + m/60.0+s/3600.0;
                        _latRad = (_latAng/180)*Math.PI;

                        // The sign comes only from the S suffix; a '-' typed without a suffix was
                        // already turned into S above.
                        if((value.Substring(value.Length - 1)).Equals("S"))
                        {
                            _latAng = -_latAng;
                            _latRad = -_latRad;
                        }
                    }
                    else
                    {
                        // Rejected input resets to zero north rather than keeping the previous
                        // value.
                        _text = "00:00:00.000000N";
                        _latAng = 0;
                        _latRad = 0;
                    }
                }
                if(_host != null)
                    _host.Text = _text;
            }
        }

        #endregion

        #region Operations

        /// <summary>
        /// 绑定到相应的Textbox上
        /// </summary>
        /// <param name="hostTextbox"></param>
        public void Regist(TextBox hostTextbox)
        {
            _host = hostTextbox;
            // The limit is set before strText so its length handling sees 16.
            _host.MaxLength = 16;

            this.strText = _host.Text;
            _host.KeyDown += new KeyEventHandler(_host_KeyDown);
            _host.KeyPress += new KeyPressEventHandler(_host_KeyPress);
            _host.KeyUp += new KeyEventHandler(_host_KeyUp);
        }

        /// <summary>
        /// 从相应的控件上解绑
        /// </summary>
        public void UnRegist()
        {
            if(_host == null) return;

            // Fresh delegates compare equal to the ones added, so these lines unhook the handlers;
            // the limit then returns to the usual TextBox default.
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
            // Delete is marked handled, leaving the fixed layout to the KeyPress rules.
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

            // Characters 22 and 3 pass through to the control untouched.
            if(e.KeyChar == 22 || e.KeyChar == 3)
            {
                return;
            }

            if(_host.SelectionLength > 0) _host.SelectionLength = 0;

            // There is no sign slot here, so the caret index n is a text index directly.
            string strTemp = _host.Text;
            int n = _host.SelectionStart;

            // With the caret after the letter, key 8 only moves the caret back before it.
            // Otherwise a '0' is inserted at the caret, or before the separator when the caret
            // sits just after ':' or '.', and the event stays unhandled so the control's own
            // processing of the key still runs on the new text.
            if(e.KeyChar == 8)
            {
                if(n == _host.MaxLength)
                {
                    _host.SelectionStart = _host.MaxLength - 1;
                    e.Handled = true;
                    return;
                }

                if(n > 0)
                {
                    if(n == 3)
                    {
                        n = 2;
                    }
                    else if(n == 6)
                    {
                        n = 5;
                    }
                    else if(n == 9)
                    {
                        n = 8;
                    }
                    strTemp = strTemp.Insert(n, "0");
                    _host.Text = strTemp;
                    _host.SelectionStart = n;
                }
                return;
            }

            // On success the character at n is removed and the event left unhandled, so the
            // control inserts the typed digit there and the length returns to 16; positions 2, 5
            // and 8 hold separators and are skipped.
            if(char.IsNumber(e.KeyChar))
            {
                if(n < _host.MaxLength - 1)
                {
                    if(n == 2 || n == 5 || n == 8)
                    {
                        n++;
                    }

                    string strTemp2;

                    // The trial string has the digit in place, so the regex sees the text as it
                    // would end up, suffix included.
                    strTemp2 = strTemp.Substring(0, n) + e.KeyChar.ToString() + strTemp.Substring(n + 1);
                    Regex reg2 = new Regex(@"^(?:(?<d>\d|0?[0-8]\d)((:(?<min>\d|[0-5]\d)(:(?<sec>((?:\d|[0-5]\d)(?:\.\d{0,6})?|(60(?:\.0*)?))))?)?|(:(60(:(?<sec>00?(?:.0{0,6})?))?)?)?)|(?<d>90)(:(?<min>00?)(:(?<sec>00?(?:.0{0,6})?))?)?)(?<mark>[NEWS])?$");	//检察度分秒
                 
                    if(!reg2.IsMatch(strTemp2))
                    {
                        Regex reg = new Regex(@"^9.{14}$");
                        if(reg.IsMatch(strTemp2))
                        {
                            _host.Text = "90:00:00.000000N";
                            _host.SelectionStart = 1;
                        }
                        // Rejected digits are swallowed.
                        e.Handled = true;
                    }
                    else
                    {
                        strTemp = strTemp.Remove(n, 1);
                        _host.Text = strTemp;
                        _host.SelectionStart = n;
                    }
                }
                else
                {
                    return;
                }
            }
            else if(n == _host.MaxLength - 1)
            {
                if(e.KeyChar.ToString().Equals("N") || e.KeyChar.ToString().Equals("S")
                    || e.KeyChar.ToString().Equals("n") || e.KeyChar.ToString().Equals("s"))
                {
                    _host.Text = strTemp.Substring(0, n) + e.KeyChar.ToString().ToUpper();
                    _host.SelectionStart = n + 1;
                    e.Handled = true;
                }
                else
                {
                    return;
                }
            }
        }

        private void _host_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Reparses the control text after each key so latAngle and latRadian follow the edits.
            this._text = _host.Text;

            double d, m, s;
            string[] strS = new string[3];
            // The last character is assumed to be the hemisphere letter and is dropped before
            // splitting; an emptied box has no fields.
            strS = (_text.Length > 0 ? _text.Substring(0, _text.Length - 1) : "").Split(new char[]{':'});

            // A FormatException or a field count other than three resets the text to zero north.
            if(strS.Length == 3)
            {
                try
                {
                    d = Double.Parse(strS[0]);
                    m = Double.Parse(strS[1]);
                    s = Double.Parse(strS[2]);
                }
                catch(FormatException)
                {
                    d = s = m = 0;
                    this._text = "00:00:00.000000N";
                }
            }
            else
            {
                d = s = m = 0;
                this._text = "00:00:00.000000N";
            }

            this._latAng = d + m/60.0 + s/3600.0;
            this._latRad = (this._latAng/180)*Math.PI;

            // The hemisphere letter, not a sign, makes the value negative.
            if((this._text.Substring(this._text.Length - 1)).Equals("S"))
            {
                this._latAng = -this._latAng;
                this._latRad = -this._latRad;
            }
        }

        #endregion
    }
}
