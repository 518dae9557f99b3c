/*
 * Tests for CupsInputSlotMatcher and CupsMediaMap: reading the choices from a CUPS InputSlot
 * option line, matching a requested tray against them, wording a mismatch, and mapping paper names
 * to CUPS media names.
 */
using NativeUtils.Shared.Printing;
using Xunit;

namespace NativeUtils.Shared.Tests;

public class CupsInputSlotMatcherTests
{
    [Theory]
    [InlineData(null)]
    [InlineData("  ")]
    [InlineData("InputSlot/Media Source Auto Tray1")]
    [InlineData("InputSlot/Media Source:")]
    public void ParseChoices_WithoutAValueList_GivesNoChoices(string? line)
    {
        Assert.Empty(CupsInputSlotMatcher.ParseChoices(line));
    }

    [Fact]
    public void ParseChoices_SplitsTheValuesAndDropsTheDefaultMarker()
    {
        // The asterisk marking the default is dropped, even when it stands alone between spaces,
        // and repeated spaces yield no empty entries.
        Assert.Equal(
            ["Auto", "Tray1", "Manual"],
            CupsInputSlotMatcher.ParseChoices("InputSlot/Media Source: *Auto  Tray1 * Manual"));
    }

    [Fact]
    public void TryMatch_IgnoresCaseAndPaddingAndReturnsTheAdvertisedName()
    {
        string[] advertised = ["Auto", " Tray1 "];

        // Both sides are trimmed and compared ignoring case, and the out value is the trimmed
        // advertised name, not the request.
        Assert.True(CupsInputSlotMatcher.TryMatch(" tray1", advertised, out var matched));
        Assert.Equal("Tray1", matched);

        Assert.False(CupsInputSlotMatcher.TryMatch("Tray2", advertised, out matched));
        Assert.Null(matched);
        // A blank request never matches, even blank advertised entries, and any failed match
        // leaves the out value null.
        Assert.False(CupsInputSlotMatcher.TryMatch("  ", ["", " "], out matched));
        Assert.Null(matched);
    }

    [Fact]
    public void FormatMismatchDetail_NamesTheChoicesOrTheirAbsence()
    {
        Assert.Equal(
            "Queue advertises no InputSlot choices, so 'Tray9' cannot be honoured",
            CupsInputSlotMatcher.FormatMismatchDetail("Tray9", []));
        Assert.Equal(
            "Queue does not advertise InputSlot 'Tray9' — advertised choices: Auto, Tray1",
            CupsInputSlotMatcher.FormatMismatchDetail("Tray9", ["Auto", "Tray1"]));
    }
}

public class CupsMediaMapTests
{
    /// <summary>
    /// Known names come back trimmed and lower-cased; unknown names like b5, null and blank all
    /// give an empty string, not null.
    /// </summary>
    [Theory]
    [InlineData(null, "")]
    [InlineData("  ", "")]
    [InlineData(" Letter ", "letter")]
    [InlineData("A4", "a4")]
    [InlineData("TABLOID", "tabloid")]
    [InlineData("b5", "")]
    public void ToCupsMediaName_MapsKnownNamesIgnoringCaseAndPadding(string? paperName, string expected)
    {
        Assert.Equal(expected, CupsMediaMap.ToCupsMediaName(paperName));
    }
}
