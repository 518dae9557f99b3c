namespace NativeUtils.Shared;

/// <summary>
/// Result codes for native utilities.
/// </summary>
public enum NativeUtilsResult
{
    Success = 0,
    InvalidInput = 1,
    FileNotFound = 2,
    UnsupportedPlatform = 3,
    PrinterError = 4,
    LicenseError = 5,
    ProcessError = 6,
    FileAccessDenied = 7,
    /// <summary>
    /// Kept far from the contiguous codes so new specific codes can be added below it without
    /// renumbering.
    /// </summary>
    UnknownError = 99
}
