// Stand-in for ComponentOne C1.Win.C1Document (C1PdfDocumentSource, OutputRange, Export.ExportFilter,
// Export.RasterImageFilter, Export.ExportProvider.JpegExportProvider), written from its one caller
// (008 MessageEditorForm.GenerateImageFromPDFPage_C1: render one PDF page to a JPEG for PDF import).
// The pages are counted with poppler's pdfinfo and rendered with poppler's pdftoppm (Debian package poppler-utils).
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using C1.Win.C1Document.Export;

namespace C1.Win.C1Document
{
    /// <summary>A PDF file loaded for export.</summary>
    public class C1PdfDocumentSource : IDisposable
    {
        private string _fileName;

        public int PageCount { get; private set; }

        public void LoadFromFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Unable to find the PDF file.", fileName);
            string info = Poppler.Run("pdfinfo", Poppler.Quote(fileName));
            Match m = Regex.Match(info, @"^Pages:\s+(\d+)", RegexOptions.Multiline);
            if (!m.Success)
                throw new InvalidDataException("Not a readable PDF file: " + Path.GetFileName(fileName));
            PageCount = int.Parse(m.Groups[1].Value);
            _fileName = fileName;
        }

        /// <summary>Exports the pages in the filter's range with the filter's settings.</summary>
        public void Export(ExportFilter filter)
        {
            if (_fileName == null)
                throw new InvalidOperationException("No PDF file is loaded.");
            filter.Export(_fileName, PageCount);
        }

        public void Dispose()
        {
            _fileName = null;
        }
    }

    /// <summary>A range of 1-based page numbers.</summary>
    public class OutputRange
    {
        public OutputRange(int fromPage, int toPage)
        {
            FromPage = fromPage;
            ToPage = toPage;
        }

        public int FromPage { get; private set; }

        public int ToPage { get; private set; }
    }

    internal static class Poppler
    {
        public static string Quote(string arg)
        {
            return "\"" + arg.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        /// <summary>Runs a poppler tool and returns its output; a failure throws with the tool's message.</summary>
        public static string Run(string tool, string arguments)
        {
            ProcessStartInfo psi = new ProcessStartInfo(tool, arguments);
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.StandardOutputEncoding = Encoding.UTF8;
            Process p;
            try
            {
                p = Process.Start(psi);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(tool + " (poppler-utils) is needed to read PDF files.", ex);
            }
            using (p)
            {
                var error = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidDataException(tool + ": " + error.Result.Trim());
                return output;
            }
        }
    }
}

namespace C1.Win.C1Document.Export
{
    /// <summary>Base of the export filters: where the output goes and which pages.</summary>
    public abstract class ExportFilter : IDisposable
    {
        private readonly System.Collections.Generic.List<string> _outputFiles = new System.Collections.Generic.List<string>();

        public string FileName { get; set; }

        public OutputRange Range { get; set; }

        /// <summary>The files written by the last export.</summary>
        public System.Collections.Generic.List<string> OutputFiles
        {
            get { return _outputFiles; }
        }

        internal abstract void Export(string pdfFile, int pageCount);

        public void Dispose()
        {
        }
    }

    /// <summary>Export filters that write one image file per page.</summary>
    public abstract class RasterImageFilter : ExportFilter
    {
        protected RasterImageFilter()
        {
            Resolution = 96;
        }

        /// <summary>Dots per inch of the rendered image.</summary>
        public int Resolution { get; set; }

        internal abstract string PopplerFormat { get; }

        internal override void Export(string pdfFile, int pageCount)
        {
            OutputFiles.Clear();
            int from = Range != null ? Range.FromPage : 1;
            int to = Range != null ? Range.ToPage : pageCount;
            if (from < 1 || to > pageCount || from > to)
                throw new ArgumentOutOfRangeException("Range", "The page range is outside the document.");
            string folder = Path.GetDirectoryName(Path.GetFullPath(FileName));
            string baseName = Path.GetFileNameWithoutExtension(FileName);
            string ext = Path.GetExtension(FileName);
            for (int page = from; page <= to; page++)
            {
                // One page keeps the file name given; several pages get their page number added.
                string target = from == to ? Path.GetFullPath(FileName)
                    : Path.Combine(folder, baseName + page.ToString() + ext);
                string prefix = Path.Combine(folder, Path.GetFileNameWithoutExtension(target) + ".pdftoppm");
                Poppler.Run("pdftoppm", string.Format("-{0} -r {1} -f {2} -l {2} -singlefile {3} {4}",
                    PopplerFormat, Resolution, page, Poppler.Quote(pdfFile), Poppler.Quote(prefix)));
                string written = prefix + (PopplerFormat == "jpeg" ? ".jpg" : "." + PopplerFormat);
                if (File.Exists(target))
                    File.Delete(target);
                File.Move(written, target);
                OutputFiles.Add(target);
            }
        }
    }

    public class JpegFilter : RasterImageFilter
    {
        internal override string PopplerFormat
        {
            get { return "jpeg"; }
        }
    }

    /// <summary>The export formats on offer.</summary>
    public class ExportProvider
    {
        private readonly Func<ExportFilter> _create;

        private ExportProvider(Func<ExportFilter> create)
        {
            _create = create;
        }

        public static readonly ExportProvider JpegExportProvider = new ExportProvider(() => new JpegFilter());

        public ExportFilter NewExporter()
        {
            return _create();
        }
    }
}
