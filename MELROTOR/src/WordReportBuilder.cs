/*
 * Builds a Word report through COM automation. CreateWord starts a hidden Word instance with a new
 * document, and the Write methods type at the current selection, so content appears in call order.
 * SaveWord then saves, closes and quits. Every other method needs CreateWord first, because
 * wordApp and wordDoc stay null until then. After InsertTable the selection sits in the table, so
 * Move2End must be called before typing further lines.
 */
using System.Reflection;
using Microsoft.Office.Interop.Word;

namespace MELROTOR
{
    /// <summary>
    /// 用Word生成报告：在插入点依次写标题、文字行和表格（表格之后用Move2End回到文档末尾），最后保存。
    /// </summary>
    public class WordReportBuilder
    {
        private _Application wordApp;
        private _Document wordDoc;

        public void CreateWord()
        {
            wordApp = new ApplicationClass();
            wordApp.Visible = false;
            wordDoc = wordApp.Documents.Add();
        }

        /// <summary>页眉</summary>
        public void AddHeader(string text)
        {
            // Only the first section's primary header is set, and the text replaces whatever that
            // header held.
            wordDoc.Sections[1].Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text = text;
        }

        public void WriteTitleLine(string text)
        {
            WriteTitleLine(text, "标题 2");
        }

        /// <param name="style">"标题 1".."标题 4"</param>
        public void WriteTitleLine(string text, string style)
        {
            // COM takes the style by reference as an object; the name must be one Word recognises
            // as a style in the running installation.
            object s = style;
            wordApp.Selection.set_Style(ref s);
            WriteLine(text);
        }

        public void WriteLine(string text)
        {
            // TypeParagraph closes the paragraph, so the next write starts on a new line at the
            // advanced insertion point.
            wordApp.Selection.TypeText(text);
            wordApp.Selection.TypeParagraph();
        }

        /// <param name="fontSize">字号（磅），之后的行沿用</param>
        public void WriteLine(string text, int fontSize)
        {
            wordApp.Selection.Font.Size = fontSize;
            WriteLine(text);
        }

        public void Move2End()
        {
            // wdStory moves the insertion point to the end of the whole document, which also takes
            // it out of any table it was in.
            object unit = WdUnits.wdStory;
            wordApp.Selection.EndKey(ref unit);
        }

        public void NewPage()
        {
            object type = WdBreakType.wdPageBreak;
            wordApp.Selection.InsertBreak(ref type);
        }

        /// <summary>在插入点插入表格，插入点移到表格里</summary>
        public Table InsertTable(int rows, int cols)
        {
            // The table is placed at the selection's range; row and column counts are fixed here
            // and cells are filled later through WriteTable.
            return wordDoc.Tables.Add(wordApp.Selection.Range, rows, cols);
        }

        public void WriteTable(Table table, int row, int col, string text)
        {
            WriteTable(table, row, col, text, 0);
        }

        /// <param name="row">行，从1起</param>
        /// <param name="col">列，从1起</param>
        /// <param name="format">2：表头（粗体）；0：正文</param>
        public void WriteTable(Table table, int row, int col, string text, int format)
        {
            Range r = table.Cell(row, col).Range;
            r.Text = text;
            // Only format 2 gives bold; every other value, including 0, clears bold. Word takes
            // Bold as an int, 1 for on and 0 for off.
            r.Font.Bold = format == 2 ? 1 : 0;
        }

        /// <summary>保存并关闭Word</summary>
        public void SaveWord(string path)
        {
            object file = path;
            // Missing.Value fills Word's optional COM parameters so its defaults apply; after Quit
            // the builder needs CreateWord again before any further use.
            object missing = Missing.Value;
            wordDoc.SaveAs(ref file);
            wordDoc.Close(ref missing, ref missing, ref missing);
            wordApp.Quit(ref missing, ref missing, ref missing);
        }
    }
}
