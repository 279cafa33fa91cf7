/*
 * Writes an HTML report table into a StreamWriter that the caller opens, flushes and disposes, one
 * tag fragment per line. A caller writes a heading with WriteTitleLine, then WriteTableOpen, then
 * any number of rows, then WriteTableClose. Nothing here tracks that order, so a skipped or
 * repeated call goes straight into the output. Each row method writes an opening TR, one TD per
 * string argument in argument order, and a closing TR. The first cell sits inside an A element and
 * is left-aligned, and the later cells are right-aligned in all but one overload. The Red variants
 * differ from the plain ones only in giving the TR a pale red background.
 */
using System.IO;

namespace MELROTOR
{
    /// <summary>
    /// 静态帮助类
    /// </summary>
    public class HtmlHelper
    {
        /// <summary>
        /// Starts a table with no border, one pixel between cells and 95% of the container's width,
        /// then opens its TBODY. It writes no TR, because each row method opens and closes its own
        /// row, so a table opened here needs at least one row call before WriteTableClose to show
        /// anything.
        /// </summary>
        public static void WriteTableOpen(StreamWriter wt)
        {
            // The backslash-escaped quotes keep the percent width quoted in the output, giving
            // width="95%". The other attributes are bare tokens.
            wt.WriteLine("<TABLE border=0 cellSpacing=1 width=\"95%\">");
            // TBODY stays open until WriteTableClose, so every row written in between lands inside
            // it in call order.
            wt.WriteLine("<TBODY>");
        }

        /// <summary>
        /// Ends what WriteTableOpen started. Call it once after the last row and before the caller
        /// flushes or disposes the writer, or the page ends inside the table.
        /// </summary>
        public static void WriteTableClose(StreamWriter wt)
        {
            // Writes the closing TR, TBODY and TABLE tags together on one line, unlike the row
            // methods, which put each tag on its own line.
            wt.WriteLine("</TR></TBODY></TABLE>");
        }

        /// <summary>
        /// 网页标题
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="txt"></param>
        public static void WriteTitleLine(StreamWriter wt, string txt, string name)
        {
            // The name argument becomes the anchor's name attribute, so other markup can link to
            // this heading with a fragment such as #name. It is written unquoted, so it has to be
            // a single token with no spaces or '>' for the anchor to keep the whole value. The
            // text goes in verbatim after the size and bold tags. A null txt or name joins as an
            // empty string, because C# string concatenation treats null as empty, and no exception
            // is raised.
            wt.WriteLine("<P><A name=" + name + "><BR><FONT size=+2><B>" + txt + "</A><P>");
        }

