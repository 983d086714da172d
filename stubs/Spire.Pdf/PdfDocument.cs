// Stand-in for Spire.Pdf (PdfDocument, its Pages, Graphics.PdfImageType), written from its one caller
// (008 MessageEditorForm.GenerateImageFromPDFPage_Spire: render one PDF page to an image for PDF import).
// The pages are counted with poppler's pdfinfo and rendered with poppler's pdftoppm (Debian package poppler-utils).
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using Spire.Pdf.Graphics;

namespace Spire.Pdf
{
    public class PdfDocument : IDisposable
    {
        private string _fileName;

        public PdfPageCollection Pages { get; } = new PdfPageCollection();

        public void LoadFromFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Unable to find the PDF file.", fileName);
            Match m = Regex.Match(Run("pdfinfo", Quote(fileName)), @"^Pages:\s+(\d+)", RegexOptions.Multiline);
            if (!m.Success)
                throw new InvalidDataException("Not a readable PDF file: " + Path.GetFileName(fileName));
            Pages.Count = int.Parse(m.Groups[1].Value);
            _fileName = fileName;
        }

        /// <summary>Renders the page (0-based) at the given horizontal and vertical resolutions.</summary>
        public Image SaveAsImage(int pageIndex, PdfImageType type, int dpiX, int dpiY)
        {
            if (_fileName == null)
                throw new InvalidOperationException("No PDF file is loaded.");
            if (pageIndex < 0 || pageIndex >= Pages.Count)
                throw new ArgumentOutOfRangeException("pageIndex");
            string prefix = Path.Combine(Path.GetTempPath(), "pdfpage" + Guid.NewGuid().ToString("N"));
            // The type argument is ignored here: the page is always rendered to PNG by pdftoppm
            // and returned as a Bitmap, whereas Spire.Pdf also offers a metafile image type.
            Run("pdftoppm", string.Format("-png -rx {0} -ry {1} -f {2} -l {2} -singlefile {3} {4}",
                dpiX, dpiY, pageIndex + 1, Quote(_fileName), Quote(prefix)));
            try
            {
                using (var file = new Bitmap(prefix + ".png"))
                {
                    var image = new Bitmap(file);
                    image.SetResolution(dpiX, dpiY);
                    return image;
                }
            }
            finally
            {
                File.Delete(prefix + ".png");
            }
        }

        public void Dispose()
        {
            _fileName = null;
        }

        private static string Quote(string arg)
        {
            return "\"" + arg.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        private static string Run(string tool, string arguments)
        {
            var psi = new ProcessStartInfo(tool, arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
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

    public class PdfPageCollection
    {
        public int Count { get; internal set; }
    }
}

namespace Spire.Pdf.Graphics
{
    public enum PdfImageType
    {
        Bitmap,
    }
}
