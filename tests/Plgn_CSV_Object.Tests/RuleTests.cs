/*
 * Checks the rules the commands share: appending after a last line with or without a line break,
 * column numbers against the column count, absolute stream positions, numbers outside the rows, a
 * missing file, a bad number in a row list and column filters. Tests that open a stream close it
 * in finally, because open streams are static and would carry into later tests.
 */
using System;
using System.IO;
using XHE.Plugin;
using Xunit;
using static Plgn_CSV_Object.Tests.Host;

namespace Plgn_CSV_Object.Tests;

/// <summary>The rules the commands rest on, related cases grouped.</summary>
public class RuleTests
{
    /// <summary>
    /// Without its last "\n", Cid's line is unterminated, so a row written straight after would
    /// join it; each add_row gives exactly one new row, 5 then 6. An empty file gets the row alone.
    /// </summary>
    [Fact]
    public void AddRowAddsOneWholeRowEachTimeAfterTheLastLine()
    {
        var path = Csv(People.TrimEnd('\n'));
        Run("add_row", "path=" + path, "row_content=Dan;19;Pisa");
        Run("add_row", "path=" + path, "row_content=Eve;22;Bern");
        Assert.Equal(new[] { "Cid;41;Lima", "Dan;19;Pisa", "Eve;22;Bern" }, new[] { Run("get_row", "path=" + path, "row=4"), Run("get_row", "path=" + path, "row=5"), Run("get_row", "path=" + path, "row=6") });

        var empty = Csv("");
        Assert.Equal("true", Run("add_row", "path=" + empty, "row_content=Dan;19;Pisa"));
        Assert.Equal("Dan;19;Pisa", File.ReadAllText(empty).TrimEnd());
    }

    [Fact]
    public void AddRowsPutsTheMissingLineBreakBeforeTheFirstRow()
    {
        // With no break after Cid, Dan still starts row 5 instead of extending row 4; in an empty
        // file Dan is row 1, with no blank line before it.
        var path = Csv(People.TrimEnd('\n'));
        Assert.Equal("true", Run("add_rows", "path=" + path, "rows_content=Dan;19;Pisa\nEve;22;Bern"));
        Assert.Equal("Cid;41;Lima", Run("get_row", "path=" + path, "row=4"));
        Assert.Equal("Dan;19;Pisa", Run("get_row", "path=" + path, "row=5"));

        var empty = Csv("");
        Assert.Equal("true", Run("add_rows", "path=" + empty, "rows_content=Dan;19;Pisa"));
        Assert.Equal("Dan;19;Pisa", Run("get_row", "path=" + empty, "row=1"));
    }

    /// <summary>
    /// A column number equal to the count is in range, while col=4 of three answers "". A row
    /// shorter than the column still gives its line, empty, so "1;2" adds an empty line after c.
    /// </summary>
    [Fact]
    public void GetColComparesTheColumnNumberWithTheColumnCount()
    {
        Assert.Equal($"c{Environment.NewLine}3", Run("get_col", "path=" + Csv("a;b;c\n1;2;3\n"), "col=3"));
        Assert.Equal("", Run("get_col", "path=" + Csv(People), "col=4"));
        Assert.Equal($"c{Environment.NewLine}", Run("get_col", "path=" + Csv("a;b;c\n1;2\n"), "col=3"));
    }

    [Fact]
    public void GoToRowStaysOnTheCurrentRowAndReachesTheFirst()
    {
        // Right after open the stream is on row 1, yet go_to_row 1 still answers true; going to
        // row 3 twice stays on Bob, so index_row is a row number, not a step.
        var path = Csv(People);
        Run("open", "path=" + path);
        try
        {
            Assert.Equal("true", Run("go_to_row", "path=" + path, "index_row=1"));
            Assert.Equal("name;age;city", Run("get_current_row", "path=" + path));
            Run("go_to_row", "path=" + path, "index_row=3");
            Run("go_to_row", "path=" + path, "index_row=3");
            Assert.Equal("Bob;25;Rome", Run("get_current_row", "path=" + path));
        }
        finally
        {
            Run("close", "path=" + path);
        }
    }