        /// <summary>
        /// 两个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        public static void WriteTableLine(StreamWriter wt, string s1, string s2)
        {
            // This is the only overload in which both cells are left-aligned; the red two-cell
            // version right-aligns the second. A call with ("Rows", "12") writes four lines: <TR>,
            // a TD holding <A>Rows</A>, a TD holding 12, and </TR>.
            wt.WriteLine("<TR>");
            // The A element around the first cell has no attributes, and every row method here
            // wraps its first cell the same way. A null s1 yields an empty <A></A> rather than an
            // exception.
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            // The value goes in verbatim, so any markup in it is rendered as markup.
            wt.WriteLine("<TD vAlign=center align=left>" + s2 + "</TD>");
            // Each row closes its own TR, so rows of different widths can follow one another in
            // the same table without extra calls.
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 三个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        public static void WriteTableLine(StreamWriter wt, string s1, string s2, string s3)
        {
            // Three cells give five output lines: the TR, one left-aligned label cell, two
            // right-aligned value cells, and the closing TR. Values are not encoded, so a caller
            // who wants <, > or & shown as text must pass them already encoded.
            wt.WriteLine("<TR>");
            // The first argument is always the left-hand label; the remaining arguments fill cells
            // left to right in the order they are passed.
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s3 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 四个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        /// <param name="s4"></param>
        public static void WriteTableLine(StreamWriter wt, string s1, string s2, string s3, string s4)
        {
            // Four cells give six lines, following the rule of N cells producing N + 2 WriteLine
            // calls. The C# compiler chooses this overload purely because four strings follow the
            // writer, so passing one more or one fewer string silently selects a different width.
            wt.WriteLine("<TR>");
            // As in every overload, only this first cell is left-aligned, so labels line up on the
            // left while numbers line up on the right.
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s4 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 八个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        /// <param name="s4"></param>
        /// <param name="s5"></param>
        /// <param name="s6"></param>
        /// <param name="s7"></param>
        /// <param name="s8"></param>
        public static void WriteTableLine(StreamWriter wt, string s1, string s2, string s3, string s4, string s5, string s6, string s7, string s8)
        {
            // Eight cells produce ten lines. None of these methods checks that every row in a
            // table has the same width, so a row written with this overload next to a nine-cell
            // row leaves the last column of this row empty.
            wt.WriteLine("<TR>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s8 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 九个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        /// <param name="s4"></param>
        /// <param name="s5"></param>
        /// <param name="s6"></param>
        /// <param name="s7"></param>
        /// <param name="s8"></param>
        /// <param name="s9"></param>
        public static void WriteTableLine(StreamWriter wt, string s1, string s2, string s3, string s4, string s5, string s6, string s7, string s8, string s9)
        {
            // Nine cells produce eleven lines. Any exception thrown by the writer, such as one
            // from a disposed stream, stops the method partway through, leaving an unterminated
            // row in whatever was already written.
            wt.WriteLine("<TR>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s9 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 七个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        /// <param name="s4"></param>
        /// <param name="s5"></param>
        /// <param name="s6"></param>
        /// <param name="s7"></param>
        public static void WriteTableLine(StreamWriter wt, string s1, string s2, string s3, string s4, string s5, string s6, string s7)
        {
            // Seven cells produce nine lines. The strings are written as given, so number
            // formatting, including decimal separators and digit grouping, has to be done by the
            // caller before the call.
            wt.WriteLine("<TR>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s7 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 六个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        /// <param name="s4"></param>
        /// <param name="s5"></param>
        /// <param name="s6"></param>
        public static void WriteTableLine(StreamWriter wt, string s1, string s2, string s3, string s4, string s5, string s6)
        {
            // Six cells produce eight lines. The method never flushes the writer, so the row
            // reaches the file only when the caller flushes or disposes it.
            wt.WriteLine("<TR>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s6 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 五个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        /// <param name="s4"></param>
        /// <param name="s5"></param>
        public static void WriteTableLine(StreamWriter wt, string s1, string s2, string s3, string s4, string s5)
        {
            // Five cells produce seven lines. A null argument anywhere becomes an empty cell
            // instead of shifting the later values, so column positions stay fixed for a given
            // overload.
            wt.WriteLine("<TR>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s5 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 十个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <param name="v4"></param>
        /// <param name="v5"></param>
        /// <param name="v6"></param>
        /// <param name="v7"></param>
        /// <param name="v8"></param>
        /// <param name="v9"></param>
        /// <param name="v10"></param>
        public static void WriteTableLine(StreamWriter wt, string v1, string v2, string v3, string v4, string v5, string v6, string v7, string v8, string v9, string v10)
        {
            // Ten cells produce twelve lines. From this width upward the parameters are named v1,
            // v2 and so on instead of s1, s2; the names have no effect on the output, which is
            // identical in pattern to the narrower overloads.
            wt.WriteLine("<TR>");
            // The label cell is the only one with left alignment, matching every other overload.
            wt.WriteLine("<TD vAlign=center align=left><A>" + v1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v9 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v10 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 十一个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <param name="v4"></param>
        /// <param name="v5"></param>
        /// <param name="v6"></param>
        /// <param name="v7"></param>
        /// <param name="v8"></param>
        /// <param name="v9"></param>
        /// <param name="v10"></param>
        /// <param name="v11"></param>
        public static void WriteTableLine(StreamWriter wt, string v1, string v2, string v3, string v4, string v5, string v6, string v7, string v8, string v9, string v10, string v11)
        {
            // Eleven cells produce thirteen lines. This is the widest plain row whose red
            // counterpart, the eleven-argument WriteTableLineRed, also exists. Red rows of twelve,
            // thirteen and fourteen cells have no overload here.
            wt.WriteLine("<TR>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + v1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v9 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v10 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v11 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 十二个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <param name="v4"></param>
        /// <param name="v5"></param>
        /// <param name="v6"></param>
        /// <param name="v7"></param>
        /// <param name="v8"></param>
        /// <param name="v9"></param>
        /// <param name="v10"></param>
        /// <param name="v11"></param>
        /// <param name="v12"></param>
        public static void WriteTableLine(StreamWriter wt, string v1, string v2, string v3, string v4, string v5, string v6, string v7, string v8, string v9, string v10, string v11, string v12)
        {
            // Twelve cells produce fourteen lines. The plain overloads cover two through twelve
            // cells and then fourteen through seventeen, so a thirteen-cell call matches no
            // overload and fails to compile rather than picking a neighbouring width.
            wt.WriteLine("<TR>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + v1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v9 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v10 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v11 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v12 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 十四个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <param name="v4"></param>
        /// <param name="v5"></param>
        /// <param name="v6"></param>
        /// <param name="v7"></param>
        /// <param name="v8"></param>
        /// <param name="v9"></param>
        /// <param name="v10"></param>
        /// <param name="v11"></param>
        /// <param name="v12"></param>
        /// <param name="v13"></param>
        /// <param name="v14"></param>
        public static void WriteTableLine(StreamWriter wt, string v1, string v2, string v3, string v4, string v5, string v6, string v7, string v8, string v9, string v10, string v11, string v12, string v13, string v14)
        {
            // Fourteen cells produce sixteen lines. The body repeats the single-cell pattern once
            // per argument, so a change to cell attributes has to be made in every overload, plain
            // and red, to keep the columns consistent.
            wt.WriteLine("<TR>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + v1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v9 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v10 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v11 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v12 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v13 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v14 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 十五个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <param name="v4"></param>
        /// <param name="v5"></param>
        /// <param name="v6"></param>
        /// <param name="v7"></param>
        /// <param name="v8"></param>
        /// <param name="v9"></param>
        /// <param name="v10"></param>
        /// <param name="v11"></param>
        /// <param name="v12"></param>
        /// <param name="v13"></param>
        /// <param name="v14"></param>
        /// <param name="v15"></param>
        public static void WriteTableLine(StreamWriter wt, string v1, string v2, string v3, string v4, string v5, string v6, string v7, string v8, string v9, string v10, string v11, string v12, string v13, string v14, string v15)
        {
            // Fifteen cells produce seventeen lines. The fifteen-argument WriteTableLineRed writes
            // the same cells with only a background colour added, so a caller can switch between
            // the two per row without changing the column layout.
            wt.WriteLine("<TR>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + v1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v9 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v10 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v11 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v12 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v13 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v14 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v15 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 十六个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <param name="v4"></param>
        /// <param name="v5"></param>
        /// <param name="v6"></param>
        /// <param name="v7"></param>
        /// <param name="v8"></param>
        /// <param name="v9"></param>
        /// <param name="v10"></param>
        /// <param name="v11"></param>
        /// <param name="v12"></param>
        /// <param name="v13"></param>
        /// <param name="v14"></param>
        /// <param name="v15"></param>
        /// <param name="v16"></param>
        public static void WriteTableLine(StreamWriter wt, string v1, string v2, string v3, string v4, string v5, string v6, string v7, string v8, string v9, string v10, string v11, string v12, string v13, string v14, string v15, string v16)
        {
            // Sixteen cells produce eighteen lines. The red counterparts are the sixteen-argument
            // WriteTableLineRed and WriteTableLineRed2, which both write identical markup.
            wt.WriteLine("<TR>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + v1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v9 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v10 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v11 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v12 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v13 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v14 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v15 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v16 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 十七个参数的表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <param name="v4"></param>
        /// <param name="v5"></param>
        /// <param name="v6"></param>
        /// <param name="v7"></param>
        /// <param name="v8"></param>
        /// <param name="v9"></param>
        /// <param name="v10"></param>
        /// <param name="v11"></param>
        /// <param name="v12"></param>
        /// <param name="v13"></param>
        /// <param name="v14"></param>
        /// <param name="v15"></param>
        /// <param name="v16"></param>
        /// <param name="v17"></param>
        public static void WriteTableLine(StreamWriter wt, string v1, string v2, string v3, string v4, string v5, string v6, string v7, string v8, string v9, string v10, string v11, string v12, string v13, string v14, string v15, string v16, string v17)
        {
            // Seventeen cells produce nineteen lines. This is the widest row the class supports in
            // either colour; a wider table needs a new overload, because the argument count alone
            // decides which method runs.
            wt.WriteLine("<TR>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + v1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v9 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v10 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v11 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v12 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v13 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v14 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v15 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v16 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v17 + "</TD>");
            wt.WriteLine("</TR>");
        }

        #region 超限标红
        /// <summary>
        /// 十五个参数的红色表格
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <param name="v4"></param>
        /// <param name="v5"></param>
        /// <param name="v6"></param>
        /// <param name="v7"></param>
        /// <param name="v8"></param>
        /// <param name="v9"></param>
        /// <param name="v10"></param>
        /// <param name="v11"></param>
        /// <param name="v12"></param>
        /// <param name="v13"></param>
        /// <param name="v14"></param>
        /// <param name="v15"></param>
        public static void WriteTableLineRed(StreamWriter wt, string v1, string v2, string v3, string v4, string v5, string v6, string v7, string v8, string v9, string v10, string v11, string v12, string v13, string v14, string v15)
        {
            // Fifteen cells as in the plain fifteen-argument WriteTableLine. The only difference
            // is the bgcolor attribute on the TR, which tints the whole row pale red while every
            // cell keeps the same alignment.
            wt.WriteLine("<TR bgcolor=#FFC8C8>");//防晕
            wt.WriteLine("<TD vAlign=center align=left><A>" + v1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v9 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v10 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v11 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v12 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v13 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v14 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v15 + "</TD>");
            // The row is self-contained, so a highlighted row can sit between plain rows of the
            // same table.
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 十六个参数的红色表格
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <param name="v4"></param>
        /// <param name="v5"></param>
        /// <param name="v6"></param>
        /// <param name="v7"></param>
        /// <param name="v8"></param>
        /// <param name="v9"></param>
        /// <param name="v10"></param>
        /// <param name="v11"></param>
        /// <param name="v12"></param>
        /// <param name="v13"></param>
        /// <param name="v14"></param>
        /// <param name="v15"></param>
        /// <param name="v16"></param>
        public static void WriteTableLineRed(StreamWriter wt, string v1, string v2, string v3, string v4, string v5, string v6, string v7, string v8, string v9, string v10, string v11, string v12, string v13, string v14, string v15, string v16)
        {
            // Sixteen cells produce eighteen lines, with the TR carrying the same pale red
            // background as every other Red method, so all highlighted rows share one colour.
            wt.WriteLine("<TR bgcolor=#FFC8C8>");//防晕
            wt.WriteLine("<TD vAlign=center align=left><A>" + v1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v9 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v10 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v11 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v12 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v13 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v14 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v15 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v16 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 十六个参数的红色表格
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <param name="v4"></param>
        /// <param name="v5"></param>
        /// <param name="v6"></param>
        /// <param name="v7"></param>
        /// <param name="v8"></param>
        /// <param name="v9"></param>
        /// <param name="v10"></param>
        /// <param name="v11"></param>
        /// <param name="v12"></param>
        /// <param name="v13"></param>
        /// <param name="v14"></param>
        /// <param name="v15"></param>
        /// <param name="v16"></param>
        public static void WriteTableLineRed2(StreamWriter wt, string v1, string v2, string v3, string v4, string v5, string v6, string v7, string v8, string v9, string v10, string v11, string v12, string v13, string v14, string v15, string v16)
        {
            // Writes exactly the same lines as the sixteen-argument WriteTableLineRed. Because it
            // has its own name, the compiler never selects it through overload resolution; only a
            // call naming WriteTableLineRed2 reaches it, and an edit to one of the two methods
            // does not change the other.
            wt.WriteLine("<TR bgcolor=#FFC8C8>");//防晕
            wt.WriteLine("<TD vAlign=center align=left><A>" + v1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v9 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v10 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v11 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v12 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v13 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v14 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v15 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v16 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 十七个参数的红色表格
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <param name="v4"></param>
        /// <param name="v5"></param>
        /// <param name="v6"></param>
        /// <param name="v7"></param>
        /// <param name="v8"></param>
        /// <param name="v9"></param>
        /// <param name="v10"></param>
        /// <param name="v11"></param>
        /// <param name="v12"></param>
        /// <param name="v13"></param>
        /// <param name="v14"></param>
        /// <param name="v15"></param>
        /// <param name="v16"></param>
        /// <param name="v17"></param>
        public static void WriteTableLineRed(StreamWriter wt, string v1, string v2, string v3, string v4, string v5, string v6, string v7, string v8, string v9, string v10, string v11, string v12, string v13, string v14, string v15, string v16, string v17)
        {
            // Seventeen cells produce nineteen lines. This is the widest highlighted row and
            // mirrors the seventeen-argument WriteTableLine apart from the bgcolor on the TR.
            wt.WriteLine("<TR bgcolor=#FFC8C8>");//防晕
            wt.WriteLine("<TD vAlign=center align=left><A>" + v1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v9 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v10 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v11 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v12 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v13 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v14 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v15 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v16 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v17 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 两个参数的红色表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        public static void WriteTableLineRed(StreamWriter wt, string s1, string s2)
        {
            // In this two-cell red row the second cell is right-aligned, whereas the plain
            // two-cell WriteTableLine left-aligns it. Switching a row between the two therefore
            // also moves its value to the other side of the cell.
            wt.WriteLine("<TR bgcolor=#FFC8C8>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 三个参数的红色表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        public static void WriteTableLineRed(StreamWriter wt, string s1, string s2, string s3)
        {
            // Three cells produce five lines, laid out the same as the plain three-cell row apart
            // from the row background.
            wt.WriteLine("<TR bgcolor=#FFC8C8>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s3 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 四个参数的红色表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        /// <param name="s4"></param>
        public static void WriteTableLineRed(StreamWriter wt, string s1, string s2, string s3, string s4)
        {
            // Four cells produce six lines. Whether a row is written red or plain is decided
            // entirely by the caller choosing which method to call; nothing here inspects the
            // values.
            wt.WriteLine("<TR bgcolor=#FFC8C8>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s4 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 八个参数的红色表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        /// <param name="s4"></param>
        /// <param name="s5"></param>
        /// <param name="s6"></param>
        /// <param name="s7"></param>
        /// <param name="s8"></param>
        public static void WriteTableLineRed(StreamWriter wt, string s1, string s2, string s3, string s4, string s5, string s6, string s7, string s8)
        {
            // Eight cells produce ten lines. As with the plain rows, the values are inserted
            // verbatim and a null becomes an empty cell.
            wt.WriteLine("<TR bgcolor=#FFC8C8>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s8 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 九个参数的红色表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        /// <param name="s4"></param>
        /// <param name="s5"></param>
        /// <param name="s6"></param>
        /// <param name="s7"></param>
        /// <param name="s8"></param>
        /// <param name="s9"></param>
        public static void WriteTableLineRed(StreamWriter wt, string s1, string s2, string s3, string s4, string s5, string s6, string s7, string s8, string s9)
        {
            // Nine cells produce eleven lines. The colour is set on the TR rather than on each TD,
            // so a background set inside a cell's own markup would still draw over it.
            wt.WriteLine("<TR bgcolor=#FFC8C8>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s9 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 七个参数的红色表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        /// <param name="s4"></param>
        /// <param name="s5"></param>
        /// <param name="s6"></param>
        /// <param name="s7"></param>
        public static void WriteTableLineRed(StreamWriter wt, string s1, string s2, string s3, string s4, string s5, string s6, string s7)
        {
            // Seven cells produce nine lines. This one is written with the same bgcolor value as
            // the wider red overloads, so a colour change has to touch every Red method.
            wt.WriteLine("<TR bgcolor=#FFC8C8>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s7 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 六个参数的红色表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        /// <param name="s4"></param>
        /// <param name="s5"></param>
        /// <param name="s6"></param>
        public static void WriteTableLineRed(StreamWriter wt, string s1, string s2, string s3, string s4, string s5, string s6)
        {
            // Six cells produce eight lines, with the same column order and alignment as the
            // six-argument WriteTableLine.
            wt.WriteLine("<TR bgcolor=#FFC8C8>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s6 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 五个参数的红色表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        /// <param name="s4"></param>
        /// <param name="s5"></param>
        public static void WriteTableLineRed(StreamWriter wt, string s1, string s2, string s3, string s4, string s5)
        {
            // Five cells produce seven lines. A call with five strings after the writer resolves
            // here, and with one more or one fewer it resolves to a different width.
            wt.WriteLine("<TR bgcolor=#FFC8C8>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + s1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + s5 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 红色表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <param name="v4"></param>
        /// <param name="v5"></param>
        /// <param name="v6"></param>
        /// <param name="v7"></param>
        /// <param name="v8"></param>
        /// <param name="v9"></param>
        /// <param name="v10"></param>
        public static void WriteTableLineRed(StreamWriter wt, string v1, string v2, string v3, string v4, string v5, string v6, string v7, string v8, string v9, string v10)
        {
            // Ten cells produce twelve lines. From here up the red overloads name their parameters
            // v1 and onward; the naming changes nothing in the markup.
            wt.WriteLine("<TR bgcolor=#FFC8C8>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + v1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v9 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v10 + "</TD>");
            wt.WriteLine("</TR>");
        }

        /// <summary>
        /// 红色表格行
        /// </summary>
        /// <param name="wt"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        /// <param name="v4"></param>
        /// <param name="v5"></param>
        /// <param name="v6"></param>
        /// <param name="v7"></param>
        /// <param name="v8"></param>
        /// <param name="v9"></param>
        /// <param name="v10"></param>
        /// <param name="v11"></param>
        public static void WriteTableLineRed(StreamWriter wt, string v1, string v2, string v3, string v4, string v5, string v6, string v7, string v8, string v9, string v10, string v11)
        {
            // Eleven cells produce thirteen lines. After this width the red overloads continue at
            // fifteen cells, so a highlighted row of twelve to fourteen cells has no matching
            // method.
            wt.WriteLine("<TR bgcolor=#FFC8C8>");
            wt.WriteLine("<TD vAlign=center align=left><A>" + v1 + "</A></TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v2 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v3 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v4 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v5 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v6 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v7 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v8 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v9 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v10 + "</TD>");
            wt.WriteLine("<TD vAlign=center align=right>" + v11 + "</TD>");
            // Like every row method, this leaves the table open; the caller still has to call
            // WriteTableClose after its last row.
            wt.WriteLine("</TR>");
        }
        #endregion
    }
}
