using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through host/ as a player would, in this process: each Start is a fresh run of
/// the program (static fields as at launch) on the same PlayerPrefs file.
/// </summary>
public class Player
{
    public readonly string PrefsFile = Path.GetTempFileName();
    private StringWriter output;

    public Player(params string[] prefs)
    {
        File.WriteAllLines(PrefsFile, prefs);
    }

    /// <summary>
    /// The static fields of the host, the game and the engine as they are at launch.
    /// </summary>
    private static readonly (FieldInfo field, object value)[] Launch = new[] { typeof(Host), typeof(GameManager), typeof(Engine) }
        .SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Copy(f.GetValue(null)))).ToArray();

    private static object Copy(object value)
    {
        return value is Array array ? array.Clone() : value is ICollection ? Activator.CreateInstance(value.GetType()) : value;
    }

    public Player Start()
    {
        foreach ((FieldInfo field, object value) in Launch)
        {
            field.SetValue(null, Copy(value));
        }
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        Console.SetOut(output = new StringWriter());
        Host.Start();
        return this;
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    public string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            Host.Command(command);
        }
        return output.ToString().Substring(from);
    }

    public string Show() => Do("show");

    /// <summary>
    /// A date as the game saves it, days from today.
    /// </summary>
    public static string Day(int days) => DateTime.Now.AddDays(days).ToString(CultureInfo.InvariantCulture);

    public Player Restart()
    {
        Do("quit");
        return Start();
    }

    public string Pref(string key) => File.ReadAllLines(PrefsFile).FirstOrDefault(l => l.StartsWith(key + "="))?.Substring(key.Length + 1);

    public Player Home()
    {
        Do("wait 2");
        return this;
    }

    /// <summary>
    /// From the start to the gameplay scene, with the first hoop settled.
    /// </summary>
    public Player Game()
    {
        Do("wait 2", "click TapBall", "wait 1");
        return this;
    }
}
