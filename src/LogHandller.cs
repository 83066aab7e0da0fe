/*
 * Logs to the Unity console, and mirrors each message into a file only once WriteIntoFile has set
 * the path; until then AppendToFile returns at once and nothing is written.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's log. Messages go to the console; after WriteIntoFile they are also appended to
/// Log.txt under Application.persistentDataPath.
/// </summary>
public class LogHandller
{
    static string logFilePath;

    public static void WriteIntoFile()
    {
        // Calling this again reuses the same file and adds another session marker, since lines are
        // only ever appended.
        logFilePath = Path.Combine(Application.persistentDataPath, "Log.txt");
        Directory.CreateDirectory(Application.persistentDataPath);
        AppendToFile("Log", "---- session started " + DateTime.Now + " ----");
    }

    public static void Log(string message)
    {
        Debug.Log(message);
        AppendToFile("Log", message);
    }

    public static void LogError(string message)
    {
        Debug.LogError(message);
        AppendToFile("Error", message);
    }

    public static void LogWarning(string message)
    {
        Debug.LogWarning(message);
        AppendToFile("Warning", message);
    }

    static void AppendToFile(string type, string message)
    {
        if (logFilePath == null)
            return;
        // Each line reads "HH:mm:ss [type] message"; every call opens, appends to and closes the
        // file, so a file error throws out of Log, LogError or LogWarning.
        File.AppendAllText(logFilePath, DateTime.Now.ToString("HH:mm:ss") + " [" + type + "] " + message + Environment.NewLine);
    }
}
