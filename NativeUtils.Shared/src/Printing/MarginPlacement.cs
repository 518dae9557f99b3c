using System;

namespace NativeUtils.Shared.Printing;

/// <summary>
/// An image's footprint on the paper, in PostScript points
/// (1/72 inch), with a bottom-left origin.
/// </summary>
public readonly record struct InsetPlacement(double Width, double Height, double OffsetX, double OffsetY);

/// <summary>
/// Pure, platform-independent placement of an image inside the printable area
/// left by the caller's top/right/bottom/left borders.
/// </summary>
public static class MarginPlacement
{
    /// <summary>
    /// Where an image should be drawn so it fits inside the borders.
    ///
    /// Auto-resize only ever reduces the scale, and the reduction comes
    /// from <em>either</em> dimension, so a wide image is shrunk just as a tall
    /// one is.
    ///
    /// With auto-resize the picture is centred inside the margins without being
    /// stretched; without it the picture stays at its natural size, top-left
    /// against the borders.
    /// </summary>
    public static InsetPlacement Place(
        double pageWidth,
        double pageHeight,
        double top,
        double right,
        double bottom,
        double left,
        float scaleFactor,
        bool autoResize)
    {
        // Negative borders are clamped to zero so they cannot widen the printable area beyond the
        // page.
        top = Math.Max(0, top);
        right = Math.Max(0, right);
        bottom = Math.Max(0, bottom);
        left = Math.Max(0, left);

        var printableWidth = pageWidth - left - right;
        var printableHeight = pageHeight - top - bottom;

        // Borders at least as large as the page leave nothing to print into.
        // Zero them and print full-page rather than pushing the image off the
        // sheet by the (larger-than-page) borders.
        if (printableWidth <= 0 || printableHeight <= 0)
        {
            left = bottom = right = top = 0;
            printableWidth = pageWidth;
            printableHeight = pageHeight;
        }

        // A non-positive scale factor falls back to 1 instead of producing a zero-sized or
        // mirrored image.
        var scale = scaleFactor > 0 ? scaleFactor : 1.0;
        if (autoResize)
        {
            // The image is treated as page-sized, so the shrink is the smaller printable/page
            // ratio; on 612x792 with 36 borders all round, min(540/612, 720/792) ≈ 0.882.
            scale *= Math.Min(printableWidth / pageWidth, printableHeight / pageHeight);
        }

        var scaledWidth = pageWidth * scale;
        var scaledHeight = pageHeight * scale;

        if (!autoResize)
        {
            // Bottom-left origin: the Y offset puts the image's top edge at the top border, e.g.
            // 792 - 36 - 792 = -36 at scale 1, so overflow runs off the bottom.
            return new InsetPlacement(scaledWidth, scaledHeight, left, pageHeight - top - scaledHeight);
        }

        return new InsetPlacement(
            scaledWidth,
            scaledHeight,
            left + (printableWidth - scaledWidth) / 2,
            bottom + (printableHeight - scaledHeight) / 2);
    }
}
