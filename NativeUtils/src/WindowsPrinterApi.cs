using System;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using NativeUtils.Shared;
using NativeUtils.Shared.Printing;

namespace NativeUtils
{
    /// <summary>
    /// Windows-specific printer detection using Win32 API calls.
    /// This is the correct way to detect installed printers, not filesystem checks.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public static class WindowsPrinterApi
    {
        /// <summary>DC_BINS: The paper sources (bins/trays) a printer supports</summary>
        private const short DC_BINS = 6;

        /// <summary>DC_BINNAMES: The names of the paper sources a printer supports</summary>
        private const short DC_BINNAMES = 12;

        /// <summary>DC_PAPERNAMES: The format/size names the printer supports (e.g., "Legal", "Letter", "A4")</summary>
        private const short DC_PAPERNAMES = 16;

        /// <summary>DC_PAPERS: The paper size IDs the printer supports</summary>
        private const short DC_PAPERS = 2;

        /// <summary>DC_DUPLEX: Duplex capability</summary>
        private const short DC_DUPLEX = 7;

        /// <summary>
        /// P/Invoke declarations for Windows print spooler functions from winspool.drv.
        /// These are the core Win32 API functions for printer management.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool GetDefaultPrinter(
            StringBuilder pszBuffer,
            ref int pcchBuffer
        );

