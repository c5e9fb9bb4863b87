/*
 * Runs every exported activity, looked up by class name, through WorkflowInvoker on a fresh copy
 * of People and compares its Result. Where a probe is given, a script command then reads the file
 * or stream back. Each case closes the file and restores ";" afterwards, since the open streams
 * and the separator are static state shared by all tests.
 */
using System;
using System.Activities;
using System.Globalization;
using System.Linq;
using XHEPluginsCommon;
using Xunit;
using static Plgn_CSV_Object.Tests.Host;

namespace Plgn_CSV_Object.Tests;

/// <summary>
/// Each activity, run through WorkflowInvoker on its own file: its result, then what a command
/// reads back afterwards, so that an activity that passes its arguments wrongly fails.
/// </summary>
public class ActivityTests
{
    /// <summary>
    /// Columns: activity, space-separated Key=Value inputs (so no value holds a space), expected
    /// Result or null where none comes back, then a probe and its answer. With "|", get_cols_count
    /// answers 1 because the header holds no "|" and stays one cell.
    /// </summary>
    [Theory]
    [InlineData("SetSeparator", "Separator=|", null, "get_cols_count", "1")]
    [InlineData("GetCell", "Row=2 Col=3", "Oslo", null, null)]
    [InlineData("GetRowsCount", "", "4", null, null)]
    [InlineData("GetRow", "Row=3", "Bob;25;Rome", null, null)]
    [InlineData("AddRow", "RowContent=Dan;19;Pisa", "true", "get_row row=5", "Dan;19;Pisa")]
    [InlineData("AddRows", "RowsContent=Dan;19;Pisa", "true", "get_row row=5", "Dan;19;Pisa")]
    [InlineData("AddRowByIndex", "RowContent=Dan;19;Pisa Row=1", "true", "get_row row=2", "Dan;19;Pisa")]
    [InlineData("RemoveRow", "Row=2", "true", "get_row row=2", "Bob;25;Rome")]
    [InlineData("RemoveRows", "Rows=2,3", "true", "get_row row=2", "Cid;41;Lima")]
    [InlineData("ClearRow", "Row=3", "true", "get_row row=3", ";;")]
    [InlineData("ChangeRow", "Row=2 RowContent=X;Y;Z", "true", "get_row row=2", "X;Y;Z")]
    [InlineData("GetAllRows", "", "[[\"name\",\"age\",\"city\"],[\"Ann\",\"30\",\"Oslo\"],[\"Bob\",\"25\",\"Rome\"],[\"Cid\",\"41\",\"Lima\"]]", null, null)]
    [InlineData("GetRows", "Offset=1 Limit=1 Cols=age", "[[\"name\",\"city\"],[\"Bob\",\"Rome\"]]", null, null)]
    [InlineData("GetColsCount", "Row=1", "3", null, null)]
    [InlineData("GetCol", "Col=2", "age\n30\n25\n41", null, null)]
    [InlineData("AddCol", "Col=3 ColContent=x", "true", "get_row row=1", "name;age;city;x")]
    [InlineData("RemoveCol", "Col=1", "true", "get_row row=2", "30;Oslo")]
    [InlineData("ClearCol", "Col=3", "true", "get_row row=2", "Ann;30;")]
    [InlineData("Open", "", "true", "get_current_row", "name;age;city")]
    [InlineData("Close", "", "true", "get_current_row", "")]
    [InlineData("GetNextRow", "", "Ann;30;Oslo", null, null)]
    [InlineData("GoToRow", "IndexRow=3", "true", "get_current_row", "Bob;25;Rome")]
    [InlineData("GetCurrentRow", "", "name;age;city", null, null)]
    public void ActivityWorksOnTheFile(string name, string inputs, string expected, string probe, string expectedAfter)
    {
        var path = Csv(People);
        var activity = Activities[name];
        // The other stream activities work on a file that is open.
        if (activity.GetType().Namespace.EndsWith("StreamCategory") && name != "Open")
        {
            // Open is left out so that it opens the file itself; for Close, this is the stream it
            // closes.
            Run("open", "path=" + path);
        }

        try
        {
            // Each value becomes the T of the InArgument<T> property of the same name; a key that
            // names no property throws, so keys must match property names exactly.
            var arguments = inputs.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => p[0], p => Convert.ChangeType(p[1], activity.GetType().GetProperty(p[0]).PropertyType.GetGenericArguments()[0], CultureInfo.InvariantCulture));
            arguments["Path"] = path;
            var outputs = WorkflowInvoker.Invoke(activity, arguments);
            // Line breaks are folded to "\n" because get_col joins its lines with
            // Environment.NewLine.
            Assert.Equal(expected, outputs.TryGetValue("Result", out var result) ? StringObjectConverter.convert_to_string(result).Replace(Environment.NewLine, "\n") : null);
            if (probe != null)
            {
                Assert.Equal(expectedAfter, Run(probe.Split(' ')[0], probe.Split(' ').Skip(1).Append("path=" + path).ToArray()));
            }
        }
        finally
        {
            // Also runs when the file is not open; close then answers "false", which goes
            // unchecked.
            Run("close", "path=" + path);
            Run("set_separator", "separator=;");
        }
    }
}
