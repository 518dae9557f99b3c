// Stand-in for Aspose.Pdf.Facades.PdfViewer from the licensed Aspose.PDF package, which is not served here.
// It renders nothing: printing writes one line describing the job to standard output, as a plain printer stand-in.
using System;
using System.IO;
using Aspose.Pdf.Printing;

namespace Aspose.Pdf.Facades;

public class PdfViewer : IDisposable
{
    private FileStream? _document;

    public bool AutoResize { get; set; }
    public bool AutoRotate { get; set; }
    public bool PrintPageDialog { get; set; }
    public float ScaleFactor { get; set; } = 1.0f;
    public int Resolution { get; set; }
    public bool PrintAsImage { get; set; }
    public string? PrinterJobName { get; set; }

    public void BindPdf(string filePath)
    {
        _document?.Dispose();
        _document = File.OpenRead(filePath);
    }

    public void PrintDocumentWithSettings(PageSettings pageSettings, PrinterSettings printerSettings)
    {
        if (_document == null)
        {
            throw new InvalidOperationException("No PDF document is bound to the viewer.");
        }

        Console.WriteLine(
            $"[Stand-in printer] file={_document.Name} printer={printerSettings.PrinterName} " +
            $"copies={printerSettings.Copies} paper={pageSettings.PaperSize?.PaperName}");
    }

    public void Dispose()
    {
        _document?.Dispose();
        _document = null;
    }
}
