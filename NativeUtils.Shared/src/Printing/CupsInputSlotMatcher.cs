using System.Collections.Generic;
using System.Linq;

namespace NativeUtils.Shared.Printing;

/// <summary>
/// Platform-independent helpers for deciding whether a CUPS print queue can honour a
/// requested <c>InputSlot</c> name.
/// </summary>
public static class CupsInputSlotMatcher
{
    /// <summary>
    /// Extracts the installed tray names from the value list in an <c>lpoptions -l</c> line —
    /// the part after the option name's colon — dropping the leading <c>*</c> that CUPS
    /// marks the default choice with.
    /// </summary>
    public static IReadOnlyList<string> ParseChoices(string? lpoptionsLine)
    {
        if (string.IsNullOrWhiteSpace(lpoptionsLine))
        {
            return [];
        }

        var colonIndex = lpoptionsLine.IndexOf(':');
        // A line with no colon, or a colon as its last character, has no value list and yields no
        // choices.
        if (colonIndex < 0 || colonIndex == lpoptionsLine.Length - 1)
        {
            return [];
        }

        return lpoptionsLine[(colonIndex + 1)..]
            .Split(' ', System.StringSplitOptions.RemoveEmptyEntries)
            .Select(choice => choice.TrimStart('*'))
            .Where(choice => choice.Length > 0)
            .ToList();
    }

    /// <summary>
    /// Reports whether <paramref name="requestedSlot"/> is one of
    /// <paramref name="queueAdvertisedChoices"/>. The comparison is case-insensitive.
    /// </summary>
    /// <param name="matchedChoice">
    /// On a match, the advertised tray name (trimmed), not the caller's raw input. The two
    /// can differ in case.
    /// </param>
    public static bool TryMatch(
        string? requestedSlot,
        IEnumerable<string> queueAdvertisedChoices,
        out string? matchedChoice)
    {
        matchedChoice = null;

        // Null, empty or all-whitespace requests never match, even against an empty advertised
        // choice.
        var normalizedRequested = requestedSlot?.Trim();
        if (string.IsNullOrEmpty(normalizedRequested))
        {
            return false;
        }

        foreach (var advertised in queueAdvertisedChoices)
        {
            // Both sides are trimmed before comparing, so padded advertised entries still match
            // and are returned trimmed.
            if (string.Equals(advertised.Trim(), normalizedRequested, System.StringComparison.OrdinalIgnoreCase))
            {
                matchedChoice = advertised.Trim();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The InputSlot mismatch detail reported when the requested tray is not among the
    /// queue's advertised choices.
    /// </summary>
    public static string FormatMismatchDetail(
        string requestedSlot,
        IEnumerable<string> queueAdvertisedChoices)
    {
        // Joined as given, untrimmed; an empty sequence selects the "no choices" wording below.
        var advertised = string.Join(", ", queueAdvertisedChoices);

        return string.IsNullOrEmpty(advertised)
            ? $"Queue advertises no InputSlot choices, so '{requestedSlot}' cannot be honoured"
            : $"Queue does not advertise InputSlot '{requestedSlot}' — advertised choices: {advertised}";
    }
}