        /// <summary>
        /// Opens a printer by name. Returns true if printer exists and is accessible.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool OpenPrinter(
            string pPrinterName,
            out nint phPrinter,
            nint pDefault
        );

        /// <summary>
        /// Closes a printer handle.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool ClosePrinter(nint hPrinter);

        /// <summary>
        /// Retrieves device capabilities for a printer.
        /// Used to query paper sources, paper sizes, and duplex capabilities.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int DeviceCapabilities(
            string pDevice,  // Printer name
            string pPort,    // Port name (e.g., "PORTPROMPT:")
            short fwCapability,  // Capability type (DC_BINS, DC_PAPERS, etc.)
            nint pOutput,    // Output buffer
            nint pDevMode    // Device mode (can be NULL for all settings)
        );

        /// <summary>
        /// Retrieves printer information including port name.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool GetPrinter(
            nint hPrinter,
            uint level,
            nint pPrinter,
            uint cbBuf,
            out uint pcbNeeded
        );

        /// <summary>
        /// Gets the name of the default printer configured on the system.
        /// Returns null if no default printer is configured.
        /// </summary>
        public static string? GetDefaultPrinterName()
        {
            try
            {
                int bufferSize = 0;
                // First call, with no buffer, asks only for the required size, which is a
                // character count that includes the null terminator. If it stays 0, no default
                // printer is set.
                GetDefaultPrinter(null!, ref bufferSize);

                if (bufferSize == 0)
                {
                    Logger.Log(LogLevel.Info, "[WindowsAPI] No default printer configured on system");
                    return null;
                }

                // The capacity is the character count from the sizing call. If the default printer
                // changes between the two calls, the second call can fail, and the method then
                // logs the error code and returns null.
                StringBuilder buffer = new StringBuilder(bufferSize);

                if (GetDefaultPrinter(buffer, ref bufferSize))
                {
                    var printerName = buffer.ToString();
                    Logger.Log(LogLevel.Info, $"[WindowsAPI] Default printer: {printerName}");
                    return printerName;
                }

                // Read straight after the failed call so the last-error value belongs to that
                // call. Logging before this point could overwrite it.
                var error = Marshal.GetLastWin32Error();
                Logger.Log(
                    LogLevel.Warning,
                    $"[WindowsAPI] GetDefaultPrinter failed with error code: {error}"
                );
                return null;
            }
            catch (Exception ex)
            {
                Logger.Log(
                    LogLevel.Error,
                    $"[WindowsAPI] Error getting default printer: {ex.Message}",
                    ex
                );
                return null;
            }
        }

        /// <summary>
        /// Checks if a printer with the given name is installed and accessible.
        /// Uses Win32 OpenPrinter API call - the correct way to validate printers.
        /// The printer may or may not be ready/online; we just check if it's installed.
        /// </summary>
        public static bool IsPrinterInstalled(string printerName)
        {
            if (string.IsNullOrWhiteSpace(printerName))
            {
                Logger.Log(LogLevel.Info, "[WindowsAPI] IsPrinterInstalled called with null/empty name");
                return false;
            }

            // Starts at zero so the finally block closes only a handle that OpenPrinter actually
            // returned.
            nint hPrinter = IntPtr.Zero;

            try
            {
                bool opened = OpenPrinter(printerName, out hPrinter, IntPtr.Zero);

                // Both checks are needed. The method returns true only when the call succeeds and
                // also hands back a non-zero handle.
                if (opened && hPrinter != IntPtr.Zero)
                {
                    Logger.Log(LogLevel.Info, $"[WindowsAPI] Printer '{printerName}' is installed and accessible");
                    return true;
                }

                var error = Marshal.GetLastWin32Error();
                Logger.Log(LogLevel.Info, $"[WindowsAPI] Printer '{printerName}' not found or not accessible (error: {error})");
                return false;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warning, $"[WindowsAPI] Error checking printer '{printerName}': {ex.Message}");
                return false;
            }
            finally
            {
                // This close runs on every path, including the true return and any exception, so a
                // check never leaves a spooler handle open.
                if (hPrinter != IntPtr.Zero)
                {
                    ClosePrinter(hPrinter);
                }
            }
        }

        /// <summary>
        /// Gets the port name for a printer using Win32 API.
        /// Common port names: "IP_" (network/IP), "USB" (USB), "DOT4" (DOT4), "LPT1:" (parallel), etc.
        /// </summary>
        public static string GetPrinterPortName(string printerName)
        {
            if (string.IsNullOrWhiteSpace(printerName))
            {
                return string.Empty;
            }

            nint hPrinter = IntPtr.Zero;

            try
            {
                if (!OpenPrinter(printerName, out hPrinter, IntPtr.Zero) || hPrinter == IntPtr.Zero)
                {
                    Logger.Log(LogLevel.Info, $"[WindowsAPI] Could not open printer '{printerName}' for port query");
                    return string.Empty;
                }

                // Get required buffer size by calling with null buffer
                uint cbNeeded = 0;
                // Sizing call. It is expected to fail and only fills cbNeeded; its return value is
                // ignored on purpose.
                GetPrinter(hPrinter, 2, IntPtr.Zero, 0, out cbNeeded);

                // Returns an empty string rather than null, for this case and for every other
                // failure, so callers can pass the result straight on as a port name.
                if (cbNeeded == 0)
                {
                    Logger.Log(LogLevel.Info, $"[WindowsAPI] GetPrinter returned 0 bytes needed for '{printerName}'");
                    return string.Empty;
                }

                // Allocate memory for PRINTER_INFO_2 structure
                nint buffer = Marshal.AllocHGlobal((int)cbNeeded);
                try
                {
                    if (GetPrinter(hPrinter, 2, buffer, cbNeeded, out cbNeeded))
                    {
                        // Read PRINTER_INFO_2 structure
                        // The pPortName is the 4th field in PRINTER_INFO_2 (after pServerName, pPrinterName, pShareName)
                        // Each field is pointer-sized
                        nint portNamePtr = Marshal.ReadIntPtr(buffer, IntPtr.Size * 3);

                        if (portNamePtr != IntPtr.Zero)
                        {
                            // The port string sits inside the buffer that GetPrinter filled, so it
                            // has to be copied out here, before the finally block below frees that
                            // buffer.
                            string portName = Marshal.PtrToStringAuto(portNamePtr) ?? string.Empty;
                            Logger.Log(LogLevel.Info, $"[WindowsAPI] Port name for '{printerName}': '{portName}'");
                            return portName;
                        }
                    }
                }
                finally
                {
                    // Frees only the PRINTER_INFO_2 buffer. The printer handle is closed
                    // separately by the outer finally, so the handle is released on every path,
                    // even when GetPrinter fails or the port pointer is null.
                    Marshal.FreeHGlobal(buffer);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Warning, $"[WindowsAPI] Error getting port name for '{printerName}': {ex.Message}");
            }
            finally
            {
                if (hPrinter != IntPtr.Zero)
                {
                    ClosePrinter(hPrinter);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Enumerates paper sources (trays/bins) available on a printer.
        /// Returns a list of paper source names (e.g., "Auto", "Tray 1", "Tray 2", "Bypass").
        /// </summary>
        public static List<PaperSourceInfo> EnumeratePaperSources(string printerName)
        {
            var sources = new List<PaperSourceInfo>();

            if (string.IsNullOrWhiteSpace(printerName))
            {
                Logger.Log(LogLevel.Info, "[WindowsAPI] EnumeratePaperSources called with null/empty printer name");
                return sources;
            }

            try
            {
                // Get the printer's port name first - this is required for DeviceCapabilities
                string portName = GetPrinterPortName(printerName);
                Logger.Log(LogLevel.Info, $"[WindowsAPI] Using port name '{portName}' for DeviceCapabilities calls");

                // Call DeviceCapabilities with DC_BINS first
                // The output buffer should contain a WORD array of RawKinds
                int binCount = DeviceCapabilities(printerName, portName, DC_BINS,
                    IntPtr.Zero, IntPtr.Zero);

                // A count of zero or less covers both "no bins" and a failed query, so an empty
                // list means either one.
                if (binCount <= 0)
                {
                    Logger.Log(LogLevel.Info,
                        $"[WindowsAPI] No paper sources found for printer '{printerName}' (count: {binCount})");
                    return sources;
                }

                Logger.Log(LogLevel.Info,
                    $"[WindowsAPI] Found {binCount} paper source(s) for printer '{printerName}'");

                // Allocate buffers for the WORD array (RawKinds) and the WCHAR array (names)
                nint pBins = Marshal.AllocHGlobal(binCount * sizeof(short));
                // Each name is a fixed-length WCHAR[24]
                nint pBinNames = Marshal.AllocHGlobal(binCount * 24 * sizeof(char));

                try
                {
                    // Get the raw bin indexes
                    int result = DeviceCapabilities(printerName, portName, DC_BINS,
                        pBins, IntPtr.Zero);

                    // Get the friendly paper source names
                    int nameResult = DeviceCapabilities(printerName, portName, DC_BINNAMES,
                        pBinNames, IntPtr.Zero);

                    // If either call returns zero or less, the method returns an empty list, even
                    // though binCount was positive. Bin numbers are never listed without their
                    // names, and names are never listed without their numbers.
                    if (result > 0 && nameResult > 0)
                    {
                        // Loops up to the count from the first sizing call, not up to result or
                        // nameResult. It relies on the driver reporting the same number of bins on
                        // every call.
                        for (int i = 0; i < binCount; i++)
                        {
                            var kind = Marshal.ReadInt16(pBins, i * sizeof(short));
                            // Each slot is read as its 24 characters, up to a null within it; a name that
                            // fills the slot has no null terminator.
                            var nameStr = Marshal.PtrToStringUni(IntPtr.Add(pBinNames, i * 24 * sizeof(char)), 24).Split('\0')[0];

                            // If there's no friendly name, fallback to the bin index number
                            if (string.IsNullOrWhiteSpace(nameStr))
                            {
                                // Bins with a blank name are labelled by their number instead, for
                                // example "Bin 7", so no entry in the list ever has an empty name.
                                nameStr = $"Bin {kind}";
                            }

                            sources.Add(new PaperSourceInfo
                            {
                                SourceName = nameStr,
                                RawKind = kind
                            });
                            Logger.Log(LogLevel.Info, $"[WindowsAPI]   - {nameStr} (RawKind: {kind})");
                        }
                    }
                }
                finally
                {
                    // Both buffers are freed whatever happens with the DeviceCapabilities calls or
                    // the read loop.
                    Marshal.FreeHGlobal(pBins);
                    Marshal.FreeHGlobal(pBinNames);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error,
                    $"[WindowsAPI] Error enumerating paper sources for '{printerName}': {ex.Message}", ex);
            }

            return sources;
        }

        /// <summary>
        /// Holds one entry from EnumeratePaperSources: the bin number and its display name.
        /// </summary>
        public class PaperSourceInfo
        {
            public int RawKind { get; set; }
            public string SourceName { get; set; } = string.Empty;
        }

        /// <summary>
        /// Queries the printer's default duplex capability and returns Aspose.Pdf.Printing.Duplex value.
        /// If the printer is not valid or cannot be queried, returns null.
        /// </summary>
        public static Aspose.Pdf.Printing.Duplex? GetPrinterDefaultDuplex(string printerName)
        {
            if (string.IsNullOrWhiteSpace(printerName))
            {
                Logger.Log(LogLevel.Info, "[WindowsAPI] GetPrinterDefaultDuplex called with null/empty printer name");
                return null;
            }

            try
            {
                // Use System.Drawing.Printing.PrinterSettings to get duplex capability (most reliable method)
                var printerSettings = new System.Drawing.Printing.PrinterSettings { PrinterName = printerName };
                // An invalid or unknown printer gives null here. Null is different from Simplex,
                // which means the printer was read successfully and is one-sided.
                if (!printerSettings.IsValid)
                {
                    Logger.Log(LogLevel.Warning, $"[WindowsAPI] Printer '{printerName}' is not valid or accessible");
                    return null;
                }

                // PrinterSettings.Duplex value: Horizontal, Simplex, Vertical
                var duplexStatus = printerSettings.Duplex;

                // Map System.Drawing.Printing.Duplex to Aspose.Pdf.Printing.Duplex
                Aspose.Pdf.Printing.Duplex asposeDuplex = duplexStatus switch
                {
                    System.Drawing.Printing.Duplex.Horizontal => Aspose.Pdf.Printing.Duplex.Horizontal,
                    System.Drawing.Printing.Duplex.Simplex => Aspose.Pdf.Printing.Duplex.Simplex,
                    System.Drawing.Printing.Duplex.Vertical => Aspose.Pdf.Printing.Duplex.Vertical,
                    _ => Aspose.Pdf.Printing.Duplex.Simplex  // Default fallback
                };

                Logger.Log(LogLevel.Info,
                    $"[WindowsAPI] Printer '{printerName}' default duplex: {duplexStatus} -> {asposeDuplex}");
                return asposeDuplex;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error,
                    $"[WindowsAPI] Error querying duplex setting for '{printerName}': {ex.Message}", ex);
                return null;
            }
        }

        /// <summary>
        /// Enumerates the format/size names (paper sizes a printer supports).
        /// Returns list of paper size names like "Legal", "Letter", "A4", etc.
        /// These are the actual DIMENSIONS the printer can handle, not the physical bins.
        /// </summary>
        public static List<string> EnumeratePaperSizeNames(string printerName)
        {
            if (string.IsNullOrWhiteSpace(printerName))
            {
                Logger.Log(LogLevel.Info, "[WindowsAPI] EnumeratePaperSizeNames called with null/empty printer name");
                return new List<string>();
            }

            try
            {
                // Use System.Drawing.Printing.PrinterSettings - the managed equivalent
                // Note: PrinterSettings uses locale-dependent names. Callers should be aware
                // that names are in the printer's configured language (e.g., "Lettre" in French printers).
                var printerSettings = new System.Drawing.Printing.PrinterSettings { PrinterName = printerName };
                // Every failure gives an empty list, never null. Callers cannot tell "no sizes
                // advertised" apart from "printer not readable".
                if (!printerSettings.IsValid)
                {
                    Logger.Log(LogLevel.Warning, $"[WindowsAPI] Printer '{printerName}' is not valid or accessible");
                    return new List<string>();
                }

                var names = new List<string>();

                // Iterate through available paper sizes
                foreach (System.Drawing.Printing.PaperSize paperSize in printerSettings.PaperSizes)
                {
                    // Keeps the driver's order and any duplicate names, and does not normalise
                    // them.
                    names.Add(paperSize.PaperName);
                }

                Logger.Log(LogLevel.Info,
                    $"[WindowsAPI] Printer '{printerName}' advertises {names.Count} paper size(s)");

                return names;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error,
                    $"[WindowsAPI] Error querying paper sizes for '{printerName}': {ex.Message}", ex);
                return new List<string>();
            }
        }

        /// <summary>
        /// Pre-flight sanity check: warns (without throwing) when the requested paper
        /// size cannot be matched against the printer's advertised driver paper sizes
        /// using <see cref="PaperSizeMatcher"/>. This is informational only.
        ///
        /// The log message uses <see cref="PaperSizeMatcher.FormatMismatchDetail"/> so
        /// the misconfigured names are spelled out in the logs.
        /// </summary>
        public static void WarnIfPaperSizeUnsupportedByDriver(
            string? requestedPaperName,
            string printerName,
            string logPrefix)
        {
            var driverSizes = EnumeratePaperSizeNames(printerName);
            // When the driver sizes cannot be read, or the driver lists none, the check is skipped
            // and nothing is logged, rather than reporting a mismatch.
            if (driverSizes.Count == 0)
            {
                return;
            }

            // Only whether a match exists is used; the matched name is thrown away. The method
            // never throws for a mismatch and never changes the request, it only writes a warning
            // to the log.
            if (!PaperSizeMatcher.TryMatch(requestedPaperName, driverSizes, out _))
            {
                Logger.Log(LogLevel.Warning,
                    $"{logPrefix} ⚠ {PaperSizeMatcher.FormatMismatchDetail(requestedPaperName, driverSizes)} " +
                    $"for printer '{printerName}' — Aspose may silently substitute the driver's default.");
            }
        }
    }
}
