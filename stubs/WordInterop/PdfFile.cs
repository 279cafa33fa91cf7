// Part of the stand-in for Microsoft Word's interop (see Word.cs): ExportAsFixedFormat's PDF, laid out on
// A4 pages through the NuGet package PDFsharp: the header on every page, paragraphs line by line (a line
// wider than the page is set smaller to fit), headings larger and bold, tables with borders, page breaks.
// Chinese is set in a system font that holds it (Droid Sans Fallback), other text in DejaVu Sans.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Microsoft.Office.Interop.Word
{
    internal class PdfFile
    {
        /// <summary>边距2厘米（磅）</summary>
        private const double Margin = 56.7;
        private readonly PdfDocument pdf = new PdfDocument();
        private readonly string header;
        private XGraphics gfx;
        private double y, width, bottom;

        static PdfFile()
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new SystemFontResolver();
        }

        private PdfFile(string header)
        {
            this.header = header;
            NewPage();
        }

        public static void Write(_Document doc, string path)
        {
            PdfFile f = new PdfFile(doc.Header.Text.ToString());
            foreach (object block in doc.Blocks)
            {
                Paragraph p = block as Paragraph;
                if (p != null)
                    f.Paragraph(p);
                else
                    f.Table((Table)block);
            }
            f.gfx.Dispose();
            f.pdf.Save(path);
        }

        private void NewPage()
        {
            if (gfx != null)
                gfx.Dispose();
            PdfPage page = pdf.AddPage();
            page.Size = PageSize.A4;
            gfx = XGraphics.FromPdfPage(page);
            width = page.Width.Point - 2 * Margin;
            bottom = page.Height.Point - Margin;
            y = Margin;
            if (header.Length > 0)
                Text(header, new Font { Size = 9 }, Margin, Margin / 2, width, true);
        }

        private void Paragraph(Paragraph p)
        {
            string[] pages = p.Text.ToString().Split('\f');
            for (int k = 0; k < pages.Length; k++)
            {
                if (k > 0)
                    NewPage();
                if (k > 0 && pages[k].Length == 0)
                    continue;
                foreach (string line in pages[k].Split('\n'))
                {
                    double h = p.Font.Size * 1.4 + (p.Level > 0 ? 6 : 0);
                    if (y + h > bottom)
                        NewPage();
                    // Word would wrap a long line onto further lines. Here each '\n'-separated
                    // line stays on one line, and Text shrinks its type size to fit the width.
                    Text(line, p.Font, Margin, y + (p.Level > 0 ? 4 : 0), width, false);
                    y += h;
                }
            }
        }

        private void Table(Table t)
        {
            double[] w = t.Widths(width);
            for (int r = 0; r < t.Cells.GetLength(0); r++)
            {
                double h = 0;
                for (int c = 0; c < w.Length; c++)
                    h = Math.Max(h, t.Cells[r, c].Text.ToString().Split('\n').Length * t.Cells[r, c].Font.Size * 1.3 + 4);
                if (y + h > bottom)
                    NewPage();
                double x = Margin;
                for (int c = 0; c < w.Length; c++)
                {
                    gfx.DrawRectangle(XPens.Black, x, y, w[c], h);
                    Paragraph cell = t.Cells[r, c];
                    string[] lines = cell.Text.ToString().Split('\n');
                    for (int i = 0; i < lines.Length; i++)
                        Text(lines[i], cell.Font, x + 2, y + 2 + i * cell.Font.Size * 1.3, w[c] - 4, false);
                    x += w[c];
                }
                y += h;
            }
            y += 4;
        }

        /// <summary>一行文字（汉字与其他文字各用一种字体），比所给宽度宽时缩小字号</summary>
        private void Text(string text, Font f, double x, double top, double w, bool center)
        {
            if (text.Trim().Length == 0)
                return;
            XFontStyleEx style = f.Bold != 0 ? XFontStyleEx.Bold : XFontStyleEx.Regular;
            List<string> runs = new List<string>();
            for (int i = 0; i < text.Length; i++)
            {
                if (i == 0 || IsCjk(text[i]) != IsCjk(text[i - 1]))
                    runs.Add("");
                runs[runs.Count - 1] += text[i];
            }
            double size = f.Size;
            // Every run is set in one of two fixed faces chosen by script, with bold simulated.
            // Word's export uses the fonts the document names.
            Func<string, XFont> font = run => new XFont(IsCjk(run[0]) ? "CJK" : "Latin", size, style);
            double measured = runs.Sum(run => gfx.MeasureString(run, font(run)).Width);
            if (measured > w)
            {
                size = Math.Max(2, size * w / measured);
                measured = w;
            }
            if (center)
                x += (w - measured) / 2;
            foreach (string run in runs)
            {
                gfx.DrawString(run, font(run), XBrushes.Black, x, top, XStringFormats.TopLeft);
                x += gfx.MeasureString(run, font(run)).Width;
            }
        }

        private static bool IsCjk(char ch)
        {
            return ch >= 0x2E80;
        }

        /// <summary>"CJK"为汉字的字体，"Latin"为其他文字的字体；粗体由字体模拟</summary>
        private class SystemFontResolver : IFontResolver
        {
            private static readonly string fonts = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            private static readonly string[] cjk = { "/usr/share/fonts/truetype/droid/DroidSansFallbackFull.ttf", Path.Combine(fonts, "simhei.ttf") };
            private static readonly string[] latin = { "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", Path.Combine(fonts, "arial.ttf") };

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo(familyName, isBold, isItalic);
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes((faceName == "CJK" ? cjk : latin).First(File.Exists));
            }
        }
    }
}
