// Stand-in for MindFusion.Diagramming.WinForms.TabbedDiagramView (MindFusion Diagramming for
// WinForms), used for printing a DiagramDocument: each page is drawn on one printed sheet, under a
// header line, through System.Drawing.Printing (PrintDialog, PrintPreviewDialog).
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using MindFusion.Drawing;

namespace MindFusion.Diagramming.WinForms
{
    public class PrintOptions
    {
        /// <summary>Header text of each sheet: %D is replaced by DocumentName, %T by the page title.</summary>
        public string HeaderFormat { get; set; }
        public string DocumentName { get; set; }
        internal bool FitToPage { get; private set; }

        /// <summary>Scales each page's content to fit the sheet.</summary>
        public void ScaleToPage()
        {
            FitToPage = true;
        }
    }

    /// <summary>Settings of the preview window; the command texts are kept for the callers.</summary>
    public class PreviewOptions
    {
        public bool DisplayPrintDialog { get; set; }
        public Icon TitleBarIcon { get; set; }
        public string PrintToolTip { get; set; }
        public string ZoomToolTip { get; set; }
        public string ZoomAutoCmdText { get; set; }
        public string OnePageToolTip { get; set; }
        public string TwoPagesToolTip { get; set; }
        public string ThreePagesToolTip { get; set; }
        public string FourPagesToolTip { get; set; }
        public string SixPagesToolTip { get; set; }
        public string FirstPageToolTip { get; set; }
        public string PreviousPageToolTip { get; set; }
        public string NextPageToolTip { get; set; }
        public string LastPageToolTip { get; set; }
        public string FitToPageToolTip { get; set; }
        public string ScaleFitToPageCmdText { get; set; }
        public string OriginalScaleCmdText { get; set; }
        public string DoubleScaleCmdText { get; set; }
        public string HalveScaleCmdText { get; set; }
        public string IncreaseScaleCmdText { get; set; }
        public string DecreaseScaleCmdText { get; set; }
        public string LandscapeToolTip { get; set; }
        public string PortraitToolTip { get; set; }
    }

    public class TabbedDiagramView : Control
    {
        private int _nextPage;

        public TabbedDiagramView()
        {
            PrintOptions = new PrintOptions();
            PreviewOptions = new PreviewOptions();
        }

        public DiagramDocument Document { get; set; }
        public PrintOptions PrintOptions { get; private set; }
        public PreviewOptions PreviewOptions { get; private set; }

        /// <summary>Prints every page, after the print dialog when DisplayPrintDialog is set.</summary>
        public void Print()
        {
            using (PrintDocument printDocument = CreatePrintDocument())
            {
                if (PreviewOptions.DisplayPrintDialog)
                {
                    using (PrintDialog dialog = new PrintDialog { Document = printDocument, UseEXDialog = true })
                        if (dialog.ShowDialog(FindForm()) != DialogResult.OK) return;
                }
                printDocument.Print();
            }
        }

        /// <summary>Shows the pages in a print preview window.</summary>
        public void PrintPreviewEx()
        {
            using (PrintDocument printDocument = CreatePrintDocument())
            using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = printDocument })
            {
                if (PreviewOptions.TitleBarIcon != null) dialog.Icon = PreviewOptions.TitleBarIcon;
                dialog.Text = PrintOptions.DocumentName;
                dialog.ShowDialog(FindForm());
            }
        }

        private PrintDocument CreatePrintDocument()
        {
            if (Document == null) throw new InvalidOperationException("No document to print.");
            PrintDocument printDocument = new PrintDocument { DocumentName = PrintOptions.DocumentName ?? string.Empty };
            printDocument.BeginPrint += (s, e) => _nextPage = 0;
            printDocument.PrintPage += PrintDocument_PrintPage;
            return printDocument;
        }

        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (_nextPage >= Document.Pages.Count)
            {
                e.HasMorePages = false;
                return;
            }
            DiagramPage page = Document.Pages[_nextPage++];
            Graphics g = e.Graphics;
            RectangleF area = e.MarginBounds;

            if (!string.IsNullOrEmpty(PrintOptions.HeaderFormat))
            {
                string header = PrintOptions.HeaderFormat.Replace("%D", PrintOptions.DocumentName ?? string.Empty).Replace("%T", page.Title ?? string.Empty);
                using (Font font = new Font(FontFamily.GenericSansSerif, 10f))
                {
                    g.DrawString(header, font, Brushes.Black, area.Location);
                    float h = g.MeasureString(header, font).Height + 10;
                    area.Y += h;
                    area.Height -= h;
                }
            }

            RectangleF content = RectangleF.Empty;
            foreach (DiagramItem item in page.Items)
                if (item.Visible && item.Printable) content = content.IsEmpty ? item.GetBounds() : RectangleF.Union(content, item.GetBounds());
            if (content.Width > 0 && content.Height > 0)
            {
                // Printer units are hundredths of an inch.
                float scale = (float)(100 / page.MeasureUnit.UnitsPerInch);
                if (PrintOptions.FitToPage) scale = Math.Min(area.Width / content.Width, area.Height / content.Height);
                var state = g.Save();
                g.SetClip(area);
                g.TranslateTransform(area.X, area.Y);
                g.ScaleTransform(scale, scale);
                g.TranslateTransform(-content.X, -content.Y);
                page.Draw(new GdiGraphics(g), content, false, true);
                g.Restore(state);
            }
            e.HasMorePages = _nextPage < Document.Pages.Count;
        }
    }
}
