using System;
using System.Collections.Generic;

namespace NativeUtils.Shared.Printing;

/// <summary>
/// Pure, platform-independent mapping from a caller's paper-size name to the
/// CUPS <c>media=</c> value it resolves to.
/// </summary>
public static class CupsMediaMap
{
    // CUPS media names keyed case-insensitively.
    private static readonly Dictionary<string, string> MediaNames = new(StringComparer.OrdinalIgnoreCase)
    {
        ["a3"] = "a3",
        ["a4"] = "a4",
        ["a5"] = "a5",
        ["a6"] = "a6",
        ["letter"] = "letter",
        ["legal"] = "legal",
        ["tabloid"] = "tabloid",
        ["executive"] = "executive",
    };

    /// <summary>
    /// The CUPS media name for a caller-supplied paper name, or the empty
    /// string when the name has no CUPS counterpart.
    /// </summary>
    public static string ToCupsMediaName(string? paperName)
    {
        // Whitespace-only names are treated like null and map to the empty string.
        if (string.IsNullOrWhiteSpace(paperName))
        {
            return string.Empty;
        }

        // Trimmed before lookup, so " Letter " resolves to "letter"; unknown names such as "b5"
        // give the empty string.
        return MediaNames.TryGetValue(paperName.Trim(), out var media) ? media : string.Empty;
    }
}
