// Plays the host's part: loads the plug-in and its activities through MEF, as the host finds
// them, and runs the calls given on the command line, split by a lone "--", in one process.
//   Example.exe <name> [key=value ...] [-- <name> [key=value ...]] ...
// A name of an exported activity runs it through WorkflowInvoker; any other name is a script
// command for RunCommand.
using System;
using System.Activities;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Linq;
using XHE.Plugin;
using XHEPluginsCommon;

var container = new CompositionContainer(new AssemblyCatalog(typeof(Plgn_CSV_Object.Plgn_CSV_Object).Assembly));
var plugin = container.GetExportedValue<PluginBase>();
var activities = container.GetExportedValues<Activity>().ToDictionary(a => a.GetType().Name);
PluginBase._Connector = new Connector();

var calls = new List<List<string>> { new() };
foreach (var arg in args)
{
    if (arg == "--")
    {
        calls.Add(new());
    }
    else
    {
        calls[calls.Count - 1].Add(arg);
    }
}

foreach (var call in calls.Where(c => c.Count > 0))
{
    var pairs = call.Skip(1).Select(p => p.Split(new[] { '=' }, 2)).ToList();
    if (activities.TryGetValue(call[0], out var activity))
    {
        var inputs = pairs.ToDictionary(p => p[0], p => Convert.ChangeType(p[1],
            activity.GetType().GetProperty(p[0]).PropertyType.GetGenericArguments()[0], CultureInfo.InvariantCulture));
        if (WorkflowInvoker.Invoke(activity, inputs).TryGetValue("Result", out var result))
        {
            Console.WriteLine(StringObjectConverter.convert_to_string(result));
        }
    }
    else
    {
        var commandArgs = new NameValueCollection();
        pairs.ForEach(p => commandArgs.Add(p[0], p[1]));
        Console.WriteLine(plugin.RunCommand(call[0], commandArgs).Result);
    }
}
