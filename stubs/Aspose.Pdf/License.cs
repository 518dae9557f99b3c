// Stand-in for Aspose.Pdf.License from the licensed Aspose.PDF package, which is not served here.
// It holds no key and accepts no licence: every licence file it can read is refused.
using System.IO;

namespace Aspose.Pdf;

public class License
{
    public void SetLicense(string licensePath)
    {
        // Reading first lets a missing or unreadable file throw as the real load would.
        File.ReadAllBytes(licensePath);
        throw new InvalidDataException("The Aspose.PDF stand-in accepts no licence");
    }
}
