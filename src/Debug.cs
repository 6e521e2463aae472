/*
 * Static class named Debug that forwards each call to UnityEngine.Debug. Log, LogError and
 * LogException also append the text to DebugLayouter.messages for on-screen display, with "!!!" in
 * front of errors and "!!" in front of exceptions; LogInfo and both LogWarning overloads reach
 * only Unity's console.
 */
using UnityEngine;

public static class Debug
{
    public static void LogInfo(string message, Object obj = null)
    {
        UnityEngine.Debug.Log(message, obj);
    }

    public static void Log(string message, Object obj = null)
    {
        DebugLayouter.messages.Add(message);
        UnityEngine.Debug.Log(message, obj);
    }

    public static void LogError(string message, Object obj = null)
    {
        DebugLayouter.messages.Add("!!!"+message);
        UnityEngine.Debug.LogError(message, obj);
    }

    public static void LogException(System.Exception e)
    {
        DebugLayouter.messages.Add("!!" + e.Message);
        // Only the exception's Message is written, without its type or stack trace.
        UnityEngine.Debug.LogError(e.Message);
    }

    public static void LogWarning(object message)
    {
        UnityEngine.Debug.LogWarning(message);
    }

    public static void LogWarning(object message, Object warning)
    {
        UnityEngine.Debug.LogWarning(message, warning);
    }
}
