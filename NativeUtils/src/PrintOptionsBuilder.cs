/*
 * Turns a JavaScript options object received through Node-API into an Aspose.Pdf PrintOptions
 * instance for printing on Windows. ParsePrintParameters reads each recognized key from the nested
 * "options" object in a fixed order. It copies each accepted value onto one PrintOptions and logs
 * whether the value was applied or left to the printer default. Two steps depend on earlier ones:
 * the paper source is resolved against the printer name chosen just before it, and a numeric
 * resolution overwrites any named printer resolution parsed earlier. Paper sources are matched
 * first against the sources the Windows printer reports, then against a fixed name table; duplex
 * strings go through a CUPS-style name table before a plain enum parse.
 */
using System;
using Microsoft.JavaScript.NodeApi;
using System.Runtime;
using Microsoft.JavaScript.NodeApi.Interop;
using Aspose.Pdf;
using Aspose.Pdf.Devices;
using NativeUtils.Shared.Printing;
using Aspose.Pdf.Printing;
using System.Runtime.Versioning;
using System.Runtime.InteropServices;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using NativeUtils.Shared;

namespace NativeUtils;

[SupportedOSPlatform("windows")]
public static class PrintOptionsBuilder
{
    /// <summary>
    /// Expects the JS argument to carry its settings under an "options" property. Any key for which
    /// the JSValueExtensions getter returns null leaves the matching PrintOptions member at
    /// whatever value new PrintOptions() gave it. Throws InvalidOperationException when no
    /// printerName is given and Windows reports no default printer.
    /// </summary>
    public static PrintOptions ParsePrintParameters(JSValue printOptions)
    {
        PrintOptions options = new();

        // Without an "options" property the freshly constructed PrintOptions is returned as is, so
        // the Windows default-printer lookup further down is skipped and PrinterName is left
        // unset.
        if (!printOptions.HasProperty("options"))
        {
            return options;
        }

        // Every later getter reads from this nested object; the top-level argument is not
        // consulted again.
        var optionsObj = printOptions.GetProperty("options");

        // Log basic flags
        if (JSValueExtensions.GetBooleanProperty(optionsObj, "useDefaultPrinterSettings")is bool useDefaultPrinterSettings)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ useDefaultPrinterSettings: {(useDefaultPrinterSettings ? "YES (using printer defaults)" : "NO (using custom settings)")}");
            options.UseDefaultPrinterSettings = useDefaultPrinterSettings;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ useDefaultPrinterSettings: not provided (will use custom settings)");
        }

