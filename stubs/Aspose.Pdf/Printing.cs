// Stand-in for the Aspose.Pdf.Printing types of the licensed Aspose.PDF package, which is not served here.
// Only the members NativeUtils calls; the kind values follow the Windows DEVMODE constants.
namespace Aspose.Pdf.Printing;

public enum Duplex
{
    /// <summary>Not set: the printer's own default applies.</summary>
    Default = -1,
    Simplex = 1,
    Vertical = 2,
    Horizontal = 3
}

public enum PaperSourceKind
{
    Lower = 2,
    Middle = 3,
    ManualFeed = 4,
    AutomaticFeed = 7,
    FormSource = 15,
    Custom = 257
}

public enum PrinterResolutionKind
{
    High = -4,
    Medium = -3,
    Low = -2,
    Draft = -1,
    Custom = 0
}

public class PrinterSettings
{
    public string? PrinterName { get; set; }
    public short Copies { get; set; } = 1;
    public bool Collate { get; set; }
    public Duplex Duplex { get; set; } = Duplex.Simplex;
    public int FromPage { get; set; }
    public int ToPage { get; set; }
}

public class PageSettings
{
    public PageSettings()
    {
    }

    /// <summary>The stand-in has no driver, so a printer's page defaults are the plain ones.</summary>
    public PageSettings(PrinterSettings printerSettings)
    {
    }

    public bool Color { get; set; } = true;
    public bool Landscape { get; set; }
    public Devices.Margins? Margins { get; set; }
    public PaperSize? PaperSize { get; set; }
    public PaperSource? PaperSource { get; set; }
    public PrinterResolution? PrinterResolution { get; set; }
}

public class PaperSize
{
    public PaperSize(string paperName)
    {
        PaperName = paperName;
    }

    public string PaperName { get; }
}

public static class PaperSizes
{
    public static readonly PaperSize A3 = new("A3");
    public static readonly PaperSize A4 = new("A4");
    public static readonly PaperSize A5 = new("A5");
    public static readonly PaperSize A6 = new("A6");
    public static readonly PaperSize Letter = new("Letter");
    public static readonly PaperSize Legal = new("Legal");
    public static readonly PaperSize Tabloid = new("Tabloid");
    public static readonly PaperSize Executive = new("Executive");
}

public class PaperSource
{
    public string SourceName { get; set; } = string.Empty;
    public PaperSourceKind Kind { get; set; }
    public int RawKind { get; set; }
}

public static class PaperSources
{
    public static PaperSource FormSource { get; } = new()
    {
        SourceName = "FormSource",
        Kind = PaperSourceKind.FormSource,
        RawKind = (int)PaperSourceKind.FormSource
    };
}

public class PrinterResolution
{
    public PrinterResolutionKind Kind { get; set; }
    public int X { get; set; }
    public int Y { get; set; }
}
