using Microsoft.JavaScript.NodeApi;
using System;

namespace NativeUtils;

/// <summary>
/// Extension methods for safely checking JS property existence and type before unboxing.
/// </summary>
public static class JSValueExtensions
{
    /// <summary>
    /// Safely gets a typed property from a JSValue object, checking for property existence and type.
    /// </summary>
    /// <typeparam name="T">The expected type of the property value.</typeparam>
    /// <param name="jsValue">The JavaScript value to check.</param>
    /// <param name="propertyName">The property name to retrieve.</param>
    /// <param name="typeCheck">Function to check if the property value is of the expected type.</param>
    /// <param name="converter">Function to convert the JSValue to the target type.</param>
    /// <returns>The property value if it exists and matches the expected type, otherwise default(T).</returns>
    private static T? GetProperty<T>(
        this JSValue jsValue, 
        string propertyName, 
        Func<JSValue, bool> typeCheck, 
        Func<JSValue, T> converter)
    {
        // A missing property and a property of the wrong type both return default(T), so callers
        // can't tell which happened.
        if (!jsValue.HasProperty(propertyName))
            return default(T);
            
        var property = jsValue.GetProperty(propertyName);
        // With T as a nullable type such as int?, default(T) is null rather than 0, so callers can
        // tell "not given" from a real zero.
        if (!typeCheck(property))
            return default(T);
            
        // The type check has already passed, so the converter only sees values of the kind it
        // expects.
        return converter(property);
    }

    /// <summary>
    /// Safely gets a string property from a JSValue object.
    /// </summary>
    /// <param name="jsValue">The JavaScript value to check.</param>
    /// <param name="propertyName">The property name to retrieve.</param>
    /// <returns>The string value if it exists, otherwise null.</returns>
    public static string? GetStringProperty(this JSValue jsValue, string propertyName)
    {
        return jsValue.GetProperty(
            propertyName,
            p => p.IsString(),
            p => (string)p);
    }

    /// <summary>
    /// Safely gets a boolean property from a JSValue object.
    /// </summary>
    /// <param name="jsValue">The JavaScript value to check.</param>
    /// <param name="propertyName">The property name to retrieve.</param>
    /// <returns>The boolean value if it exists, otherwise null.</returns>
    public static bool? GetBooleanProperty(this JSValue jsValue, string propertyName)
    {
        return jsValue.GetProperty<bool?>(
            propertyName,
            p => p.IsBoolean(),
            p => (bool)p);
    }

    /// <summary>
    /// Safely gets an integer property from a JSValue object.
    /// </summary>
    /// <param name="jsValue">The JavaScript value to check.</param>
    /// <param name="propertyName">The property name to retrieve.</param>
    /// <returns>The integer value if it exists, otherwise null.</returns>
    public static int? GetIntProperty(this JSValue jsValue, string propertyName)
    {
        // IsNumber accepts fractions and values too large for int; the cast then narrows them, for
        // example 2.7 becomes an integer rather than being rejected.
        return jsValue.GetProperty<int?>(
            propertyName,
            p => p.IsNumber(),
            p => (int)p);
    }

    /// <summary>
    /// Safely gets a float property from a JSValue object.
    /// </summary>
    /// <param name="jsValue">The JavaScript value to check.</param>
    /// <param name="propertyName">The property name to retrieve.</param>
    /// <returns>The float value if it exists, otherwise null.</returns>
    public static float? GetFloatProperty(this JSValue jsValue, string propertyName)
    {
        return jsValue.GetProperty<float?>(
            propertyName,
            p => p.IsNumber(),
            p => (float)p);
    }

    /// <summary>
    /// Safely gets a short property from a JSValue object.
    /// </summary>
    /// <param name="jsValue">The JavaScript value to check.</param>
    /// <param name="propertyName">The property name to retrieve.</param>
    /// <returns>The short value if it exists, otherwise null.</returns>
    public static short? GetShortProperty(this JSValue jsValue, string propertyName)
    {
        // Any number passes the check, so values outside the short range are narrowed here rather
        // than rejected.
        return jsValue.GetProperty<short?>(
            propertyName,
            p => p.IsNumber(),
            p => (short)p);
    }

    /// <summary>
    /// Safely gets an object property from a JSValue object.
    /// </summary>
    /// <param name="jsValue">The JavaScript value to check.</param>
    /// <param name="propertyName">The property name to retrieve.</param>
    /// <returns>The JSValue if it exists, otherwise null.</returns>
    public static JSValue? GetObjectProperty(this JSValue jsValue, string propertyName)
    {
        // Arrays and functions count as objects in JavaScript, so they pass this check as well.
        return jsValue.GetProperty<JSValue?>(
            propertyName,
            p => p.IsObject(),
            p => p);
    }
}
