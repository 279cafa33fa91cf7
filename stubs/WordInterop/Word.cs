// Stand-in for Microsoft.Office.Interop.Word, the interop of Microsoft Word (a host program that can't be
// had here): only the types and members MELROTOR's WordReportBuilder and report builders call. It keeps
// what is written in memory, as Word's document would: paragraphs (with the styles "标题 1".."标题 4"),
// tables and the page header; SaveAs writes it as RTF (RtfFile.cs), Documents.Open reads that back and
// ExportAsFixedFormat writes a PDF (PdfFile.cs). No Word process is started.
using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public enum WdAutoFitBehavior { wdAutoFitFixed = 0, wdAutoFitContent = 1, wdAutoFitWindow = 2 }
    public enum WdUnits { wdStory = 6 }
    public enum WdBreakType { wdPageBreak = 7 }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1 }
    public enum WdExportFormat { wdExportFormatPDF = 17 }
    public enum WdExportOptimizeFor { wdExportOptimizeForPrint = 0 }
    public enum WdExportRange { wdExportAllDocument = 0 }
    public enum WdExportItem { wdExportDocumentContent = 0 }
    public enum WdExportCreateBookmarks { wdExportCreateNoBookmarks = 0 }

    public interface _Application
    {
        bool Visible { get; set; }
        Documents Documents { get; }
        Selection Selection { get; }
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class ApplicationClass : _Application
    {
        /// <summary>
        /// Only stored. No window appears, unlike Word, where setting Visible shows or hides the
        /// application.
        /// </summary>
        public bool Visible { get; set; }
        public Documents Documents { get; }
        /// <summary>插入点，在最后打开或新建的文档里</summary>
        public Selection Selection { get; internal set; }

        public ApplicationClass()
        {
            Documents = new Documents(this);
        }

        /// <summary>没有Word进程：文档随对象释放</summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }

    public class Documents
    {
        private readonly ApplicationClass app;

        internal Documents(ApplicationClass app)
        {
            this.app = app;
        }

        public _Document Add()
        {
            return Activate(new _Document());
        }

        public _Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            // Only FileName is used. ReadOnly, Format, the passwords and the other arguments are
            // ignored, which Word would honour.
            return Activate(RtfFile.Read((string)FileName));
        }

        private _Document Activate(_Document doc)
        {
            app.Selection = doc.Selection = new Selection(doc);
            return doc;
        }
    }

    public class _Document
    {
        /// <summary>正文：Paragraph或Table，最后总是一个段落</summary>
        internal readonly List<object> Blocks = new List<object> { new Paragraph() };
        internal readonly Paragraph Header = new Paragraph();
        internal Selection Selection;

        public Tables Tables { get { return new Tables(this); } }
        public Sections Sections { get { return new Sections(this); } }

        public void SaveAs(ref object FileName)
        {
            // Word saves in the default Word format when only a name is given. This stub always
            // writes RTF.
            RtfFile.Write(this, (string)FileName);
        }

        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport,
            WdExportOptimizeFor OptimizeFor, WdExportRange Range, int From, int To, WdExportItem Item,
            bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks, bool DocStructureTags,
            bool BitmapMissingFonts, bool UseISO19005_1, ref object FixedFormatExtClassPtr)
        {
            // Only OutputFileName is used. ExportFormat, Range, From, To, OpenAfterExport and the
            // other options are ignored, where Word would apply them.
            PdfFile.Write(this, OutputFileName);
        }

        /// <summary>文档只在内存里，关闭时没有要释放的</summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }

    /// <summary>段落（表格单元格和页眉里的文字也是一个段落）：文字、标题级别（0为正文）和字体。
    /// 文字里'\n'是换行，'\f'是分页符。</summary>
    internal class Paragraph
    {
        public StringBuilder Text = new StringBuilder();
        public int Level;
        public Font Font = new Font();
    }

    public class Font
    {
        /// <summary>磅；正文默认五号（10.5磅）</summary>
        public float Size { get; set; } = 10.5f;
        /// <summary>0为常规，非0为粗体</summary>
        public int Bold { get; set; }

        internal Font Clone()
        {
            return new Font { Size = Size, Bold = Bold };
        }

        /// <summary>"标题 1".."标题 4"的字体：二号、三号、三号、四号，粗体</summary>
        internal static Font ForLevel(int level)
        {
            float[] sizes = { 10.5f, 22f, 16f, 16f, 14f };
            return new Font { Size = sizes[level], Bold = level > 0 ? 1 : 0 };
        }
    }

    public class Range
    {
        internal readonly Paragraph Para;

        internal Range(Paragraph para)
        {
            Para = para;
        }

        public string Text
        {
            get { return Para.Text.ToString(); }
            set { Para.Text.Clear().Append(value); }
        }

        public Font Font { get { return Para.Font; } }
    }

    /// <summary>插入点：总在一个段落（正文段落或单元格）的末尾</summary>
    public class Selection
    {
        private readonly _Document doc;
        internal Paragraph at;

        internal Selection(_Document doc)
        {
            this.doc = doc;
            at = (Paragraph)doc.Blocks[doc.Blocks.Count - 1];
        }

        public Font Font { get { return at.Font; } }
        public Range Range { get { return new Range(at); } }

        public void TypeText(string Text)
        {
            string[] lines = Text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                    TypeParagraph();
                at.Text.Append(lines[i]);
            }
        }

        /// <summary>正文里另起一段（标题之后为正文样式），单元格里换行</summary>
        public void TypeParagraph()
        {
            int i = doc.Blocks.IndexOf(at);
            if (i < 0)
            {
                at.Text.Append('\n');
                return;
            }
            Paragraph next = new Paragraph { Font = at.Level > 0 ? Font.ForLevel(0) : at.Font.Clone() };
            doc.Blocks.Insert(i + 1, next);
            at = next;
        }

        /// <summary>样式"标题 1".."标题 4"</summary>
        public void set_Style(ref object prop)
        {
            string name = (string)prop;
            // Only "标题 1" to "标题 4" are known. Any other name throws ArgumentException, while Word
            // accepts every style defined in the document.
            if (!name.StartsWith("标题 ") || !int.TryParse(name.Substring(3), out int level) || level < 1 || level > 4)
                throw new ArgumentException("No style " + name);
            at.Level = level;
            at.Font = Font.ForLevel(level);
        }

        /// <summary>wdStory：移到文档末尾（最后一个段落）</summary>
        public void EndKey(ref object Unit)
        {
            // Unit is ignored and the move is always to the end of the document. Word moves by the
            // unit given.
            at = (Paragraph)doc.Blocks[doc.Blocks.Count - 1];
        }

        public void InsertBreak(ref object Type)
        {
            // Type is ignored and a page break is always inserted. Word inserts the kind of break
            // passed.
            at.Text.Append('\f');
            TypeParagraph();
        }
    }

    public class Tables
    {
        private readonly _Document doc;

        internal Tables(_Document doc)
        {
            this.doc = doc;
        }

        /// <summary>表格插在Range所在段落之前，插入点移到第一个单元格</summary>
        public Table Add(Range Range, int NumRows, int NumColumns)
        {
            Table t = new Table(NumRows, NumColumns);
            doc.Blocks.Insert(doc.Blocks.IndexOf(Range.Para), t);
            doc.Selection.at = t.Cells[0, 0];
            return t;
        }
    }

    public class Table
    {
        internal readonly Paragraph[,] Cells;
        internal bool FitContent;
        /// <summary>读入的列右边界（缇），写出时沿用</summary>
        internal int[] CellX;

        internal Table(int rows, int cols)
        {
            Cells = new Paragraph[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    Cells[r, c] = new Paragraph();
        }

        /// <summary>行、列从1起</summary>
        public Cell Cell(int Row, int Column)
        {
            return new Cell(Cells[Row - 1, Column - 1]);
        }

        public void AutoFitBehavior(WdAutoFitBehavior Behavior)
        {
            // Any behavior but wdAutoFitContent gives equal columns. Either way the table spans
            // the full text width, whereas Word's content fit sizes the table to its text.
            FitContent = Behavior == WdAutoFitBehavior.wdAutoFitContent;
        }

        /// <summary>各列宽度，总宽total：读入的比例，按内容自动调整时按各列最长的文字，否则等分</summary>
        internal double[] Widths(double total)
        {
            int cols = Cells.GetLength(1);
            double[] w = new double[cols];
            for (int c = 0; c < cols; c++)
            {
                w[c] = 1;
                if (CellX != null)
                    w[c] = CellX[c] - (c > 0 ? CellX[c - 1] : 0);
                else if (FitContent)
                    for (int r = 0; r < Cells.GetLength(0); r++)
                        w[c] = Math.Max(w[c], Cells[r, c].Text.Length + 2);
            }
            double sum = 0;
            foreach (double x in w)
                sum += x;
            for (int c = 0; c < cols; c++)
                w[c] = w[c] * total / sum;
            return w;
        }
    }

    public class Cell
    {
        public Range Range { get; }

        internal Cell(Paragraph para)
        {
            Range = new Range(para);
        }
    }

    public class Sections
    {
        private readonly _Document doc;

        internal Sections(_Document doc)
        {
            this.doc = doc;
        }

        /// <summary>整个文档是一节</summary>
        public Section this[int index] { get { return new Section(doc); } }
    }

    public class Section
    {
        private readonly _Document doc;

        internal Section(_Document doc)
        {
            this.doc = doc;
        }

        public HeadersFooters Headers { get { return new HeadersFooters(doc); } }
    }

    public class HeadersFooters
    {
        private readonly _Document doc;

        internal HeadersFooters(_Document doc)
        {
            this.doc = doc;
        }

        /// <summary>
        /// The index is ignored. There is one header for every page, where Word keeps separate
        /// first-page and even-page headers.
        /// </summary>
        public HeaderFooter this[WdHeaderFooterIndex index] { get { return new HeaderFooter(doc.Header); } }
    }

    public class HeaderFooter
    {
        public Range Range { get; }

        internal HeaderFooter(Paragraph para)
        {
            Range = new Range(para);
        }
    }
}
