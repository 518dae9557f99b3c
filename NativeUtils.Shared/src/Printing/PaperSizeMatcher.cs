using System;
using System.Collections.Generic;

namespace NativeUtils.Shared.Printing;

/// <summary>
/// Platform-independent helpers for deciding whether a printer driver can honour a requested
/// paper-size name.
/// </summary>
public static class PaperSizeMatcher
{
    // Named paper sizes recognised as the leading word of a driver's paper name.
    private static readonly string[] CommonPaperSizes =
    [
        "LETTER", "LEGAL", "TABLOID", "LEDGER", "EXECUTIVE", "STATEMENT", "FOLIO"
    ];

    /// <summary>
    /// Reports whether <paramref name="requestedPaperName"/> is one of the
    /// <paramref name="driverAdvertisedNames"/>, normalized by the shared
    /// <see cref="NormalizePaperSizeName"/> rule and compared case-insensitively.
    /// </summary>
    public static bool TryMatch(
        string? requestedPaperName,
        IEnumerable<string> driverAdvertisedNames,
        out string? matchedDriverName)
    {
        matchedDriverName = null;

        var normalizedRequestedName = NormalizePaperSizeName(requestedPaperName);
        if (string.IsNullOrEmpty(normalizedRequestedName))
        {
            return false;
        }

        foreach (var driverAdvertisedName in driverAdvertisedNames)
        {
            if (string.Equals(
                NormalizePaperSizeName(driverAdvertisedName),
                normalizedRequestedName,
                StringComparison.OrdinalIgnoreCase))
            {
                // Returns the driver's raw name, not its normalized form, so callers can pass it
                // back to the driver unchanged.
                matchedDriverName = driverAdvertisedName;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The paper mismatch detail reported when a requested size is not among the driver's
    /// advertised names.
    /// </summary>
    public static string FormatMismatchDetail(
        string requestedPaperName,
        IEnumerable<string> driverAdvertisedNames)
    {
        var advertised = string.Join(", ", driverAdvertisedNames);
        return $"Printer driver does not advertise paper size '{requestedPaperName}' — advertised sizes: {advertised}";
    }

    public static string NormalizePaperSizeName(string? paperSize)
    {
        if (string.IsNullOrWhiteSpace(paperSize))
        {
            return string.Empty;
        }

        var normalized = paperSize.Trim();

        // Remove dimension suffix like "A4 (210 x 297 mm)" -> "A4"
        var parenIndex = normalized.IndexOf('(');
        // Index 0 is excluded so a name that starts with "(" is kept whole rather than normalized
        // to empty.
        if (parenIndex > 0)
        {
            return normalized[..parenIndex].Trim();
        }

        // Remove common suffixes like "A4 210x297" -> "A4"
        var parts = normalized.Split(Array.Empty<char>(), StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length > 1)
        {
            var firstPart = parts[0];
            // Check if first part looks like a paper size name
            if (IsLikelyPaperSizeName(firstPart))
            {
                normalized = firstPart;
            }
        }

        return normalized;
    }

    private static bool IsLikelyPaperSizeName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        var upper = name.ToUpperInvariant();

        // Check for common paper size patterns
        if (upper.Length >= 2 && upper[0] == 'A' && char.IsDigit(upper[1])) // A4, A3, etc.
        {
            return true;
        }

        if (upper.Length >= 2 && upper[0] == 'B' && char.IsDigit(upper[1])) // B4, B5, etc.
        {
            return true;
        }

        if (upper.Length >= 2 && upper[0] == 'C' && char.IsDigit(upper[1])) // C4, C5, etc.
        {
            return true;
        }

        // Exact match on the upper-cased word; prefixes such as "LETTERPLUS" are not recognised.
        return Array.Exists(CommonPaperSizes, s => s == upper);
    }
}
