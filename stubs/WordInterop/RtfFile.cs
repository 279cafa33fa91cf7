// Part of the stand-in for Microsoft Word's interop (see Word.cs): the document's file. SaveAs writes it as
// RTF, which Word and LibreOffice open whatever the file's extension ("标题 N" become headings, tables
// keep their borders, the header stands on every page); Documents.Open reads back the RTF it writes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    internal static class RtfFile
    {
        /// <summary>A4，边距2厘米，版心宽度（缇）</summary>
        private const int TextWidth = 11906 - 2 * 1134;

        public static void Write(_Document doc, string path)
        {
            StringBuilder s = new StringBuilder();
            // Every paragraph is written in the one font SimSun, at its own size and boldness.
            // Word saves the fonts the document uses.
            s.Append(@"{\rtf1\ansi\ansicpg936\deff0{\fonttbl{\f0\fnil\fcharset134 SimSun;}}");
            s.Append(@"{\stylesheet{\s0 Normal;}");
            for (int level = 1; level <= 4; level++)
                s.Append(@"{\s" + level + @"\outlinelevel" + (level - 1) + Format(Font.ForLevel(level)) + @" heading " + level + ";}");
            s.Append("}\r\n");
            // The page is always A4 with 2 cm margins. Word saves the document's own page setup.
            s.Append(@"\paperw11906\paperh16838\margl1134\margr1134\margt1134\margb1134");
            s.Append(@"{\header\pard\qc\fs18 " + Escape(doc.Header.Text.ToString()) + "\\par}\r\n");
            foreach (object block in doc.Blocks)
            {
                Paragraph p = block as Paragraph;
                if (p != null)
                {
                    s.Append(@"\pard\plain");
                    if (p.Level > 0)
                        s.Append(@"\s" + p.Level + @"\outlinelevel" + (p.Level - 1));
                    s.Append(Format(p.Font) + " " + Escape(p.Text.ToString()) + "\\par\r\n");
                    continue;
                }
                Table t = (Table)block;
                double[] widths = t.Widths(TextWidth);
                StringBuilder row = new StringBuilder(@"\trowd\trgaph60");
                double x = 0;
                foreach (double w in widths)
                {
                    x += w;
                    row.Append(@"\clbrdrt\brdrs\clbrdrl\brdrs\clbrdrb\brdrs\clbrdrr\brdrs\cellx" + (int)Math.Round(x));
                }
                for (int r = 0; r < t.Cells.GetLength(0); r++)
                {
                    s.Append(row).Append(@"\pard\plain\intbl");
                    for (int c = 0; c < t.Cells.GetLength(1); c++)
                        s.Append(@"\plain" + Format(t.Cells[r, c].Font) + " " + Escape(t.Cells[r, c].Text.ToString()) + @"\cell");
                    s.Append("\\row\r\n");
                }
            }
            s.Append("}");
            File.WriteAllText(path, s.ToString(), Encoding.ASCII);
        }

        private static string Format(Font f)
        {
            return (f.Bold != 0 ? @"\b" : "") + @"\fs" + (int)Math.Round(f.Size * 2);
        }

        private static string Escape(string text)
        {
            StringBuilder s = new StringBuilder();
            foreach (char ch in text)
            {
                if (ch == '\\' || ch == '{' || ch == '}')
                    s.Append('\\').Append(ch);
                else if (ch == '\n')
                    s.Append(@"\line ");
                else if (ch == '\f')
                    s.Append(@"\page ");
                else if (ch == '\t')
                    s.Append(@"\tab ");
                else if (ch > 127)
                    s.Append(@"\u" + (short)ch + "?");
                else
                    s.Append(ch);
            }
            return s.ToString();
        }

        /// <summary>读Write写出的RTF：段落、标题级别、字号、粗体、表格和页眉</summary>
        public static _Document Read(string path)
        {
            // Documents.Open in Word converts many formats. This reader understands only the RTF
            // that Write produces. Font and style tables are skipped, and any control word not
            // handled below is dropped.
            string s = File.ReadAllText(path, Encoding.ASCII);
            _Document doc = new _Document();
            doc.Blocks.Clear();
            Paragraph para = new Paragraph();
            List<Paragraph[]> rows = null;
            List<Paragraph> row = new List<Paragraph>();
            List<int> cellx = new List<int>();
            int[] tableCellX = null;
            int depth = 0, skipBelow = -1, headerDepth = -1;
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (ch == '{')
                {
                    depth++;
                    continue;
                }
                if (ch == '}')
                {
                    if (depth == headerDepth)
                    {
                        headerDepth = -1;
                        para = new Paragraph();
                    }
                    depth--;
                    if (depth < skipBelow)
                        skipBelow = -1;
                    continue;
                }
                if (ch == '\r' || ch == '\n' || skipBelow >= 0)
                    continue;
                if (ch != '\\')
                {
                    para.Text.Append(ch);
                    continue;
                }
                char next = s[i + 1];
                if (next == '\\' || next == '{' || next == '}')
                {
                    para.Text.Append(next);
                    i++;
                    continue;
                }
                int start = ++i;
                while (i < s.Length && char.IsLetter(s[i]))
                    i++;
                string word = s.Substring(start, i - start);
                int numStart = i;
                if (i < s.Length && s[i] == '-')
                    i++;
                while (i < s.Length && char.IsDigit(s[i]))
                    i++;
                int num;
                bool hasNum = int.TryParse(s.Substring(numStart, i - numStart), out num);
                if (i < s.Length && s[i] != ' ')
                    i--;
                switch (word)
                {
                    case "fonttbl":
                    case "stylesheet":
                        skipBelow = depth;
                        break;
                    case "header":
                        headerDepth = depth;
                        para = doc.Header;
                        break;
                    case "pard":
                        para.Level = 0;
                        break;
                    case "plain":
                        para.Font = new Font();
                        break;
                    case "s":
                        para.Level = num;
                        break;
                    case "b":
                        para.Font.Bold = hasNum ? num : 1;
                        break;
                    case "fs":
                        para.Font.Size = num / 2f;
                        break;
                    case "u":
                        para.Text.Append((char)(short)num);
                        i++;
                        break;
                    case "line":
                        para.Text.Append('\n');
                        break;
                    case "page":
                        para.Text.Append('\f');
                        break;
                    case "tab":
                        para.Text.Append('\t');
                        break;
                    case "trowd":
                        cellx.Clear();
                        break;
                    case "cellx":
                        cellx.Add(num);
                        break;
                    case "cell":
                        row.Add(para);
                        para = new Paragraph();
                        break;
                    case "row":
                        if (rows == null)
                        {
                            rows = new List<Paragraph[]>();
                            tableCellX = cellx.ToArray();
                        }
                        rows.Add(row.ToArray());
                        row.Clear();
                        break;
                    case "par":
                        if (headerDepth >= 0)
                            break;
                        if (rows != null)
                            doc.Blocks.Add(ToTable(rows, tableCellX));
                        rows = null;
                        doc.Blocks.Add(para);
                        Font f = para.Font.Clone();
                        para = new Paragraph { Font = f };
                        break;
                }
            }
            if (rows != null)
                doc.Blocks.Add(ToTable(rows, tableCellX));
            if (doc.Blocks.Count == 0 || !(doc.Blocks[doc.Blocks.Count - 1] is Paragraph))
                doc.Blocks.Add(new Paragraph());
            return doc;
        }

        private static Table ToTable(List<Paragraph[]> rows, int[] cellx)
        {
            Table t = new Table(rows.Count, cellx.Length);
            t.CellX = cellx;
            for (int r = 0; r < rows.Count; r++)
                for (int c = 0; c < cellx.Length; c++)
                    t.Cells[r, c] = rows[r][c];
            return t;
        }
    }
}
