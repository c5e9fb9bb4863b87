using System;
using System.IO;
using Xunit;
using static Plgn_CSV_Object.Tests.Host;

namespace Plgn_CSV_Object.Tests;

/// <summary>The rules the commands rest on, related cases grouped.</summary>
public class RuleTests
{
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
        var path = Csv(People.TrimEnd('\n'));
        Assert.Equal("true", Run("add_rows", "path=" + path, "rows_content=Dan;19;Pisa\nEve;22;Bern"));
        Assert.Equal("Cid;41;Lima", Run("get_row", "path=" + path, "row=4"));
        Assert.Equal("Dan;19;Pisa", Run("get_row", "path=" + path, "row=5"));

        var empty = Csv("");
        Assert.Equal("true", Run("add_rows", "path=" + empty, "rows_content=Dan;19;Pisa"));
        Assert.Equal("Dan;19;Pisa", Run("get_row", "path=" + empty, "row=1"));
    }

    [Fact]
    public void GetColComparesTheColumnNumberWithTheColumnCount()
    {
        Assert.Equal($"c{Environment.NewLine}3", Run("get_col", "path=" + Csv("a;b;c\n1;2;3\n"), "col=3"));
        Assert.Equal("", Run("get_col", "path=" + Csv(People), "col=4"));
    }

    [Fact]
    public void GoToRowStaysOnTheCurrentRowAndReachesTheFirst()
    {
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
}
