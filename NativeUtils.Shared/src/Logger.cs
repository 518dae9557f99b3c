using System;
using System.IO;

namespace NativeUtils.Shared;

public enum LogLevel
{
    Debug,
    Info,
    Warning,
    Error,
    Critical
}

public static class Logger
{
    public static void Log(LogLevel logLevel, string message, Exception? ex = null)
    {
        // Both sinks get the same upper-cased level name, e.g. "WARNING"; only the exception's
        // message is appended, never its stack trace.
        LogToConsole(logLevel.ToString().ToUpper(), message, ex);
        LogInFile(logLevel.ToString().ToUpper(), message, ex);
    }

    public static void LogToConsole(string logLevel, string message, Exception? ex = null)
    {
        // Round-trip "o" format keeps the UTC marker, so lines from both sinks sort and compare as
        // timestamps.
        var outputMsg = $"{DateTime.UtcNow.ToString("o")} [{logLevel}] {message}";
        if (ex != null)
        {
            outputMsg += $": {ex.Message}";
        }

        try
        {
            Console.WriteLine(outputMsg);
        }
        catch
        {
            // Best-effort stdout write; never let logging take down the caller.
        }
    }

    public static void LogInFile(string logLevel, string message, Exception? ex = null)
    {
        var outputMsg = $"{DateTime.UtcNow.ToString("o")} [{logLevel}] {message}";
        if (ex != null)
        {
            outputMsg += $": {ex.Message}";
        }

        var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        // The directory is created on every write inside AppendLine, so a deleted log folder is
        // recreated on the next entry.
        var logPath = Path.Combine(appData, "Belnotix", "logs", "native-utils");
        // One file per UTC day, so entries logged just after midnight UTC go to the next day's
        // file even when local time hasn't rolled over.
        var logFilePath = Path.Combine(logPath, $"dotnet-{DateTime.UtcNow:yyyy-MM-dd}.log");

        AppendLine(logFilePath, outputMsg);
    }

    /// <summary>
    /// Best-effort file append.
    /// Every filesystem step here can throw, so the directory creation and
    /// the write are contained together rather than just the write.
    /// </summary>
    internal static void AppendLine(string logFilePath, string logEntry)
    {
        try
        {
            var directory = Path.GetDirectoryName(logFilePath);
            Directory.CreateDirectory(directory!);
            File.AppendAllText(logFilePath, logEntry + Environment.NewLine);
        }
        catch
        {
            // Best-effort only; never let logging take down the caller.
        }
    }
}
