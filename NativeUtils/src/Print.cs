/*
 * Exposes PDF printing and Aspose licence loading to JavaScript, and returns NativeUtilsResult
 * values as integers instead of throwing. PrintPdfFile first validates the request and parses the
 * options. It then either hands the call to PrintLegacy, or binds the PDF to a PdfViewer, builds
 * PrinterSettings and PageSettings, checks them and prints. The settings come from one of three
 * paths: printer defaults only, custom printer settings when any printer-level option is set, or
 * the default printer with page options applied. Exceptions raised inside PrintPdfFile's try block
 * are logged and turned into result codes by HandlePrintException, and the viewer is disposed on
 * both success and failure.
 */
using System;
using System.IO;
using System.Runtime.Versioning;
using System.Runtime.InteropServices;
using Microsoft.JavaScript.NodeApi;
using Aspose.Pdf;
using Aspose.Pdf.Facades;
using Aspose.Pdf.Printing;
using NativeUtils.Shared;



namespace NativeUtils;

[JSExport]
[SupportedOSPlatform("windows")]
public class Print
{
    /// <summary>
    /// Static, so it is shared by every Print instance and holds the path from the most recent
    /// PrintPdfFile call that passed validation.
    /// </summary>
    private static string? _currentPdfFilePath;

    /// <summary>
    /// The path is checked before Aspose is touched, so a blank path returns InvalidInput and a
    /// missing file returns FileNotFound. After that, each caught exception type maps to its own
    /// code, from the most specific type to the general Exception.
    /// </summary>
    public int InitializeAsposeLicense(string licensePath)
    {
        var validationResult = ValidateLicensePath(licensePath);
        if (validationResult != NativeUtilsResult.Success)
            return (int)validationResult;

        try
        {
            var license = new License();
            // A malformed licence is reported as LicenseError, the same code as an unexpected
            // failure, so callers cannot tell the two apart by code.
            license.SetLicense(licensePath); // pass the PATH, not the bytes

            Logger.Log(LogLevel.Info, $"Aspose license loaded from: {licensePath}");
            return (int)NativeUtilsResult.Success;
        }
        catch (InvalidDataException ex)
        {
            Logger.Log(LogLevel.Error, $"Invalid Aspose license format: {ex.Message}", ex);
            return (int)NativeUtilsResult.LicenseError;
        }
        catch (FileNotFoundException ex)
        {
            // ValidateLicensePath already saw the file exist, so this case covers the file being
            // removed between that check and SetLicense.
            Logger.Log(LogLevel.Error, $"License file disappeared during loading: {ex.FileName}", ex);
            return (int)NativeUtilsResult.FileNotFound;
        }
        catch (UnauthorizedAccessException ex)
        {
            Logger.Log(LogLevel.Error, $"Access denied to license file: {licensePath}", ex);
            return (int)NativeUtilsResult.FileAccessDenied;
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, $"Unexpected error loading Aspose license: {ex.Message}", ex);
            return (int)NativeUtilsResult.LicenseError;
        }
    }
    /// <summary>
    /// Expects a JavaScript object with a string filePath property plus whatever
    /// PrintOptionsBuilder reads. The result is a NativeUtilsResult cast to int, and 0-or-other
    /// meanings come from that enum.
    /// </summary>
    public int PrintPdfFile(JSValue printOptions)
    {
        var validationResult = ValidatePrintRequest(printOptions);
        if (validationResult != NativeUtilsResult.Success)
            return (int)validationResult;

        // The cast succeeds because ValidatePrintRequest has already confirmed that filePath
        // exists and is a string.
        var filePath = (string)printOptions.GetProperty("filePath");
        PdfViewer? pdfViewer = null;

        try
        {
            _currentPdfFilePath = filePath;
            // Parsing happens inside the try, so a parse failure is turned into a result code
            // instead of escaping to JavaScript.
            var options = ParseAndValidatePrintOptions(printOptions);
            
            // Check if we should use legacy printing for compatibility
            if (options.UseLegacyPrinting)
            {
                Logger.Log(LogLevel.Info, "Using legacy printing mode (v1.9.9)");
                // Returns before any viewer is created, so the finally block sees a null viewer.
                // Exceptions thrown by the legacy path still reach HandlePrintException.
                return PrintLegacy.PrintPdfFile(printOptions);
            }
            
            // If binding or configuring fails, CreateAndConfigurePdfViewer disposes its own viewer
            // and throws, so pdfViewer stays null here and the finally block does not dispose it a
            // second time.
            pdfViewer = CreateAndConfigurePdfViewer(filePath, options);
            // The document is loaded before any printer is resolved. A system with no default
            // printer therefore fails here with InvalidOperationException, which maps to
            // PrinterError.
            var (printerSettings, pageSettings) = CreatePrintSettings(options);

            ExecutePrintJob(pdfViewer, pageSettings, printerSettings);

            Logger.Log(LogLevel.Info, "PDF printed successfully.");
            return (int)NativeUtilsResult.Success;
        }
        catch (Exception ex)
        {
            return HandlePrintException(ex, filePath);
        }
        finally
        {
            pdfViewer?.Dispose();
        }
    }


    /// <summary>
    /// Copies options onto the viewer. The resolution has a set precedence: an explicit Resolution
    /// wins, otherwise PrintAsImage selects RasterPrintDefaultDpi, otherwise the viewer keeps its
    /// own value. For example, PrintAsImage=true with no Resolution rasterizes at
    /// RasterPrintDefaultDpi. ScaleFactor and the job name are applied only when supplied.
    /// </summary>
    private static void ConfigureViewer(PdfViewer viewer, PrintOptions options)
    {
        if (viewer == null) throw new ArgumentNullException(nameof(viewer));
        if (options == null) throw new ArgumentNullException(nameof(options));

        viewer.AutoResize = options.AutoResize;
        viewer.AutoRotate = options.AutoRotate;
        // Always disabled, so the viewer does not show a page dialog during an unattended print.
        viewer.PrintPageDialog = false;
        if (options.ScaleFactor != null)
        {
            viewer.ScaleFactor = options.ScaleFactor.Value;
            Logger.Log(LogLevel.Debug, $"ScaleFactor: {options.ScaleFactor.Value}");
        }
        if (options.Resolution.HasValue)
        {
            viewer.Resolution = options.Resolution.Value;
            Logger.Log(LogLevel.Debug, $"Resolution: {options.Resolution.Value}");
        }
        else if (options.PrintAsImage)
        {
            viewer.Resolution = PrintOptions.RasterPrintDefaultDpi;
            Logger.Log(LogLevel.Info, $"[Print] PrintAsImage is on and no resolution was requested — rasterizing at {PrintOptions.RasterPrintDefaultDpi} DPI");
        }

        viewer.PrintAsImage = options.PrintAsImage;

        // Set print job name if provided
        if (!string.IsNullOrEmpty(options.PrintJobName))
        {
            viewer.PrinterJobName = options.PrintJobName;
            Logger.Log(LogLevel.Debug, $"PrinterJobName: {options.PrintJobName}");
        }

        Logger.Log(LogLevel.Debug, $"Viewer configured - AutoResize: {options.AutoResize}, AutoRotate: {options.AutoRotate}, PrintAsImage: {options.PrintAsImage}");
    }

    /// <summary>
    /// Picks one of three settings paths. UseDefaultPrinterSettings takes priority over everything
    /// else. Otherwise HasValidPrinterOptions decides: Copies=2 alone selects the custom branch,
    /// while options carrying only Landscape or PaperSize select the default branch.
    /// </summary>
    private static (PrinterSettings, PageSettings) CreatePrintSettings(PrintOptions options)
    {
        if (options == null) throw new ArgumentNullException(nameof(options));

        // Check if we should use minimal settings (printer defaults mode)
        if (options.UseDefaultPrinterSettings)
        {
            Logger.Log(LogLevel.Debug, "Using minimal printer settings (printer defaults)");
            return CreateMinimalPrintSettings(options);
        }

        // Create PageSettings based on available options
        PrinterSettings printerSettings;
        PageSettings pageSettings;

        // Always create custom printer settings when we have any meaningful combination of options
        // The key insight: if ANY printer-specific option is set, we need custom settings
        if (HasValidPrinterOptions(options))
        {
            Logger.Log(LogLevel.Debug, "Using custom printer settings");
            printerSettings = new PrinterSettings();
            ConfigurePrinterSettings(printerSettings, options); // Handle custom beyond default
            // Built after the printer name is set, so the page settings start from that printer's
            // page defaults before ConfigurePageSettings overrides them.
            pageSettings = new PageSettings(printerSettings);
            ConfigurePageSettings(pageSettings, options);
        }
        else
        {
            Logger.Log(LogLevel.Debug, "Using default printer settings");
            printerSettings = new PrinterSettings();
            SetDefaultPrinter(printerSettings);
            // This page settings object is not tied to printerSettings. When it carries no paper
            // size, ConfigurePageSettings fills in A4.
            pageSettings = new PageSettings();
            ConfigurePageSettings(pageSettings, options);
        }

        return (printerSettings, pageSettings);
    }

    /// <summary>
    /// Creates minimal print settings that rely on Windows printer defaults.
    /// Only sets printer name if specified; everything else uses printer defaults.
    /// </summary>
    private static (PrinterSettings, PageSettings) CreateMinimalPrintSettings(PrintOptions options)
    {
        // Create basic printer settings
        var printerSettings = new PrinterSettings();
        
        // Only set printer name if explicitly provided
        if (!string.IsNullOrEmpty(options.PrinterName))
        {
            // An unknown printer name is logged and replaced with the system default instead of
            // failing. Only the absence of a default printer makes SetDefaultPrinter throw.
            if (IsPrinterValid(options.PrinterName))
            {
                printerSettings.PrinterName = options.PrinterName;
                Logger.Log(LogLevel.Debug, $"Using specified printer: {options.PrinterName}");
            }
            else
            {
                Logger.Log(LogLevel.Warning, $"Specified printer '{options.PrinterName}' not found, falling back to default");
                SetDefaultPrinter(printerSettings);
            }
        }
        else
        {
            // Set explicit default when no printer specified
            SetDefaultPrinter(printerSettings);
        }
        
        // Create PageSettings from PrinterSettings - this picks up the printer's default page settings
        var pageSettings = new PageSettings(printerSettings);
        
        Logger.Log(LogLevel.Debug, $"Created minimal print settings for printer: {printerSettings.PrinterName}");
        return (printerSettings, pageSettings);
    }

    /// <summary>
    /// Landscape and Margins are always overwritten, and a missing Margins becomes zero on all four
    /// sides rather than the printer's margins. Color, PaperSource and PrinterResolution are
    /// assigned only when supplied, so otherwise the existing values stay. PaperSize falls back to
    /// A4 only when neither the options nor the settings provide one.
    /// </summary>
    private static void ConfigurePageSettings(PageSettings pageSettings, PrintOptions options)
    {
        if (options.Color.HasValue)
        {
            pageSettings.Color = options.Color.Value;
        }
        
        pageSettings.Landscape = options.Landscape;
        pageSettings.Margins = options.Margins ?? new Aspose.Pdf.Devices.Margins(0, 0, 0, 0);

        if (options.PaperSize != null)
        {
            pageSettings.PaperSize = options.PaperSize;
        }
        else if (pageSettings.PaperSize == null)
        {
            // PrintDocumentWithSettings requires a non-null PaperSize
            pageSettings.PaperSize = Aspose.Pdf.Printing.PaperSizes.A4;
        }

        if (options.PaperSource != null)
        {
            pageSettings.PaperSource = options.PaperSource;
        }
        if (options.PrinterResolution != null)
        {
            pageSettings.PrinterResolution = options.PrinterResolution;
        }

        Logger.Log(LogLevel.Debug,
            $"Page settings - Color: {(options.Color.HasValue ? options.Color.Value.ToString() : "(printer default)")}, Landscape: {options.Landscape}, PaperSize: {pageSettings.PaperSize?.PaperName ?? "Default"}, PaperSource: {options.PaperSource?.SourceName ?? "Default"}");
    }

    /// <summary>
    /// Applies printer-level options, and the printer name is chosen last. Collate is assigned only
    /// when true, so false leaves the settings' own value in place.
    /// </summary>
    private static void ConfigurePrinterSettings(PrinterSettings printerSettings, PrintOptions options)
    {
        if (options.Collate)
        {
            printerSettings.Collate = options.Collate;
        }
        
        // Duplex.Default means no explicit request. In that case the driver's default duplex is
        // read from the requested printer if it is installed, otherwise from the system default
        // printer. If that lookup yields nothing, Duplex is left unassigned.
        if (options.Duplex != Aspose.Pdf.Printing.Duplex.Default) // Don't set if it's not explicitly requested
        {
            // Explicit duplex setting provided by user - use it
            printerSettings.Duplex = options.Duplex;
            Logger.Log(LogLevel.Debug, $"Using explicitly specified duplex mode: {options.Duplex}");
        }
        else
        {
            // No explicit duplex setting - try to read printer's actual default setting
            string? printerNameToQuery = null;
            
            if (!string.IsNullOrEmpty(options.PrinterName) && IsPrinterValid(options.PrinterName))
            {
                printerNameToQuery = options.PrinterName;
            }
            else
            {
                // Get the actual system default printer name for querying
                printerNameToQuery = WindowsPrinterApi.GetDefaultPrinterName();
            }
            
            if (!string.IsNullOrEmpty(printerNameToQuery))
            {
                var printerDefaultDuplex = WindowsPrinterApi.GetPrinterDefaultDuplex(printerNameToQuery);
                if (printerDefaultDuplex.HasValue)
                {
                    printerSettings.Duplex = printerDefaultDuplex.Value;
                    Logger.Log(LogLevel.Info, $"Using printer's default duplex setting: {printerDefaultDuplex.Value} for printer '{printerNameToQuery}'");
                }
                else
                {
                    Logger.Log(LogLevel.Warning, $"Could not determine default duplex setting for printer '{printerNameToQuery}', Aspose.PDF will use its default (Simplex)");
                }
            }
            else
            {
                Logger.Log(LogLevel.Warning, "No valid printer name available to query default duplex setting");
            }
        }
        
        // Copies and the page range pass through unchanged when present. For example, FromPage=2
        // with ToPage=5 sets both, and the values are not checked against the document's page
        // count.
        if (options.Copies.HasValue)
        {
            printerSettings.Copies = options.Copies.Value;
        }
        if (options.FromPage.HasValue)
        {
            printerSettings.FromPage = options.FromPage.Value;
        }
        if (options.ToPage.HasValue)
        {
            printerSettings.ToPage = options.ToPage.Value;
        }

        // Set printer name if specified and valid, otherwise use system default
        if (!string.IsNullOrEmpty(options.PrinterName))
        {
            // The same fallback rule as in CreateMinimalPrintSettings: an uninstalled name is
            // replaced by the default printer, which throws if none exists.
            if (IsPrinterValid(options.PrinterName))
            {
                printerSettings.PrinterName = options.PrinterName;
            }
            else
            {
                Logger.Log(LogLevel.Warning, $"Specified printer '{options.PrinterName}' not found, falling back to default");
                SetDefaultPrinter(printerSettings);
            }
        }
        else
        {
            SetDefaultPrinter(printerSettings);
        }

        Logger.Log(LogLevel.Debug,
            $"Custom printer settings - Copies: {options.Copies?.ToString() ?? "Default"}, Duplex: {printerSettings.Duplex}, Printer: {printerSettings.PrinterName ?? "Default"}");
    }

    /// <summary>
    /// A blank or whitespace-only path is InvalidInput. A non-blank path whose file is absent is
    /// FileNotFound.
    /// </summary>
    private NativeUtilsResult ValidateLicensePath(string licensePath)
    {
        if (string.IsNullOrWhiteSpace(licensePath))
        {
            Logger.Log(LogLevel.Error, "No Aspose license provided.");
            return NativeUtilsResult.InvalidInput;
        }

        if (!File.Exists(licensePath))
        {
            Logger.Log(LogLevel.Error, $"Aspose license file not found at: {licensePath}");
            return NativeUtilsResult.FileNotFound;
        }

        return NativeUtilsResult.Success;
    }
    /// <summary>
    /// Checks run in order, and the first failure returns: platform, then presence and type of
    /// filePath, then blank value, then file existence. The runtime platform check returns
    /// UnsupportedPlatform instead of relying on the SupportedOSPlatform attribute alone.
    /// </summary>
    private NativeUtilsResult ValidatePrintRequest(JSValue printOptions)
    {
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            Logger.Log(LogLevel.Error, "This method is only supported on Windows.");
            return NativeUtilsResult.UnsupportedPlatform;
        }

        // Checking the type before the cast means a missing or non-string filePath returns
        // InvalidInput instead of throwing.
        if (!printOptions.HasProperty("filePath") || !printOptions.GetProperty("filePath").IsString())
        {
            Logger.Log(LogLevel.Error, "'filePath' is required in print options.");
            return NativeUtilsResult.InvalidInput;
        }

        var filePath = (string)printOptions.GetProperty("filePath");

        if (string.IsNullOrWhiteSpace(filePath))
        {
            Logger.Log(LogLevel.Error, "'filePath' cannot be empty.");
            return NativeUtilsResult.InvalidInput;
        }

        if (!File.Exists(filePath))
        {
            Logger.Log(LogLevel.Error, $"File not found - {filePath}");
            return NativeUtilsResult.FileNotFound;
        }

        return NativeUtilsResult.Success;
    }

    /// <summary>
    /// Only printer-level options count. Landscape, PaperSize, Color and Margins do not, and
    /// Collate counts only when true. For example, {Duplex=Default, Collate=false, no name, no
    /// counts} returns false.
    /// </summary>
    private static bool HasValidPrinterOptions(PrintOptions options)
    {
        // Comprehensive check for ANY printer-related options
        return !string.IsNullOrEmpty(options.PrinterName) ||
            options.Copies.HasValue ||
            options.FromPage.HasValue ||
            options.ToPage.HasValue ||
            options.Duplex != Duplex.Default ||
            options.Collate;
    }

    private static bool IsPrinterValid(string printerName)
    {
        return WindowsPrinterApi.IsPrinterInstalled(printerName);
    }
    
    /// <summary>
    /// Throws InvalidOperationException when no default printer exists; HandlePrintException maps
    /// that to PrinterError.
    /// </summary>
    private static void SetDefaultPrinter(PrinterSettings printerSettings)
    {
        // Rethrows after logging, so both the no-printer InvalidOperationException and any
        // exception from GetDefaultPrinterName reach the caller with their original type.
        try
        {
            var defaultPrinterName = WindowsPrinterApi.GetDefaultPrinterName();
            
            if (!string.IsNullOrEmpty(defaultPrinterName))
            {
                printerSettings.PrinterName = defaultPrinterName;
                Logger.Log(LogLevel.Debug, $"Using default printer: {defaultPrinterName}");
            }
            else
            {
                Logger.Log(LogLevel.Warning, "No default printer available on system");
                throw new InvalidOperationException("No printers available on the system");
            }
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, $"Failed to set default printer: {ex.Message}");
            throw;
        }
    }

    private static PrintOptions ParseAndValidatePrintOptions(JSValue printOptions)
    {
        var options = PrintOptionsBuilder.ParsePrintParameters(printOptions);

        // A null result is turned into an ArgumentException, which HandlePrintException maps to
        // InvalidInput.
        if (options == null)
        {
            Logger.Log(LogLevel.Error, "Failed to parse print parameters.");
            throw new ArgumentException("Invalid print options provided.");
        }

        return options;
    }

    /// <summary>
    /// The viewer belongs to this method until it is returned. On any failure it is disposed before
    /// the exception is rethrown, and on success the caller becomes responsible for disposing it.
    /// </summary>
    private static PdfViewer CreateAndConfigurePdfViewer(string filePath, PrintOptions options)
    {
        var pdfViewer = new PdfViewer();
        try
        {
            Logger.Log(LogLevel.Info, "Initializing PDF viewer and loading document...");

            pdfViewer.BindPdf(filePath);
            Logger.Log(LogLevel.Info, $"PDF loaded: {Path.GetFileName(filePath)}");

            ConfigureViewer(pdfViewer, options);
            return pdfViewer;
        }
        catch
        {
            pdfViewer.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Writes one summary line for the values that affect page placement. Booleans are lower-cased,
    /// Color is shown as rgb or gray, scale uses three decimals and margins use two. For example, a
    /// top margin of 10 appears as t10.00, and null margins appear as unset.
    /// </summary>
    private static void LogPlacementInputs(PdfViewer viewer, PageSettings pageSettings)
    {
        var m = pageSettings.Margins;
        var margins = m is null
            ? "unset"
            : $"t{m.Top:F2},r{m.Right:F2},b{m.Bottom:F2},l{m.Left:F2}";
        Logger.Log(LogLevel.Info,
            $"[PrintGeometry] placement=aspose-internal autoResize={viewer.AutoResize.ToString().ToLowerInvariant()} " +
            $"printAsImage={viewer.PrintAsImage.ToString().ToLowerInvariant()} " +
            $"autoRotate={viewer.AutoRotate.ToString().ToLowerInvariant()} " +
            $"color={(pageSettings.Color ? "rgb" : "gray")} " +
            $"paper={pageSettings.PaperSize?.PaperName ?? "default"} " +
            $"landscape={pageSettings.Landscape.ToString().ToLowerInvariant()} " +
            $"scale={viewer.ScaleFactor:F3} resolution={viewer.Resolution} margins={margins}");
    }

    private static void ExecutePrintJob(PdfViewer viewer, PageSettings pageSettings,
        PrinterSettings printerSettings)
    {
        // These checks run before printing. PrintDocumentWithSettings is not handed a null
        // PaperSize (see the comment in ConfigurePageSettings) or an unnamed printer; both
        // failures become PrinterError.
        if (pageSettings == null || printerSettings == null)
        {
            Logger.Log(LogLevel.Error, "Print settings validation failed.");
            throw new InvalidOperationException("Invalid print settings.");
        }

        if (string.IsNullOrEmpty(printerSettings.PrinterName))
        {
            Logger.Log(LogLevel.Error, "Printer name is null or empty in printerSettings.");
            throw new InvalidOperationException("Printer name must be set.");
        }

        if (pageSettings.PaperSize == null)
        {
            Logger.Log(LogLevel.Error, "PaperSize is null in pageSettings.");
            throw new InvalidOperationException("PaperSize must be set.");
        }

        Logger.Log(LogLevel.Info, "[Print] ========== STARTING PRINT JOB ==========");
        Logger.Log(LogLevel.Info, $"[Print] Printer: {printerSettings.PrinterName}");
        Logger.Log(LogLevel.Debug,
            $"[Print] PaperSize: {pageSettings.PaperSize!.PaperName}, Color: {(pageSettings.Color ? "color" : "grayscale")}");

        // This is only a diagnostic call, and its result is not used. Printing continues
        // afterwards unless the call itself throws.
        WindowsPrinterApi.WarnIfPaperSizeUnsupportedByDriver(
            pageSettings.PaperSize.PaperName, printerSettings.PrinterName, "[Print]");

        if (pageSettings.Margins != null)
        {
            Logger.Log(LogLevel.Debug,
                $"[Print] Margins: Left={pageSettings.Margins.Left}, Right={pageSettings.Margins.Right}, Top={pageSettings.Margins.Top}, Bottom={pageSettings.Margins.Bottom}");
        }

        LogPlacementInputs(viewer, pageSettings);

        try
        {
            Logger.Log(LogLevel.Info, viewer.PrintAsImage
                ? "[Print] → Using Aspose.PDF printing through Windows printer driver (rasterized: PrintAsImage)"
                : "[Print] → Using Aspose.PDF direct printing through Windows printer driver");

            // The settings are passed to Aspose as built. Any failure is logged with its inner
            // exception and stack trace, then rethrown so that HandlePrintException chooses the
            // result code.
            viewer.PrintDocumentWithSettings(pageSettings, printerSettings);
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, $"PrintDocumentWithSettings failed: {ex.Message}");
            Logger.Log(LogLevel.Debug, $"Inner exception: {ex.InnerException?.Message ?? "None"}");
            Logger.Log(LogLevel.Debug, $"Stack trace: {ex.StackTrace}");
            throw;
        }
    }

    /// <summary>
    /// Order matters: the specific exceptions are tested first. ArgumentNullException is an
    /// ArgumentException and becomes InvalidInput, while ObjectDisposedException is an
    /// InvalidOperationException and becomes PrinterError.
    /// </summary>
    private static int HandlePrintException(Exception ex, string filePath)
    {
        switch (ex)
        {
            // ValidatePrintRequest has already confirmed the file exists, so this case covers
            // FileNotFoundException raised later in the print path.
            case FileNotFoundException fnfEx:
                Logger.Log(LogLevel.Error, $"PDF file not found: {fnfEx.Message}");
                return (int)NativeUtilsResult.FileNotFound;

            case UnauthorizedAccessException:
                Logger.Log(LogLevel.Error, $"Access denied to file: {filePath}");
                return (int)NativeUtilsResult.FileAccessDenied;

            case InvalidOperationException ioEx:
                Logger.Log(LogLevel.Error, $"Printer operation failed: {ioEx.Message}");
                return (int)NativeUtilsResult.PrinterError;

            case ArgumentException argEx:
                Logger.Log(LogLevel.Error, $"Invalid argument: {argEx.Message}");
                return (int)NativeUtilsResult.InvalidInput;

            // Anything not matched above, including exceptions from the Aspose library that derive
            // directly from Exception, becomes UnknownError and is logged with the full exception.
            default:
                Logger.Log(LogLevel.Error, $"Unexpected error: {ex.Message}", ex);
                return (int)NativeUtilsResult.UnknownError;
        }
    }
}
