/*
 * Tests for Logger that point XDG_CONFIG_HOME at a fresh temporary directory, so each test writes
 * its own dated log file and can read it back. xUnit builds a new instance per test, so the
 * constructor and Dispose isolate every test and restore the variable afterwards.
 */
using System;
using System.IO;
using Xunit;

namespace NativeUtils.Shared.Tests;

public sealed class LoggerTests : IDisposable
{
    /// <summary>
    /// Read before the constructor overwrites it, so Dispose can restore the earlier value, or
    /// remove the variable if it was unset.
    /// </summary>
    private readonly string? _savedConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
    private readonly string _appData = Directory.CreateTempSubdirectory("native-utils-log-").FullName;

    public LoggerTests()
    {
        // On Linux the application-data folder follows XDG_CONFIG_HOME.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _savedConfigHome);
        Directory.Delete(_appData, recursive: true);
    }

    private string LogDirectory => Path.Combine(_appData, "Belnotix", "logs", "native-utils");

    private string TodaysLogFile => Path.Combine(LogDirectory, $"dotnet-{DateTime.UtcNow:yyyy-MM-dd}.log");

    [Fact]
    public void Log_AppendsUpperCasedLevelAndExceptionMessageToTheDaysFile()
    {
        Logger.Log(LogLevel.Warning, "first", new InvalidOperationException("boom"));
        Logger.Log(LogLevel.Info, "second");

        // Each call appends one line: a timestamp that parses by itself, the upper-cased level in
        // brackets, then the message, with any exception message after a colon.
        var lines = File.ReadAllLines(TodaysLogFile);
        Assert.Equal(2, lines.Length);
        Assert.EndsWith(" [WARNING] first: boom", lines[0]);
        Assert.EndsWith(" [INFO] second", lines[1]);
        Assert.True(DateTime.TryParse(lines[0].Split(' ')[0], out _));
    }

    [Fact]
    public void LogInFile_RecreatesADeletedFolderAndSwallowsWriteFailures()
    {
        Logger.LogInFile("ERROR", "before");
        // Deleting the folder between writes checks that each write creates the directory again if
        // it is missing.
        Directory.Delete(LogDirectory, recursive: true);

        Logger.LogInFile("ERROR", "after");
        Assert.EndsWith(" [ERROR] after", File.ReadAllText(TodaysLogFile).TrimEnd());

        // A file where the log folder should be makes every write fail; the caller never sees it.
        Directory.Delete(Path.Combine(_appData, "Belnotix"), recursive: true);
        File.WriteAllText(Path.Combine(_appData, "Belnotix"), "");
        Logger.LogInFile("ERROR", "lost");
        Assert.False(Directory.Exists(LogDirectory));
    }
}
