using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.JavaScript.NodeApi;

namespace NativeUtils.Tests;

/// <summary>
/// Hands a JS print request to <see cref="PrintOptionsBuilder.ParsePrintParameters"/>, which
/// printPdfFile only reaches on Windows, and returns the parsed options as JSON.
/// </summary>
[JSExport]
public static class PrintOptionsBridge
{
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        Converters = { new JsonStringEnumConverter() }
    };

    public static string ParsePrintParameters(JSValue printOptions)
    {
        return JsonSerializer.Serialize(PrintOptionsBuilder.ParsePrintParameters(printOptions), JsonOptions);
    }
}
