using Aspose.Pdf.Devices;
using Aspose.Pdf.Printing;

namespace NativeUtils
{
    /// <summary>
    /// Configuration options for PDF printing operations.
    /// Combines Belnotix-specific settings with Aspose.PDF printing options for maximum control and compatibility.
    /// </summary>
    public class PrintOptions
    {
        /// <summary>
        /// DPI used to rasterize the PDF when <c>PrintAsImage</c> is true and the caller didn't specify a resolution.
        /// 300 is a sane baseline it's a common standard for office printing and keeps output reasonably sharp without
        /// going to 600 and halving effective throughput. Callers who need more (or less) set <c>Resolution</c> explicitly.
        /// </summary>
        internal const int RasterPrintDefaultDpi = 300;

        /// <summary>
        /// Whether to use Windows default printer settings instead of custom settings.
        /// If true, only sets essential API values (printer name) and lets Windows use stored printer preferences.
        /// </summary>
        public bool UseDefaultPrinterSettings { get; set; } = false;
        
        /// <summary>
        /// Whether to use the legacy print method for this request.
        /// The only legacy print method is Convert PDF to Bitmap and Print Bitmap one page at a time
        /// In the legacy method we perform basically every operation manually but provide even more finegrained control
        /// It's used as a fallback if the new method fails
        /// </summary>
        public bool UseLegacyPrinting { get; set; } = true;

        /// <summary>
        /// Whether to print in color or grayscale.
        /// If null, uses Windows default printer settings.
        /// </summary>
        public bool? Color { get; set; }

        /// <summary>
        /// Paper source/tray to use for printing.
        /// Defaults to FormSource for Belnotix compatibility.
        /// </summary>
        public PaperSource PaperSource { get; set; } = PaperSources.FormSource;

        /// <summary>
        /// Paper size for printing.
        /// If null, uses the printer's default paper size.
        /// </summary>
        public PaperSize? PaperSize { get; set; }

        /// <summary>
        /// Printer resolution settings (DPI).
        /// If null, uses the printer's default resolution.
        /// </summary>
        public PrinterResolution? PrinterResolution { get; set; }

        /// <summary>
        /// Paper margins for printing.
        /// If null, uses the printer's default margins.
        /// </summary>
        public Margins? Margins { get; set; }

        /// <summary>
        /// Number of copies to print.
        /// If null, uses the printer's default.
        /// </summary>
        public short? Copies { get; set; }

        /// <summary>
        /// Duplex printing mode: Simplex (one-sided), TopOnly (horizontal binding), BottomOnly (horizontal binding), or Vertical (vertical binding).
        /// If not specified, the default duplex setting of the selected (or system default) printer is used.
        /// - Simplex: One-sided printing
        /// - TopOnly: Print only top side (two-sided horizontal)  
        /// - BottomOnly: Print only bottom side (two-sided horizontal)
        /// - Vertical: Print both sides flipped for vertical binding
        /// </summary>
        public Duplex Duplex { get; set; } = Duplex.Default; // Special value to indicate "not explicitly set"

        /// <summary>
        /// Whether to collate copies when printing multiple copies.
        /// Defaults to false.
        /// </summary>
        public bool Collate { get; set; } = false;

        /// <summary>
        /// Whether the output should be in landscape mode.
        /// Defaults to false.
        /// </summary>
        public bool Landscape { get; set; } = false;

        /// <summary>
        /// Starting page number to print.
        /// If null, prints from the first page.
        /// </summary>
        public int? FromPage { get; set; }

        /// <summary>
        /// Ending page number to print.
        /// If null, prints to the last page.
        /// </summary>
        public int? ToPage { get; set; }

        /// <summary>
        /// Whether to automatically resize pages to fit the printable area.
        /// Defaults to true for optimal print quality.
        /// </summary>
        public bool AutoResize { get; set; } = true;

        /// <summary>
        /// Whether to automatically rotate pages for optimal printing.
        /// Defaults to false.
        /// </summary>
        public bool AutoRotate { get; set; } = false;

        /// <summary>
        /// Whether to print pages as images.
        /// Defaults to false for better quality.
        /// </summary>
        public bool PrintAsImage { get; set; } = false;

        /// <summary>
        /// The printer name to use.
        /// If null or empty, uses the system default printer.
        /// </summary>
        public string? PrinterName { get; set; }

        /// <summary>
        /// Resolution for rendering when printing as image.
        /// Higher values mean better quality but larger files.
        /// Defaults to null (printer default).
        /// </summary>
        public int? Resolution { get; set; }

        /// <summary>
        /// Scale factor for printing.
        /// Values less than 1.0 shrink the output, greater than 1.0 enlarge it.
        /// </summary>
        public float? ScaleFactor { get; set; }

        /// <summary>
        /// Name/title of the print job.
        /// Defaults to "Belnotix Print Job" for identification.
        /// </summary>
        public string? PrintJobName { get; set; } = "Belnotix Print Job";
    }
}