    [Fact]
    public void NumbersPastTheEndGiveEmptyOrFalseAndLeaveTheFile()
    {
        // Rows run 1 to 4 here, so 0 and 5 are both out of range: reads answer "", edits "false",
        // and the file is unchanged; Substring(5) strips "path=".
        var path = "path=" + Csv(People);
        Assert.Equal("", Run("get_cell", path, "row=5", "col=1"));
        Assert.Equal("", Run("get_cell", path, "row=1", "col=4"));
        Assert.Equal("", Run("get_row", path, "row=5"));
        Assert.Equal("false", Run("add_row_by_index", path, "row=5", "row_content=x"));
        Assert.Equal("false", Run("add_row_by_index", path, "row=0", "row_content=x"));
        Assert.Equal("false", Run("remove_row", path, "row=5"));
        Assert.Equal("false", Run("remove_row", path, "row=0"));
        Assert.Equal("false", Run("change_row", path, "row=5", "row_content=x"));
        Assert.Equal("false", Run("change_row", path, "row=0", "row_content=x"));
        Assert.Equal(People, Lines(path.Substring(5)));

        // The last row number itself is in range: the new row goes after the last row.
        Assert.Equal("true", Run("add_row_by_index", path, "row=4", "row_content=x;y;z"));
        Assert.Equal("x;y;z", Run("get_row", path, "row=5"));
    }

    [Fact]
    public void APathThatDoesNotExistGivesEmptyZeroOrFalse()
    {
        // Reads answer "", get_all_rows included, counts answer "0", each edit "false", and no
        // edit creates the file.
        var path = "path=" + Path.Combine(Path.GetDirectoryName(Csv("")), "none.csv");
        foreach (var command in new[] { "get_cell", "get_row", "get_all_rows", "get_col" })
        {
            Assert.Equal("", Run(command, path, "row=1", "col=1"));
        }

        Assert.Equal("0", Run("get_rows_count", path));
        Assert.Equal("0", Run("get_cols_count", path));
        foreach (var command in new[] { "add_row", "add_rows", "add_row_by_index", "remove_row", "remove_rows", "clear_row", "change_row", "add_col", "remove_col", "clear_col" })
        {
            Assert.Equal("false", Run(command, path, "row=1", "col=1", "rows=1", "row_content=x", "rows_content=x", "col_content=x"));
        }

        Assert.False(File.Exists(path.Substring(5)));
    }

    [Fact]
    public void RemoveRowsWithANonNumberAnswersFalseAndTellsTheDebugPane()
    {
        // The plugin reports through the static PluginBase._Connector, whose Connector writes to
        // Console.Error, so standard error is swapped for a StringWriter and restored. A
        // non-number anywhere in rows fails the whole command: row 2 stays.
        var path = Csv(People);
        var error = Console.Error;
        var pane = new StringWriter();
        PluginBase._Connector = new Connector();
        Console.SetError(pane);
        try
        {
            Assert.Equal("false", Run("remove_rows", "path=" + path, "rows=2,x"));
        }
        finally
        {
            Console.SetError(error);
            PluginBase._Connector = null;
        }

        Assert.Contains("remove_rows", pane.ToString());
        Assert.Equal(People, Lines(path));
    }

    [Fact]
    public void GetRowsLeavesOutTheColumnsGivenByNumberOrByName()
    {
        // Number 2 and name age leave out the same column. With a column filter the header leads
        // and offset=1 skips Ann; in CommandTests, without one, offset=1 skips the header.
        var path = "path=" + Csv(People);
        var expected = "[[\"name\",\"city\"],[\"Bob\",\"Rome\"],[\"Cid\",\"Lima\"]]";
        Assert.Equal(expected, Run("get_rows", path, "offset=1", "limit=-1", "cols=2"));
        Assert.Equal(expected, Run("get_rows", path, "offset=1", "limit=-1", "cols=age"));
    }

    [Fact]
    public void StreamGoesBackToAnEarlierRowAndReadsPastTheLastRow()
    {
        // go_to_row moves back, to Ann after Bob; from row 4, the last, get_next_row answers "".
        var path = "path=" + Csv(People);
        Run("open", path);
        try
        {
            Run("go_to_row", path, "index_row=3");
            Assert.Equal("true", Run("go_to_row", path, "index_row=2"));
            Assert.Equal("Ann;30;Oslo", Run("get_current_row", path));
            Run("go_to_row", path, "index_row=4");
            Assert.Equal("", Run("get_next_row", path));
        }
        finally
        {
            Run("close", path);
        }
    }

    [Fact]
    public void OpenTwiceOrCloseWhatIsNotOpenAnswersFalse()
    {
        // Closing what is not open, a second open and go_to_row after close each answer "false".
        var path = "path=" + Csv(People);
        Assert.Equal("false", Run("close", path));
        Assert.Equal("true", Run("open", path));
        Assert.Equal("false", Run("open", path));
        Assert.Equal("true", Run("close", path));
        Assert.Equal("false", Run("go_to_row", path, "index_row=1"));
    }
}
