/*
 * Tests for MarginPlacement.Place, which sizes and positions a page inside four borders, covering
 * auto-resize fitting, fixed scaling, clamping of bad input and the fallback when the borders
 * leave no room.
 */
using NativeUtils.Shared.Printing;
using Xunit;

namespace NativeUtils.Shared.Tests;

public class MarginPlacementTests
{
    private const double Tolerance = 1e-9;

    [Fact]
    public void Place_WithAutoResize_ShrinksByTheTighterSideAndCentres()
    {
        // Wide borders: the width ratio (412/612) is tighter than the height ratio (720/792).
        var placement = MarginPlacement.Place(612, 792, 36, 100, 36, 100, 1f, autoResize: true);

        // The box is 412 by 720; 412/612 ≈ 0.673 is below 720/792 ≈ 0.909, so the width ratio
        // scales both sides and the spare height is split evenly.
        var scale = 412.0 / 612;
        Assert.Equal(612 * scale, placement.Width, Tolerance);
        Assert.Equal(792 * scale, placement.Height, Tolerance);
        Assert.Equal(100 + (412 - 612 * scale) / 2, placement.OffsetX, Tolerance);
        Assert.Equal(36 + (720 - 792 * scale) / 2, placement.OffsetY, Tolerance);
    }

    [Fact]
    public void Place_WithoutAutoResize_KeepsTheScaledSizeAgainstTheTopLeftBorders()
    {
        var placement = MarginPlacement.Place(612, 792, 36, 36, 36, 36, 0.5f, autoResize: false);

        // At scale 0.5 the page becomes 306 by 396; X sits on the 36 border and Y is 792 − 36 −
        // 396 = 360.
        Assert.Equal(new InsetPlacement(306, 396, 36, 792 - 36 - 396), placement);
    }

    [Fact]
    public void Place_ClampsNegativeBordersAndFallsBackToScaleOne()
    {
        var placement = MarginPlacement.Place(612, 792, -10, -10, -10, -10, 0f, autoResize: false);

        Assert.Equal(new InsetPlacement(612, 792, 0, 0), placement);
    }

    [Fact]
    public void Place_WithBordersLargerThanThePage_PrintsFullPage()
    {
        // The two 400 borders total 800, more than the 792 height, so the whole page is used at
        // the origin.
        var placement = MarginPlacement.Place(612, 792, 400, 0, 400, 50, 1f, autoResize: true);

        Assert.Equal(new InsetPlacement(612, 792, 0, 0), placement);
    }
}
