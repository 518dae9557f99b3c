/*
 * Tests for PaperSizeMatcher, which reduces driver paper names to a bare size name, matches
 * requests by that reduced form and words the mismatch message.
 */
using NativeUtils.Shared.Printing;
using Xunit;

namespace NativeUtils.Shared.Tests;

public class PaperSizeMatcherTests
{
    /// <summary>
    /// A leading name such as A4, B5, C5 or letter followed by a space keeps only that name; other
    /// inputs come back trimmed but whole, and null or blank gives an empty string.
    /// </summary>
    [Theory]
    [InlineData(null, "")]
    [InlineData("   ", "")]
    [InlineData(" A4 (210 x 297 mm) ", "A4")]
    [InlineData("(A4)", "(A4)")]
    [InlineData("A4 210x297", "A4")]
    [InlineData("B5 JIS", "B5")]
    [InlineData("C5 envelope", "C5")]
    [InlineData("letter 8.5x11", "letter")]
    [InlineData("LetterPlus 8.5x12.7", "LetterPlus 8.5x12.7")]
    [InlineData("Photo 4x6", "Photo 4x6")]
    [InlineData("Executive", "Executive")]
    public void NormalizePaperSizeName_KeepsOnlyTheRecognisedPaperName(string? input, string expected)
    {
        Assert.Equal(expected, PaperSizeMatcher.NormalizePaperSizeName(input));
    }

    [Fact]
    public void TryMatch_ComparesNormalizedNamesAndReturnsTheDriversRawName()
    {
        string[] driver = ["Letter", "A4 (210 x 297 mm)", "Legal"];

        // Both names are reduced and compared ignoring case, yet the out value is the driver's
        // unreduced entry.
        Assert.True(PaperSizeMatcher.TryMatch("a4 210x297", driver, out var matched));
        Assert.Equal("A4 (210 x 297 mm)", matched);

        Assert.False(PaperSizeMatcher.TryMatch("A3", driver, out matched));
        Assert.Null(matched);
        Assert.False(PaperSizeMatcher.TryMatch(" ", ["", " "], out matched));
        Assert.Null(matched);
    }

    [Fact]
    public void FormatMismatchDetail_ListsTheAdvertisedSizes()
    {
        Assert.Equal(
            "Printer driver does not advertise paper size 'A3' — advertised sizes: Letter, A4",
            PaperSizeMatcher.FormatMismatchDetail("A3", ["Letter", "A4"]));
    }
}
