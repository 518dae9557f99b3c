/*
 * Exposes a Windows-only class to JavaScript, where each PrintApi call returns a fresh Print
 * object and IsUsable reports whether the current process is still running.
 */
using global::NativeUtils.Shared;
using Microsoft.JavaScript.NodeApi;
using System;
using System.Diagnostics;
using System.Runtime.Versioning;

namespace NativeUtils;

[JSExport]
[SupportedOSPlatform("windows")]
public class NativeUtils
{
	[JSExport]
	public NativeUtils()
	{
		Logger.Log(LogLevel.Info, "Initializing C# NativeUtils (Windows)");
	}

	[JSExport]
	public Print PrintApi()
	{
		return new Print();
	}

	[JSExport]
	public bool IsUsable()
	{
		try
		{
			using var process = Process.GetCurrentProcess();
			return !process.HasExited;
		}
		catch (Exception ex)
		{
			// Any failure while querying the process is logged and reported as unusable rather
			// than thrown to the JavaScript caller.
			Logger.Log(LogLevel.Error, "Error checking process status", ex);
			return false;
		}
	}
}
