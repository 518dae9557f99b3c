using Aspose.Pdf;
using Aspose.Pdf.Facades;
using Aspose.Pdf.Printing;
using Microsoft.JavaScript.NodeApi;
using NativeUtils.Shared;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace NativeUtils
{
    /// <summary>
    /// Internal class containing business logic for printing operations.
    /// This class handles the actual printing workflow with the new enhanced PrintOptions system.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public static class PrintLegacy
    {
        /// <summary>
        /// Initializes the Aspose.PDF license with comprehensive error handling and logging.
        /// </summary>
        /// <param name="licensePath">Full path to the Aspose.PDF license file.</param>
        /// <returns>
        /// NativeUtilsResult indicating success or failure:
        /// - Success: License loaded successfully
        /// - InvalidInput: License path is null, empty, or invalid
        /// - FileNotFound: License file does not exist at specified path
        /// - LicenseError: License file is corrupted, has invalid format, or could not be loaded
        /// - FileAccessDenied: Access denied to the license file
        /// </returns>
        /// <remarks>
        /// This method should be called once at application startup before any PDF operations.
        /// The license enables unlimited PDF processing without evaluation watermarks.
        /// </remarks>
        public static int InitializeAsposeLicense(string licensePath)
        {
            // Validate the license path
            var validationResult = ValidateLicensePath(licensePath);

            // Any non-success validation code goes straight back to the caller, so SetLicense only
            // runs on a path that is non-blank and existed at check time.
            if (validationResult != NativeUtilsResult.Success)
            {
                return (int)validationResult;
            }

            try
            {
                // Set the Aspose.PDF license using standard Aspose.PDF approach
                var license = new Aspose.Pdf.License();
                // The file can still vanish or be locked between the File.Exists check and this
                // read, which is why the catches below map those cases to their own codes.
                license.SetLicense(licensePath);
                
                Logger.Log(LogLevel.Info, $"[Legacy] Aspose license loaded from: {licensePath}");
                return (int)NativeUtilsResult.Success;
            }
            catch (InvalidDataException x) // Corrupted file
            {
                // Corrupt content is reported as LicenseError rather than a file error, so the
                // caller can tell a bad licence from a missing one.
                Logger.Log(LogLevel.Error, $"[Legacy] Invalid Aspose license format: {x.Message}", x);
                return (int)NativeUtilsResult.LicenseError;
            }
            catch (FileNotFoundException x) // File disappeared between validation and loading
            {
                Logger.Log(LogLevel.Error, $"[Legacy] License file disappeared during loading: {x.FileName}", x);
                return (int)NativeUtilsResult.FileNotFound;
            }
            catch (UnauthorizedAccessException x) // File locked or insufficient permissions
            {
                Logger.Log(LogLevel.Error, $"[Legacy] Access denied to license file: {licensePath}", x);
                return (int)NativeUtilsResult.FileAccessDenied; 
            }
            catch (Exception x) // Network issues, truncated content, or other errors
            {
                // Every other failure is also folded into LicenseError, so this method never
                // throws to JavaScript; it only returns a status code.
                Logger.Log(LogLevel.Error, $"[Legacy] Unexpected error loading Aspose license: {x.Message}", x);
                return (int)NativeUtilsResult.LicenseError;
            }
        }

        /// <summary>
        /// Primary internal print method that handles the complete printing workflow.
        /// This method integrates all enhanced PrintOptions features and provides comprehensive error handling.
        /// </summary>
        /// <param name="printOptions">Print configuration options from JavaScript.</param>
        /// <returns>
        /// NativeUtilsResult indicating success or specific failure reason:
        /// - Success: PDF printed successfully
        /// - InvalidInput: Invalid print options or file path
        /// - FileNotFound: PDF file not found at specified path
        /// - FileAccessDenied: Access denied to PDF file
        /// - PrinterError: Printer not available or Aspose.PDF printing error
        /// - UnknownError: General printing or parameter validation error
        /// </returns>
        public static int PrintPdfFile(JSValue printOptions)
        {
            // This runs before the try block, so a failed check returns its own code without
            // creating a viewer or going through HandlePrintException.
            var validationResult = ValidatePrintRequest(printOptions);

            if (validationResult != NativeUtilsResult.Success)
            {
                return (int)validationResult;
            }
          
            // ValidatePrintRequest has already confirmed the property exists, is a string, is not
            // blank and names an existing file, so this cast cannot yield null.
            var filePath = (string)printOptions.GetProperty("filePath") ; // Safe, we previously checked for null values with ValidatePrintRequest
            // Declared outside the try so the finally block can dispose it whichever step throws.
            PdfViewer? viewer = null;

            try
            {
                var options = ParseAndValidatePrintOptions(printOptions);
                // If loading or configuring fails, CreateAndConfigurePdfViewer disposes its own
                // viewer and rethrows, so the viewer here stays null and nothing is disposed
                // twice.
                viewer = CreateAndConfigurePdfViewer(filePath, options);

                // Settings are built only after the PDF has loaded, so a bad file fails before any
                // printer lookup, and a missing default printer never hides a file error.
                var (printerSettings, pageSettings) = CreatePrintSettings(options);
                ExecutePrintJob(viewer, pageSettings, printerSettings);

                Logger.Log(LogLevel.Info, "[Legacy] PDF printed successfully.");
                return (int)NativeUtilsResult.Success;
            }
            catch (Exception ex)
            {
                // Every exception is turned into a status code here; nothing escapes to the
                // JavaScript caller.
                return HandlePrintException(ex, filePath);
            }
            finally
            {
                viewer?.Dispose();
            }
        }

        /// <summary>
        /// Configures PDF viewer settings based on print options.
        /// </summary>
        /// <param name="viewer">The PDF viewer instance to configure.</param>
        /// <param name="options">Print options containing viewer settings.</param>
        private static void ConfigureViewer(PdfViewer viewer, PrintOptions options)
        {
            if (viewer == null)
            {
                throw new ArgumentNullException(nameof(viewer));
            }

            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            viewer.AutoResize = options.AutoResize;
            viewer.AutoRotate = options.AutoRotate;

            // Belnotix disables the Aspose print dialog by default because we already pass the printer name ourselves
            // The dialog adds 6 extra seconds before the print plus an unnecessary user interaction 
            // If one were to want for some reason implement the dialog, we could add a custom parameter to allow that but for now we will skip that
            viewer.PrintPageDialog = false;

            // Null scale and null resolution leave the viewer's own defaults in place.
            if (options.ScaleFactor.HasValue)
            {
                viewer.ScaleFactor = options.ScaleFactor.Value;
                Logger.Log(LogLevel.Debug, $"[Legacy] ScaleFactor: {options.ScaleFactor.Value}");
            }

            // An explicit caller value always wins; the default resolution only applies
            // when PrintAsImage is actually going to be used.
            if (options.Resolution.HasValue)
            {
                viewer.Resolution = options.Resolution.Value;
                Logger.Log(LogLevel.Debug, $"[Legacy] Resolution: {options.Resolution.Value}");
            }
            else if (options.PrintAsImage)
            {
                // The fallback only applies when rasterising; for vector printing with no explicit
                // value the viewer resolution stays unchanged.
                viewer.Resolution = PrintOptions.RasterPrintDefaultDpi;
                Logger.Log(LogLevel.Info, $"[Legacy] PrintAsImage is on and no resolution was requested — rasterizing at {PrintOptions.RasterPrintDefaultDpi} DPI");
            }

            // Set after the resolution, so the raster DPI is already fixed when image printing is
            // turned on.
            viewer.PrintAsImage = options.PrintAsImage;

            // Print job name override (if present and not empty)
            if (!string.IsNullOrEmpty(options.PrintJobName))
            {
                viewer.PrinterJobName = options.PrintJobName;
                Logger.Log(LogLevel.Debug, $"[Legacy] PrinterJobName: {options.PrintJobName}");
            }

            Logger.Log(LogLevel.Debug, $"[Legacy] Viewer configured - AutoResize: {options.AutoResize}, AutoRotate: {options.AutoRotate}, PrintAsImage: {options.PrintAsImage}");
        }

        /// <summary>
        /// Creates printer and page settings with comprehensive mapping from PrintOptions.
        /// </summary>
        /// <param name="options">Print options containing settings.</param>
        /// <returns>Tuple containing configured PrinterSettings and PageSettings.</returns>
        private static (PrinterSettings printerSettings, PageSettings pageSettings) CreatePrintSettings(PrintOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            // Default mode ignores copies, duplex, page range, colour, margins and paper options,
            // and only picks the printer.
            if (options.UseDefaultPrinterSettings)
            {
                Logger.Log(LogLevel.Debug, "[Legacy] Using minimal printer settings (printer defaults)");
                return CreateMinimalPrintSettings(options);
            }

            /// <summary>
            /// There are 3 cases
            /// 1. !options.UseDefaultPrinterSettings and HasValidPrinterOptions(options) is true
            /// 2. !options.UseDefaultPrinterSettings and HasValidPrinterOptions(options) is false
            /// 3. options.UseDefaultPrinterSettings is true
            /// </summary>

            // The user has manually provided some custom print settings, if only one of them is provided we default to default the others
            if (HasValidPrinterOptions(options))
            {
                // A single custom value, for example Copies = 2 alone, is enough to take this
                // path; the other printer fields keep their PrinterSettings defaults.
                Logger.Log(LogLevel.Debug, "[Legacy] Using custom printer settings");

                var customPrinterSettings = new PrinterSettings();

                ConfigurePrinterSettings(customPrinterSettings, options);

                // The page settings are built from the configured printer settings, so
                // ConfigurePrinterSettings must run first or the page defaults would come from
                // another printer.
                var customPageSettings = new PageSettings(customPrinterSettings);

                ConfigurePageSettings(customPageSettings, options);

                return (customPrinterSettings, customPageSettings);
            }

            // If no custom settings provided, use default Windows printer settings
            Logger.Log(LogLevel.Debug, $"[Legacy] Using default printer settings");

            // This path is reached only when no printer name, copies, page range, duplex or
            // collate were given, so the printer is the system default.
            var printerSettings = new PrinterSettings();
            SetDefaultPrinter(printerSettings);
            var pageSettings = new PageSettings();

            // Configure page settings with options provided
            ConfigurePageSettings(pageSettings, options);

            // Return with default printer settings
            return (printerSettings, pageSettings);
        }

        /// <summary>
        /// Creates minimal print settings that only specify printer name and use Windows defaults for everything else.
        /// This preserves printer preferences stored in Windows printer settings.
        /// </summary>
        /// <param name="options">Print options to extract printer name from.</param>
        /// <returns>Tuple containing minimal configured PrinterSettings and PageSettings.</returns>
        private static (PrinterSettings printerSettings, PageSettings pageSettings) CreateMinimalPrintSettings(PrintOptions options)
        {
            var printerSettings = new PrinterSettings();

            // Set printer name if specified, otherwise use system default
            if (!string.IsNullOrEmpty(options.PrinterName))
            {
                // An unknown printer name is not an error; it falls back to the system default
                // with only a warning.
                if (IsPrinterValid(options.PrinterName))
                {
                    printerSettings.PrinterName = options.PrinterName;
                    Logger.Log(LogLevel.Debug, $"[Legacy] Using specified printer: {options.PrinterName}");
                }
                else
                {
                    Logger.Log(LogLevel.Warning, $"[Legacy] Specified printer '{options.PrinterName}' not found, falling back to default");
                    // SetDefaultPrinter throws InvalidOperationException when no default exists,
                    // and that is reported as PrinterError.
                    SetDefaultPrinter(printerSettings);
                }
            }
            else
            {
                SetDefaultPrinter(printerSettings);
            }

            // Create PageSettings using the configured PrinterSettings
            // Let Windows use stored printer preferences for everything else
            var pageSettings = new PageSettings(printerSettings);
            Logger.Log(LogLevel.Debug, $"[Legacy] Created minimal print settings for printer: {printerSettings.PrinterName}");

            return (printerSettings, pageSettings);
        }

        /// <summary>
        /// Configures PageSettings based on print options.
        /// </summary>
        /// <param name="pageSettings">PageSettings instance to configure.</param>
        /// <param name="options">Print options containing display settings.</param>
        private static void ConfigurePageSettings(PageSettings pageSettings, PrintOptions options)
        {
            // Color settings
            if (options.Color.HasValue)
                pageSettings.Color = options.Color.Value;

            // Orientation
            pageSettings.Landscape = options.Landscape;

            // Margins
            pageSettings.Margins = options.Margins ?? new Aspose.Pdf.Devices.Margins(0, 0, 0, 0);

            // Paper size
            if (options.PaperSize != null)
            {
                // A caller's paper size always replaces the one the page settings already hold.
                pageSettings.PaperSize = options.PaperSize;
            }
            else if (pageSettings.PaperSize == null)
            {
                // Default to A4 if not specified
                pageSettings.PaperSize = PaperSizes.A4;
            }

            // Printer resolution
            if (options.PrinterResolution != null)
            {
                // Null keeps the printer's own resolution; this is separate from the viewer
                // Resolution used for rasterising.
                pageSettings.PrinterResolution = options.PrinterResolution;
            }

            // Color is shown as "(printer default)" when unset, because in that case
            // pageSettings.Color was never assigned.
            Logger.Log(LogLevel.Debug, $"[Legacy] Page settings - Color: {(options.Color.HasValue ? options.Color.Value.ToString() : "(printer default)")}, Landscape: {options.Landscape}, PaperSize: {pageSettings.PaperSize?.PaperName ?? "Default"}");
        }

        /// <summary>
        /// Configures PrinterSettings based on print options.
        /// </summary>
        /// <param name="printerSettings">PrinterSettings instance to configure.</param>
        /// <param name="options">Print options containing printer settings.</param>
        private static void ConfigurePrinterSettings(PrinterSettings printerSettings, PrintOptions options)
        {
            // Window's printer preference override the explicitly selected printer settings
            // for example if you set color printing by default in the printer preference but select color false, then you will have a print color
            // to workover the override we override explicitly in our code

            // Collation
            if (options.Collate)
                printerSettings.Collate = options.Collate;

            // Duplexing - Three-case logic:
            // 1. User explicitly set Duplex: use provided value
            // 2. User specified printer: query printer's default duplex capability
            // 3. Use system default printer: query system default printer's duplex capability
            if (options.Duplex != Duplex.Default)
            {
                // User explicitly set a duplex mode
                printerSettings.Duplex = options.Duplex;
                // Duplex.Default is the "not set" marker from PrintOptions; any other value, Simplex
                // included, counts as an explicit choice.
                Logger.Log(LogLevel.Debug, $"[Legacy] Using explicitly specified duplex mode: {options.Duplex}");
            }
            else
            {
                // Determine which printer to check
                string? printerToCheck = null;
                // An invalid printer name is checked for duplex against the system default, the
                // same printer the selection step below falls back to.
                if (!string.IsNullOrEmpty(options.PrinterName) && IsPrinterValid(options.PrinterName))
                {
                    printerToCheck = options.PrinterName;
                }
                else
                {
                    // This may return null or empty when there is no default printer; that case
                    // only logs a warning here, and the printer selection below then throws.
                    printerToCheck = WindowsPrinterApi.GetDefaultPrinterName();
                }

                // Query printer's default duplex capability
                if (!string.IsNullOrEmpty(printerToCheck))
                {
                    // A null result leaves Duplex at the PrinterSettings value, so the job still
                    // prints, just without the printer's stored duplex preference.
                    var printerDuplex = WindowsPrinterApi.GetPrinterDefaultDuplex(printerToCheck);
                    if (printerDuplex.HasValue)
                    {
                        printerSettings.Duplex = printerDuplex.Value;
                        Logger.Log(LogLevel.Info, $"[Legacy] Using printer's default duplex setting: {printerDuplex.Value} for printer '{printerToCheck}'");
                    }
                    else
                    {
                        Logger.Log(LogLevel.Warning, $"[Legacy] Could not determine default duplex setting for printer '{printerToCheck}', Aspose.PDF will use its default (Simplex)");
                    }
                }
                else
                {
                    Logger.Log(LogLevel.Warning, $"[Legacy] No valid printer name available to query default duplex setting");
                }
            }

            // Number of copies - only apply if specified
            if (options.Copies.HasValue)
            {
                // Copies is a short, so a JavaScript value outside the short range arrives here
                // already narrowed by the conversion in GetShortProperty.
                printerSettings.Copies = options.Copies.Value;
            }

            // Page range
            if (options.FromPage.HasValue)
                printerSettings.FromPage = options.FromPage.Value;

            // FromPage and ToPage are set separately, so giving only one keeps the PrinterSettings
            // default for the other.
            if (options.ToPage.HasValue)
                printerSettings.ToPage = options.ToPage.Value;

            // Printer selection
            if (!string.IsNullOrEmpty(options.PrinterName))
            {
                // Selection comes after the duplex lookup, but both use the same name-or-default
                // rule, so the duplex queried belongs to the printer chosen here.
                if (IsPrinterValid(options.PrinterName))
                {
                    printerSettings.PrinterName = options.PrinterName;
                }
                else
                {
                    Logger.Log(LogLevel.Warning, $"[Legacy] Specified printer '{options.PrinterName}' not found, falling back to default");
                    SetDefaultPrinter(printerSettings);
                }
            }
            else
            {
                SetDefaultPrinter(printerSettings);
            }

            Logger.Log(LogLevel.Debug, $"[Legacy] Custom printer settings - Copies: {(options.Copies.HasValue ? options.Copies.ToString() : "Default")}, Duplex: {printerSettings.Duplex}, Printer: {printerSettings.PrinterName ?? "Default"}");
        }

        /// <summary>
        /// Validates the license path.
        /// </summary>
        /// <param name="licensePath">License path to validate.</param>
        /// <returns>NativeUtilsResult indicating validation result.</returns>
        private static NativeUtilsResult ValidateLicensePath(string licensePath)
        {
            // Whitespace-only paths are rejected as well as null and empty ones, so File.Exists is
            // never called on a blank path.
            if (string.IsNullOrWhiteSpace(licensePath))
            {
                Logger.Log(LogLevel.Error, $"[Legacy] No Aspose license provided.");

                return NativeUtilsResult.InvalidInput; // If no path provided, we don't have any license
            }

            // Check if file exists (using standard .NET File.Exists)
            if (!File.Exists(licensePath))
            {
                Logger.Log(LogLevel.Error, $"[Legacy] Aspose license file not found at: {licensePath}");
                return NativeUtilsResult.FileNotFound;
            }

            return NativeUtilsResult.Success;
        }

        /// <summary>
        /// Validates the print request.
        /// </summary>
        /// <param name="printOptions">Print options to validate.</param>
        /// <returns>NativeUtilsResult indicating validation result.</returns>
        private static NativeUtilsResult ValidatePrintRequest(JSValue printOptions)
        {
            // This is checked at run time as well as by the attribute, so a call on another OS
            // gets UnsupportedPlatform instead of a failure inside the printing code.
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                Logger.Log(LogLevel.Error, "[Legacy] This method is only supported on Windows.");
                return NativeUtilsResult.UnsupportedPlatform;
            }

            // Both a missing property and a non-string value such as a number give InvalidInput
            // before any cast is tried.
            if (!printOptions.HasProperty("filePath") || !printOptions.GetProperty("filePath").IsString())
            {
                Logger.Log(LogLevel.Error, "[Legacy] 'filePath' is required in print options.");
                return NativeUtilsResult.InvalidInput;
            }

            var filePath = (string)printOptions.GetProperty("filePath");

            if (string.IsNullOrWhiteSpace(filePath))
            {
                Logger.Log(LogLevel.Error, "[Legacy] 'filePath' cannot be empty.");
                return NativeUtilsResult.InvalidInput;
            }

            // Existence is checked here, but the file can still go between this check and BindPdf;
            // that case reaches HandlePrintException as FileNotFoundException.
            if (!File.Exists(filePath))
            {
                Logger.Log(LogLevel.Error, $"[Legacy] File not found - {filePath}");
                return NativeUtilsResult.FileNotFound;
            }

            return NativeUtilsResult.Success;
        }

        /// <summary>
        /// Checks if print options contain any custom printer settings.
        /// </summary>
        /// <param name="options">Print options to check.</param>
        /// <returns>True if custom printer settings are specified, false otherwise.</returns>
        private static bool HasValidPrinterOptions(PrintOptions options)
        {
            // Color, paper size, margins and landscape are not counted here; with only those set,
            // the default-printer branch is taken and they are applied to the page settings only.
            return !string.IsNullOrEmpty(options.PrinterName) ||
                   options.Copies.HasValue ||
                   options.FromPage.HasValue ||
                   options.ToPage.HasValue ||
                   options.Duplex != Duplex.Default ||
                   options.Collate;
        }

        #region Printer selection

        /// <summary>
        /// Checks whether the given printer is installed on the system.
        /// </summary>
        /// <param name="printerName">Name of the printer to check.</param>
        /// <returns>True if the printer is installed, false otherwise.</returns>
        private static bool IsPrinterValid(string printerName)
        {
            return WindowsPrinterApi.IsPrinterInstalled(printerName);
        }

        /// <summary>
        /// Sets the default printer for the given PrinterSettings using Windows default printer.
        /// </summary>
        /// <param name="printerSettings">PrinterSettings to configure.</param>
        private static void SetDefaultPrinter(PrinterSettings printerSettings)
        {
            try
            {
                // Use the GetDefaultPrinterName method that works with Windows API
                string? defaultPrinter = WindowsPrinterApi.GetDefaultPrinterName();
                
                // An empty name is treated the same as no default printer.
                if (!string.IsNullOrEmpty(defaultPrinter))
                {
                    printerSettings.PrinterName = defaultPrinter;
                    Logger.Log(LogLevel.Debug, $"[Legacy] Using default printer: {defaultPrinter}");
                }
                else
                {
                    Logger.Log(LogLevel.Warning, "[Legacy] No default printer available on system");
                    // This is thrown inside the try so it goes through the catch below, which logs
                    // it and rethrows it unchanged.
                    throw new InvalidOperationException("No printers available on the system");
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"[Legacy] Failed to set default printer: {ex.Message}");
                throw;
            }
        }

        #endregion Printer selection

        #region PrintPdfFile

        /// <summary>
        /// Parses and validates print options from JavaScript.
        /// </summary>
        /// <param name="printOptions">JavaScript object containing print options.</param>
        /// <returns>Parsed and validated PrintOptions.</returns>
        private static PrintOptions ParseAndValidatePrintOptions(JSValue printOptions)
        {
            var options = PrintOptionsBuilder.ParsePrintParameters(printOptions);
            if (options == null)
            {
                Logger.Log(LogLevel.Error, "[Legacy] Failed to parse print parameters.");
                // ArgumentException is mapped to InvalidInput by HandlePrintException.
                throw new ArgumentException("Invalid print options provided.");
            }
            return options;
        }

        /// <summary>
        /// Creates and configures a PDF viewer with the provided options.
        /// </summary>
        /// <param name="filePath">Path to the PDF file.</param>
        /// <param name="options">Print options for configuration.</param>
        /// <returns>Configured PdfViewer instance.</returns>
        private static PdfViewer CreateAndConfigurePdfViewer(string filePath, PrintOptions options)
        {
            var viewer = new PdfViewer();

            try
            {
                Logger.Log(LogLevel.Info, "[Legacy] Initializing PDF viewer and loading document...");
                viewer.BindPdf(filePath);
                Logger.Log(LogLevel.Info, $"[Legacy] PDF loaded: {Path.GetFileName(filePath)}");

                ConfigureViewer(viewer, options);

                return viewer;
            }
            catch
            {
                // The viewer is disposed here because the caller never receives it when loading or
                // configuration fails.
                viewer.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Executes the actual print job with the configured settings.
        /// </summary>
        /// <param name="viewer">The configured PDF viewer.</param>
        /// <param name="pageSettings">Page settings for the print job.</param>
        /// <param name="printerSettings">Printer settings for the print job.</param>
        private static void ExecutePrintJob(PdfViewer viewer, PageSettings pageSettings, PrinterSettings printerSettings)
        {
            // Validate print settings
            if (pageSettings == null || printerSettings == null)
            {
                Logger.Log(LogLevel.Error, "[Legacy] Print settings validation failed.");
                throw new InvalidOperationException("Invalid print settings.");
            }

            if (string.IsNullOrEmpty(printerSettings.PrinterName))
            {
                Logger.Log(LogLevel.Error, "[Legacy] Printer name is null or empty in printerSettings.");
                throw new InvalidOperationException("Printer name must be set.");
            }

            if (pageSettings.PaperSize == null)
            {
                Logger.Log(LogLevel.Error, "[Legacy] PaperSize is null in pageSettings.");
                throw new InvalidOperationException("PaperSize must be set.");
            }

            Logger.Log(LogLevel.Debug, $"[Legacy] About to print - Printer: {printerSettings.PrinterName}, PaperSize: {pageSettings.PaperSize.PaperName}");

            // This call only logs a warning and does not stop the job when the driver may not
            // support the paper size.
            WindowsPrinterApi.WarnIfPaperSizeUnsupportedByDriver(pageSettings.PaperSize.PaperName, printerSettings.PrinterName, "[Legacy]");

            Logger.Log(LogLevel.Info, "[Legacy] Executing print job...");

            try
            {
                viewer.PrintDocumentWithSettings(pageSettings, printerSettings);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, $"[Legacy] PrintDocumentWithSettings failed: {ex.Message}");
                Logger.Log(LogLevel.Debug, $"[Legacy] Inner exception: {ex.InnerException?.Message ?? "None"}");
                Logger.Log(LogLevel.Debug, $"[Legacy] Stack trace: {ex.StackTrace}");
                // Rethrown so HandlePrintException picks the status code; the logging here adds
                // inner exception and stack detail.
                throw;
            }
        }

        /// <summary>
        /// Handles exceptions that occur during printing.
        /// </summary>
        /// <param name="ex">The exception to handle.</param>
        /// <param name="filePath">File path for context in error messages.</param>
        /// <returns>Appropriate NativeUtilsResult based on the exception type.</returns>
        private static int HandlePrintException(Exception ex, string filePath)
        {
            switch (ex)
            {
                // FileNotFoundException is listed before the broader cases, and a switch takes the
                // first matching case.
                case FileNotFoundException:
                    Logger.Log(LogLevel.Error, $"[Legacy] PDF file not found: {ex.Message}");
                    return (int)NativeUtilsResult.FileNotFound;

                case UnauthorizedAccessException:
                    Logger.Log(LogLevel.Error, $"[Legacy] Access denied to file: {filePath}");
                    return (int)NativeUtilsResult.FileAccessDenied;

                // This code covers both a missing printer and failed settings checks, since both
                // throw InvalidOperationException.
                case InvalidOperationException:
                    Logger.Log(LogLevel.Error, $"[Legacy] Printer operation failed: {ex.Message}");
                    return (int)NativeUtilsResult.PrinterError;

                // ArgumentNullException also lands here because it derives from ArgumentException.
                case ArgumentException:
                    Logger.Log(LogLevel.Error, $"[Legacy] Invalid argument: {ex.Message}");
                    return (int)NativeUtilsResult.InvalidInput;

                default:
                    Logger.Log(LogLevel.Error, $"[Legacy] Unexpected error: {ex.Message}", ex);
                    return (int)NativeUtilsResult.UnknownError;
            }
        }
        #endregion PrintPdfFile
    }
}
