/*
 * Base class for the scene tests. The constructor fixes the UI culture, clears static alarm and
 * language state, resets the engine loop onto a new folder and starts recording log entries.
 * Dispose reverses each step and deletes the folder. The helpers step frames, find components by
 * scene path and read or write instance fields by reflection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// A fresh engine for each test, with its own saved data folder and the log kept.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly List<string> logs = new List<string>();
    /// <summary>
    /// The GUID without hyphens gives each instance its own folder under the temp path.
    /// </summary>
    protected readonly string persistent = Path.Combine(Path.GetTempPath(), "mascot-tests", Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        WindowManager.alarmDataList.Clear();
        WindowManager.m_alarmFirstCheck = true;
        LocaleManager.OnLanguageIndex = null;
        EngineLoop.Reset(persistent);
        Application.logMessageReceived += OnLog;
    }

    private void OnLog(string condition, string stackTrace, LogType type) => logs.Add(type + ": " + condition);

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineLoop.Reset(persistent);
        if (Directory.Exists(persistent))
        {
            Directory.Delete(persistent, true);
        }
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.Step();
        }
    }

    protected static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    protected static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

    protected static void SetField(object target, string name, object value) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Entries are recorded as type, colon, message, so this matches every entry logged with
    /// LogType.Exception.
    /// </summary>
    protected void AssertNoException() => Assert.DoesNotContain(logs, l => l.StartsWith("Exception"));
}
