using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scene afresh, in its own persistentDataPath, and reads what the
/// program prints.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected readonly string dataPath = Directory.CreateTempSubdirectory("game-test").FullName;

    protected SceneTest()
    {
        Console.SetOut(output);
        Application.isEditor = false;
        Application.persistentDataPath = dataPath;
        Example.BuildScene();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(dataPath, true);
    }

    protected string Printed => output.ToString();

    /// <summary>
    /// Types the commands at the example and returns the lines they printed.
    /// </summary>
    protected string[] Enter(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
            Example.Command(command);
        return Printed.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
    protected static T Find<T>(string name) => Find(name).GetComponent<T>();
}
