using System.Activities;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using XHE.Plugin;
using Xunit;

// The separator and the open streams are static, as in the host, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plgn_CSV_Object.Tests;

/// <summary>
/// Reaches the plug-in as the host does: its exports come from a MEF container over its assembly.
/// </summary>
public static class Host
{
    private static readonly CompositionContainer Container = new(new AssemblyCatalog(typeof(Plgn_CSV_Object).Assembly));

    public static readonly PluginBase Plugin = Container.GetExportedValue<PluginBase>();

    public static readonly Dictionary<string, Activity> Activities = Container.GetExportedValues<Activity>().ToDictionary(a => a.GetType().Name);

    public const string People = "name;age;city\nAnn;30;Oslo\nBob;25;Rome\nCid;41;Lima\n";

    /// <summary>Runs a script command with "key=value" arguments.</summary>
    public static string Run(string command, params string[] pairs)
    {
        var args = new NameValueCollection();
        foreach (var pair in pairs.Select(p => p.Split(new[] { '=' }, 2)))
        {
            args.Add(pair[0], pair[1]);
        }

        return Plugin.RunCommand(command, args).Result;
    }

    /// <summary>The file's content with "\n" for every line break.</summary>
    public static string Lines(string path)
    {
        return File.ReadAllText(path).Replace("\r\n", "\n");
    }

    /// <summary>Writes a CSV file of its own into a new temporary folder and returns its path.</summary>
    public static string Csv(string content)
    {
        var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "t.csv");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, content);
        return path;
    }
}