        if (JSValueExtensions.GetBooleanProperty(optionsObj, "useLegacyPrinting") is bool useLegacyPrinting)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ useLegacyPrinting: {(useLegacyPrinting ? "YES (using 1.9.9 legacy mode)" : "NO (using current implementation)")}");
            options.UseLegacyPrinting = useLegacyPrinting;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ useLegacyPrinting: not provided (using legacy mode by default)");
        }

        // Color setting
        if (JSValueExtensions.GetBooleanProperty(optionsObj, "color") is bool color)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ color: {(color ? "YES (color)" : "NO (grayscale)")}");
            options.Color = color;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ color: not provided (will use printer default)");
        }

        // Orientation
        if (JSValueExtensions.GetStringProperty(optionsObj, "orientation") is string orientationStr)
        {
            // Only a case-insensitive "landscape" sets Landscape to true. Any other string,
            // including "portrait" or a typo, is taken as portrait rather than left at the printer
            // default.
            bool isLandscape = orientationStr.ToUpper() == "LANDSCAPE";
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ orientation: {(isLandscape ? "landscape" : "portrait")}");
            options.Landscape = isLandscape;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ orientation: not provided (will use printer default)");
        }

        // Margins
        JSValue? marginsObj = JSValueExtensions.GetObjectProperty(optionsObj, "margins");
        // The margins value must be a JS object. Each side missing from it falls back to 0 rather
        // than to the printer default, so {top: 36} yields left=0, right=0, top=36, bottom=0.
        if (marginsObj != null && marginsObj.Value.IsObject())
        {
            int left = JSValueExtensions.GetIntProperty(marginsObj.Value, "left") ?? 0;
            int right = JSValueExtensions.GetIntProperty(marginsObj.Value, "right") ?? 0;
            int top = JSValueExtensions.GetIntProperty(marginsObj.Value, "top") ?? 0;
            int bottom = JSValueExtensions.GetIntProperty(marginsObj.Value, "bottom") ?? 0;
            // Constructor arguments go in left, right, top, bottom order, which differs from the
            // order the log line below prints them in.
            options.Margins = new Aspose.Pdf.Devices.Margins(left, right, top, bottom);
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ margins: top={top}, bottom={bottom}, left={left}, right={right} points");
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ margins: not provided (will use printer default)");
        }

        // Paper size - check both "paperSize" and "media" (media is more general)
        string? paperSizeName = JSValueExtensions.GetStringProperty(optionsObj, "paperSize");
        string? mediaSizeName = JSValueExtensions.GetStringProperty(optionsObj, "media");
        // paperSize wins when both keys are present: {paperSize: "A4", media: "Letter"} selects
        // A4, and media is used only when paperSize is absent.
        string? finalMediaSizeName = paperSizeName ?? mediaSizeName;
        
        if (finalMediaSizeName != null)
        {
            // Normalize paper size name to Aspose format (e.g., "a4" -> "A4", "letter" -> "Letter")
            string normalizedName = PaperSizeMatcher.NormalizePaperSizeName(finalMediaSizeName);
            // Looks up a public static field of Aspose's PaperSizes whose name matches the
            // normalized string, ignoring case. A name with no such field yields null, which
            // leaves PaperSize unset with a warning instead of failing the parse.
            var paperSizeField = typeof(PaperSizes).GetField(normalizedName, 
                BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            
            if (paperSizeField != null)
            {
                // The member is static, so GetValue takes null as its target instance.
                options.PaperSize = (PaperSize?)paperSizeField.GetValue(null);
                Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ paperSize: {normalizedName}" + 
                    (normalizedName != finalMediaSizeName ? $" (normalized from '{finalMediaSizeName}')" : ""));
            }
            else
            {
                Logger.Log(LogLevel.Warning, $"[ParseOptions] ⚠ paperSize: '{finalMediaSizeName}' not recognized (using default)");
            }
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ paperSize: not provided (will use printer default)");
        }

        // Printer name
        string? printerName = JSValueExtensions.GetStringProperty(optionsObj, "printerName");
        if (printerName != null)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ printerName: '{printerName}'");
            options.PrinterName = printerName;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ printerName: not provided (using default printer)");
            
            // If no printer name is provided, try to get the Windows default printer
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                string? windowsDefaultPrinter = WindowsPrinterApi.GetDefaultPrinterName();
                if (string.IsNullOrEmpty(windowsDefaultPrinter))
                {
                    Logger.Log(LogLevel.Error, "[ParseOptions] ✗ No default printer available on the system");
                    // A missing default printer is fatal: the exception propagates out of
                    // ParsePrintParameters and no partial options are returned.
                    throw new InvalidOperationException("No default printer available on the system.");
                }
                
                Logger.Log(LogLevel.Info, $"[ParseOptions] → Using Windows default printer: '{windowsDefaultPrinter}'");
                options.PrinterName = windowsDefaultPrinter;
            }
        }

        // Paper source - check both "paperSource" and "mediaSource"
        string? paperSourceName = JSValueExtensions.GetStringProperty(optionsObj, "paperSource") ?? JSValueExtensions.GetStringProperty(optionsObj, "mediaSource");
        if (paperSourceName != null)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ paperSource: '{paperSourceName}'");

            // Best-practice: resolve against the actual printer so the Kind/RawKind are consistent with the driver
            if (!string.IsNullOrEmpty(options.PrinterName))
            {
                // Enumeration from the driver is preferred over the fixed table. Only a null
                // result from it, for any reason including an exception caught inside, leads to
                // MapPaperSourceName.
                PaperSource? resolvedSource = ResolvePaperSourceFromPrinter(paperSourceName, options.PrinterName);
                if (resolvedSource != null)
                {
                    options.PaperSource = resolvedSource;
                    Logger.Log(LogLevel.Debug, $"[ParseOptions] → Windows: Resolved paper source '{paperSourceName}' from printer to Kind: {resolvedSource.Kind}");
                }
                else
                {
                    // Fallback to mapping only if printer resolution failed
                    PaperSource? fallbackSource = MapPaperSourceName(paperSourceName);
                    if (fallbackSource != null)
                    {
                        options.PaperSource = fallbackSource;
                        Logger.Log(LogLevel.Warning, $"[ParseOptions] ⚠ Windows: Paper source '{paperSourceName}' not found on printer, using mapping fallback");
                    }
                    else
                    {
                        Logger.Log(LogLevel.Warning, $"[ParseOptions] ⚠ Windows: Unknown paper source '{paperSourceName}', using default FormSource");
                    }
                }
            }
            else
            {
                // Reached only when PrinterName is still null or empty, for example on a
                // non-Windows runtime, so the fixed name table is the only source of a match.
                Logger.Log(LogLevel.Warning, $"[ParseOptions] ⚠ Windows: Cannot resolve paper source without printer name, using mapping");
                PaperSource? fallbackSource = MapPaperSourceName(paperSourceName);
                if (fallbackSource != null)
                {
                    options.PaperSource = fallbackSource;
                    Logger.Log(LogLevel.Debug, $"[ParseOptions] → Windows: Mapped paper source '{paperSourceName}' to Aspose PaperSource");
                }
                else
                {
                    Logger.Log(LogLevel.Warning, $"[ParseOptions] ⚠ Windows: Unknown paper source '{paperSourceName}', using default FormSource");
                }
            }
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ paperSource: not provided (will use printer default)");
        }

        // Printer resolution
        if (JSValueExtensions.GetStringProperty(optionsObj, "printerResolution") is string printerResolution)
        {
            var printerResolutionSetting = new PrinterResolution();
            // Enum.Parse is case-insensitive here but throws ArgumentException for a string that
            // names no PrinterResolutionKind member, and this method does not catch that
            // exception.
            printerResolutionSetting.Kind = Enum.Parse<PrinterResolutionKind>(printerResolution, true);
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ printerResolution: {printerResolution}");
            options.PrinterResolution = printerResolutionSetting;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ printerResolution: not provided (will use printer default)");
        }

        // Collate
        if (JSValueExtensions.GetBooleanProperty(optionsObj, "collate") is bool collate)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ collate: {(collate ? "YES" : "NO")}");
            options.Collate = collate;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ collate: not provided (will use printer default)");
        }

        // Copies
        if (JSValueExtensions.GetShortProperty(optionsObj, "copies") is short copies && copies > 0)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ copies: {copies}");
            options.Copies = copies;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ copies: not provided (will use printer default, typically 1)");
        }

        // Duplex - check both "duplex" and "sides"
        string? duplexStr = JSValueExtensions.GetStringProperty(optionsObj, "duplex") ?? JSValueExtensions.GetStringProperty(optionsObj, "sides");
        if (duplexStr != null)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ duplex: '{duplexStr}'");
            
            // Map sides parameter to Duplex enum values
            var duplexMapped = MapSidesToDuplex(duplexStr);
            if (duplexMapped.HasValue)
            {
                options.Duplex = duplexMapped.Value;
                Logger.Log(LogLevel.Debug, $"[ParseOptions] → Mapped to: {duplexMapped.Value}");
            }
            else if (Enum.TryParse<Duplex>(duplexStr, true, out var duplexValue))
            {
                options.Duplex = duplexValue;
                Logger.Log(LogLevel.Debug, $"[ParseOptions] → Parsed as: {duplexValue}");
            }
            else
            {
                Logger.Log(LogLevel.Warning, $"[ParseOptions] ⚠ duplex: Could not parse '{duplexStr}', using default");
            }
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ duplex: not provided (will use printer default)");
        }

        // From page
        if (JSValueExtensions.GetIntProperty(optionsObj, "fromPage") is int fromPage && fromPage > 0)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ fromPage: {fromPage}");
            options.FromPage = fromPage;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ fromPage: not provided (will print from first page)");
        }

        // To page
        if (JSValueExtensions.GetIntProperty(optionsObj, "toPage") is int toPage && toPage > 0)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ toPage: {toPage}");
            options.ToPage = toPage;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ toPage: not provided (will print to last page)");
        }

        // Auto resize
        if (JSValueExtensions.GetBooleanProperty(optionsObj, "autoResize") is bool autoResize)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ autoResize: {(autoResize ? "YES" : "NO")}");
            options.AutoResize = autoResize;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ autoResize: not provided (will use default)");
        }

        // Auto rotate
        if (JSValueExtensions.GetBooleanProperty(optionsObj, "autoRotate") is bool autoRotate)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ autoRotate: {(autoRotate ? "YES" : "NO")}");
            options.AutoRotate = autoRotate;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ autoRotate: not provided (will use default)");
        }

        // Print as image
        if (JSValueExtensions.GetBooleanProperty(optionsObj, "printAsImage") is bool printAsImage)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ printAsImage: {(printAsImage ? "YES" : "NO")}");
            options.PrintAsImage = printAsImage;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ printAsImage: not provided (will use default)");
        }

        // Print job name
        if (JSValueExtensions.GetStringProperty(optionsObj, "printJobName") is string printJobName)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ printJobName: '{printJobName}'");
            options.PrintJobName = printJobName;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ printJobName: not provided (will use default job name)");
        }

        // Resolution (DPI) - this is the overall DPI, not printer resolution
        if (JSValueExtensions.GetIntProperty(optionsObj, "resolution") is int resolution && resolution > 0)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ resolution: {resolution} DPI");
            options.Resolution = resolution;
            // Also set PrinterResolution to the same DPI
            options.PrinterResolution = new PrinterResolution
            {
                Kind = PrinterResolutionKind.Custom,
                X = resolution,
                Y = resolution
            };
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ resolution: not provided (will use printer default)");
        }

        // Scale factor (percentage as decimal, e.g., 0.5 = 50%, 1.0 = 100%, 1.25 = 125%)
        if (JSValueExtensions.GetFloatProperty(optionsObj, "scaleFactor") is float scaleFactor && scaleFactor > 0.0f)
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ scaleFactor: {scaleFactor:F2} ({scaleFactor * 100:F0}%)");
            options.ScaleFactor = scaleFactor;
        }
        else
        {
            Logger.Log(LogLevel.Debug, "[ParseOptions] ✗ scaleFactor: not provided (will use 1.0 / 100%)");
        }

        // Log final summary of all applied options
        Logger.Log(LogLevel.Debug, "[ParseOptions] ========== OPTIONS PARSING COMPLETE ==========");
        Logger.Log(LogLevel.Debug, "[ParseOptions] Summary:");
        Logger.Log(LogLevel.Debug, $"  - Printer: '{options.PrinterName ?? "(default)"}'");
        Logger.Log(LogLevel.Debug, $"  - Paper: {options.PaperSize?.PaperName ?? "(default)"}, Source: {options.PaperSource?.SourceName ?? "(default)"}");
        // Color is nullable, so the summary can tell unset from false. Landscape and Collate are
        // plain bools and print as portrait or NO when never assigned.
        Logger.Log(LogLevel.Debug, $"  - Orientation: {(options.Landscape ? "landscape" : "portrait")}, Color: {(options.Color.HasValue ? (options.Color.Value ? "color" : "grayscale") : "(printer default)")}");
        Logger.Log(LogLevel.Debug, $"  - Copies: {options.Copies?.ToString() ?? "(default/1)"}, Collate: {(options.Collate ? "YES" : "NO")}");
        // An unset ScaleFactor is shown as 1.00 and 100% only in this log line; this method
        // assigns nothing to the option in that case.
        Logger.Log(LogLevel.Debug, $"  - Resolution: {options.Resolution?.ToString() ?? "(default)"} DPI, Scale: {options.ScaleFactor?.ToString("F2") ?? "1.00"}x ({(options.ScaleFactor ?? 1.0f) * 100:F0}%)");
        if (options.Margins != null)
        {
            Logger.Log(LogLevel.Debug, $"  - Margins: top={options.Margins.Top}, bottom={options.Margins.Bottom}, left={options.Margins.Left}, right={options.Margins.Right} points");
        }
        else
        {
            Logger.Log(LogLevel.Debug, "  - Margins: (default)");
        }
        
        return options;
    }

    [SupportedOSPlatform("windows")]
    private static PaperSource? ResolvePaperSourceFromPrinter(string requestedSource, string printerName)
    {
        try
        {
            Logger.Log(LogLevel.Debug, $"[ParseOptions] → Querying printer '{printerName}' for paper source '{requestedSource}'");
            
            // Check if printer is valid
            if (!WindowsPrinterApi.IsPrinterInstalled(printerName))
            {
                Logger.Log(LogLevel.Warning, $"[ParseOptions] ⚠ Printer '{printerName}' is not valid or not available");
                return null;
            }
            
            // Enumerate available paper sources on this printer
            var availableSources = WindowsPrinterApi.EnumeratePaperSources(printerName);
            // An empty list is treated like a failed query, so the caller's table fallback takes
            // over.
            if (availableSources.Count == 0)
            {
                Logger.Log(LogLevel.Warning, $"[ParseOptions] ⚠ No paper sources found for printer '{printerName}'");
                return null;
            }
            
            // Log all available sources for debugging
            Logger.Log(LogLevel.Debug, $"[ParseOptions] Available paper sources for '{printerName}':");
            foreach (var source in availableSources)
            {
                Logger.Log(LogLevel.Debug, $"[ParseOptions]   - {source.SourceName} (RawKind: {source.RawKind})");
            }
            
            // Try to find exact match first
            WindowsPrinterApi.PaperSourceInfo? matchedSource = null;
            // The exact pass compares the untrimmed request ignoring case, and the first equal
            // name in enumeration order wins.
            foreach (var source in availableSources)
            {
                if (source.SourceName.Equals(requestedSource, StringComparison.OrdinalIgnoreCase))
                {
                    matchedSource = source;
                    Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ Found exact match: {source.SourceName}");
                    break;
                }
            }
            
            // If no exact match, try partial match
            if (matchedSource == null)
            {
                // The partial pass trims and lowercases the request and accepts containment in
                // either direction, taking the first hit in enumeration order. For example, "Tray
                // 2" matches a driver source "Tray 2 (Cassette)", and "Manual Feed Tray" matches
                // "Manual Feed". An empty or blank request matches the first source, since every
                // string contains the empty string.
                string requestedLower = requestedSource.ToLowerInvariant().Trim();
                foreach (var source in availableSources)
                {
                    string sourceLower = source.SourceName.ToLowerInvariant();
                    if (sourceLower.Contains(requestedLower) || requestedLower.Contains(sourceLower))
                    {
                        matchedSource = source;
                        Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ Found partial match: {source.SourceName}");
                        break;
                    }
                }
            }
            
            // If we found a match, create a PaperSource with the printer's actual name and RawKind
            if (matchedSource != null)
            {
                // Kind is Custom for every resolved source; what tells one tray from another is
                // the RawKind copied from the driver.
                var paperSource = new PaperSource
                {
                    SourceName = matchedSource.SourceName,
                    Kind = PaperSourceKind.Custom,
                    RawKind = matchedSource.RawKind
                };
                
                Logger.Log(LogLevel.Info, $"[ParseOptions] ✓ Resolved '{requestedSource}' to printer source: {paperSource.SourceName} (RawKind: {paperSource.RawKind})");
                return paperSource;
            }
            
            Logger.Log(LogLevel.Warning, $"[ParseOptions] ⚠ Could not find paper source matching '{requestedSource}' on printer '{printerName}'");
            return null;
        }
        catch (Exception ex)
        {
            // The exception is logged with its details and swallowed, so the caller sees only
            // null.
            Logger.Log(LogLevel.Error, $"[ParseOptions] ✗ Error querying printer for paper source: {ex.Message}", ex);
            return null;
        }
    }

    /// <summary>
    /// Maps common paper source names to Aspose.Pdf PaperSource values.
    /// Supports common variations across different languages and printer types.
    /// </summary>
    private static PaperSource? MapPaperSourceName(string paperSourceName)
    {
        // normalized is used only by the switch; the reflection lookup below uses the caller's
        // original spelling.
        string normalized = paperSourceName.ToLowerInvariant().Trim();
        
        // Try generic dynamic lookup on PaperSources static class first
        var paperSourceProperty = typeof(PaperSources).GetProperty(paperSourceName, BindingFlags.Public | BindingFlags.Static);
        if (paperSourceProperty != null)
        {
            // The property is static, so GetValue takes null as the target; a null value also
            // falls through to the switch.
            var value = paperSourceProperty.GetValue(null);
            if (value != null)
            {
                Logger.Log(LogLevel.Debug, $"[ParseOptions] ✓ Found exact match for paper source: {paperSourceName}");
                return (PaperSource)value;
            }
        }
        
        // Tray/slot mappings (English, German, French and Italian)
        switch (normalized)
        {
            // Default/First tray
            case "tray-1" or "tray1" or "paper-tray-1" or "main-tray" or "cassette 1":
                Logger.Log(LogLevel.Debug, $"[ParseOptions] → Mapping '{paperSourceName}' to FormSource (main tray)");
                // The first-tray names here and the German "kassette 1" below both return
                // PaperSources.FormSource rather than building a new PaperSource.
                return PaperSources.FormSource;
            
            // Second tray
            case "tray-2" or "tray2" or "paper-tray-2" or "cassette 2":
                Logger.Log(LogLevel.Debug, $"[ParseOptions] → Mapping '{paperSourceName}' to Lower (Tray 2)");
                // The second- and third-tray entries carry fixed SourceNames and a Kind but assign
                // no RawKind, unlike the manual and automatic entries.
                return new PaperSource { SourceName = "Tray2", Kind = PaperSourceKind.Lower };
            
            // Third tray
            case "tray-3" or "tray3" or "paper-tray-3" or "cassette 3":
                Logger.Log(LogLevel.Debug, $"[ParseOptions] → Mapping '{paperSourceName}' to Middle (Tray 3)");
                return new PaperSource { SourceName = "Tray3", Kind = PaperSourceKind.Middle };
            
            // Manual feed / Bypass / Multipurpose tray (all languages)
            case "manual" or "bypass" or "mehrzweck" or "bac manuel" or "manual-feed" or 
                 "bypass-tray" or "mp-tray" or "manuell" or "multi-purpose" or 
                 "universalzufuhr" or "manuelle zufuhr" or "mehrzweckzufuhr" or 
                 "universal zufuhr" or "vassoio multiuso" or "bac multifonction" or 
                 "alimentazione manuale":
                Logger.Log(LogLevel.Debug, $"[ParseOptions] → Mapping '{paperSourceName}' to ManualFeed (bypass/universal tray)");
                // The manual-feed and automatic entries keep the caller's original spelling as
                // SourceName and set RawKind explicitly alongside Kind.
                return new PaperSource 
                { 
                    SourceName = paperSourceName,
                    Kind = PaperSourceKind.ManualFeed,
                    RawKind = 4
                };
            
            // German cassette names
            case "kassette 1":
                Logger.Log(LogLevel.Debug, $"[ParseOptions] → Mapping '{paperSourceName}' to FormSource (German Kassette 1)");
                return PaperSources.FormSource;
            case "kassette 2":
                Logger.Log(LogLevel.Debug, $"[ParseOptions] → Mapping '{paperSourceName}' to Lower (German Kassette 2)");
                return new PaperSource { SourceName = "Kassette 2", Kind = PaperSourceKind.Lower };
            case "kassette 3":
                Logger.Log(LogLevel.Debug, $"[ParseOptions] → Mapping '{paperSourceName}' to Middle (German Kassette 3)");
                return new PaperSource { SourceName = "Kassette 3", Kind = PaperSourceKind.Middle };
            
            // Automatic/Auto selection (all languages)
            case "automatic" or "automatik" or "automatisch" or "auto-select" or 
                 "autom. quellenauswahl" or "sélection automatique" or 
                 "auto" or "selezione automatica":
                Logger.Log(LogLevel.Debug, $"[ParseOptions] → Mapping '{paperSourceName}' to AutomaticFeed");
                return new PaperSource 
                { 
                    SourceName = paperSourceName,
                    Kind = PaperSourceKind.AutomaticFeed,
                    RawKind = 7
                };
            
            // Unknown
            default:
                // A null here leaves PaperSource unassigned; the calling branch then logs the name
                // as unknown.
                Logger.Log(LogLevel.Warning, $"[ParseOptions] → No specific mapping found for '{paperSourceName}', returning null (will query printer)");
                return null;
        }
    }

    /// <summary>
    /// Maps CUPS sides parameter value to Aspose.Pdf Duplex enum.
    /// </summary>
    private static Duplex? MapSidesToDuplex(string sidesValue)
    {
        // Normalize the value
        string normalized = sidesValue.ToLowerInvariant().Trim();
        
        // Accepts the three CUPS sides keywords and the lowercased Duplex names, mapping long-edge
        // binding to Vertical and short-edge binding to Horizontal. For example, "
        // Two-Sided-Short-Edge " trims and lowercases to the short-edge case and returns
        // Horizontal.
        switch (normalized)
        {
            case "one-sided":
                return Duplex.Simplex;
            case "two-sided-long-edge":
                return Duplex.Vertical;
            case "two-sided-short-edge":
                return Duplex.Horizontal;
            case "simplex":
                return Duplex.Simplex;
            case "vertical":
                return Duplex.Vertical;
            case "horizontal":
                return Duplex.Horizontal;
            default:
                // Any other string returns null so ParsePrintParameters can try Enum.TryParse
                // next.
                return null;
        }
    }

}
