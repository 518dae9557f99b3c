// Stand-in for Aspose.Pdf.Devices.Margins from the licensed Aspose.PDF package, which is not served here.
namespace Aspose.Pdf.Devices;

public class Margins
{
    public Margins(int left, int right, int top, int bottom)
    {
        Left = left;
        Right = right;
        Top = top;
        Bottom = bottom;
    }

    public int Left { get; set; }
    public int Right { get; set; }
    public int Top { get; set; }
    public int Bottom { get; set; }
}
