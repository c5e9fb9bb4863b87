/*
 * Checks each script command once through Host.Run on its own temporary CSV, comparing the answer
 * and, for edits, the whole file as read by Lines. Rows and columns count from 1 and the header
 * line is row 1, so in People row 3, col 3 is Rome. Edits answer "true", counts come as digits,
 * and get_rows and get_all_rows give a JSON array of string arrays.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static Plgn_CSV_Object.Tests.Host;

namespace Plgn_CSV_Object.Tests;

/// <summary>
/// One short test a script command, through RunCommand. add_row, add_rows, get_col and go_to_row
/// have theirs in RuleTests.
/// </summary>
public class CommandTests
{
    /// <summary>
    /// Commands must list 23 distinct names and the container must export 23 activities, so a new
    /// command needs a new activity and both counts raised. Every name gets the same superset of
    /// arguments and only has to avoid "command not found", the answer to an unknown name such as
    /// get_cells.
    /// </summary>
    [Fact]
    public void CommandsListsEveryNameAndEachIsDispatched()
    {
        var names = Plugin.Commands.Select(c => c.Name).ToList();
        Assert.Equal(23, names.Distinct().Count());
        Assert.Equal(23, Activities.Count);
        var path = "path=" + Csv(People);
        foreach (var name in names)
        {
            Assert.NotEqual("command not found", Run(name, path, "separator=;", "row=1", "col=1", "rows=1", "index_row=1",
                "row_content=a", "rows_content=a", "col_content=a", "offset=0", "limit=-1", "cols="));
        }

        Assert.Equal("command not found", Run("get_cells", path));
    }

    /// <summary>
    /// The script folder is the current directory here, so the test moves it to a fresh temporary
    /// folder where InitTest writes testcsv.csv, then restores it because the current directory
    /// belongs to the whole process.
    /// </summary>
    [Fact]
    public void InitTestWritesTheTestFileIntoTheScriptFolder()
    {
        var folder = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(Path.GetDirectoryName(Csv("")));
        try
        {
            Assert.Equal("", Run("InitTest"));
            Assert.Equal("Ann", Run("get_cell", "path=testcsv.csv", "row=2", "col=1"));
        }
        finally
        {
            Directory.SetCurrentDirectory(folder);
        }
    }

    /// <summary>
    /// The separator carries over between calls, so finally resets it to ";". With "|", a|b,c
    /// splits into a and b,c, and an empty cols keeps every column.
    /// </summary>
    [Fact]
    public void SetSeparatorAppliesToTheCommandsThatFollow()
    {
        var path = "path=" + Csv("a,b\n1,2\n");
        Run("set_separator", "separator=,");
        try
        {
            Assert.Equal($"b{Environment.NewLine}2", Run("get_col", path, "col=2"));
            Run("set_separator", "separator=|");
            var piped = "path=" + Csv("a|b,c\n1|2,3\n");
            Assert.Equal("b,c", Run("get_cell", piped, "row=1", "col=2"));
            Assert.Equal("1|2,3", Run("get_row", piped, "row=2"));
            Assert.Equal("[[\"a\",\"b,c\"],[\"1\",\"2,3\"]]", Run("get_rows", piped, "offset=0", "limit=-1", "cols="));
        }
        finally
        {
            Run("set_separator", "separator=;");
        }
    }

    [Fact]
    public void GetCellCountsRowsAndColumnsFromOne()
    {
        Assert.Equal("Rome", Run("get_cell", "path=" + Csv(People), "row=3", "col=3"));
    }

    [Fact]
    public void GetRowsCountCountsEveryLine()
    {
        Assert.Equal("4", Run("get_rows_count", "path=" + Csv(People)));
    }

    [Fact]
    public void GetRowJoinsTheCellsWithTheSeparator()
    {
        Assert.Equal("Ann;30;Oslo", Run("get_row", "path=" + Csv(People), "row=2"));
    }

    /// <summary>
    /// row=2 inserts after Ann, so Dan becomes row 3 and Bob moves to row 4.
    /// </summary>
    [Fact]
    public void AddRowByIndexPutsTheRowAfterThatRow()
    {
        var path = Csv(People);
        Assert.Equal("true", Run("add_row_by_index", "path=" + path, "row_content=Dan;19;Pisa", "row=2"));
        Assert.Equal("Dan;19;Pisa", Run("get_row", "path=" + path, "row=3"));
        Assert.Equal("Bob;25;Rome", Run("get_row", "path=" + path, "row=4"));
    }

    [Fact]
    public void RemoveRowRemovesThatRow()
    {
        var path = Csv(People);
        Assert.Equal("true", Run("remove_row", "path=" + path, "row=2"));
        Assert.Equal("name;age;city\nBob;25;Rome\nCid;41;Lima\n", Lines(path));
    }

    /// <summary>
    /// Both numbers refer to the rows before removal, 2 being Ann and 4 Cid; renumbered after the
    /// first removal, only three rows would remain and row 4 would not exist.
    /// </summary>
    [Fact]
    public void RemoveRowsRemovesEachListedRow()
    {
        var path = Csv(People);
        Assert.Equal("true", Run("remove_rows", "path=" + path, "rows=2,4"));
        Assert.Equal("name;age;city\nBob;25;Rome\n", Lines(path));
    }

    /// <summary>
    /// The cells empty but their separators stay: three cells give ";;".
    /// </summary>
    [Fact]
    public void ClearRowEmptiesEveryCellOfThatRow()
    {
        var path = Csv(People);
        Assert.Equal("true", Run("clear_row", "path=" + path, "row=2"));
        Assert.Equal("name;age;city\n;;\nBob;25;Rome\nCid;41;Lima\n", Lines(path));
    }

    /// <summary>
    /// The content is written as given; two cells replace a three-cell row without padding.
    /// </summary>
    [Fact]
    public void ChangeRowReplacesThatRow()
    {
        var path = Csv(People);
        Assert.Equal("true", Run("change_row", "path=" + path, "row=3", "row_content=X;Y"));
        Assert.Equal("name;age;city\nAnn;30;Oslo\nX;Y\nCid;41;Lima\n", Lines(path));
    }

    [Fact]
    public void GetAllRowsGivesEveryRowAsJson()
    {
        Assert.Equal("[[\"name\",\"age\",\"city\"],[\"Ann\",\"30\",\"Oslo\"],[\"Bob\",\"25\",\"Rome\"],[\"Cid\",\"41\",\"Lima\"]]",
            Run("get_all_rows", "path=" + Csv(People)));
    }

    [Fact]
    public void GetRowsSkipsOffsetRowsAndTakesLimitRows()
    {
        Assert.Equal("[[\"Ann\",\"30\",\"Oslo\"],[\"Bob\",\"25\",\"Rome\"]]", Run("get_rows", "path=" + Csv(People), "offset=1", "limit=2"));
    }

    [Fact]
    public void GetColsCountCountsTheColumns()
    {
        Assert.Equal("3", Run("get_cols_count", "path=" + Csv(People)));
    }

    /// <summary>
    /// The new column goes after column 1; the content's lines fill rows from the header down, id
    /// into the header and 1 into Ann, and later rows get an empty cell.
    /// </summary>
    [Fact]
    public void AddColPutsTheLinesAfterThatColumn()
    {
        var path = Csv(People);
        Assert.Equal("true", Run("add_col", "path=" + path, "col=1", $"col_content=id{Environment.NewLine}1"));
        Assert.Equal("name;id;age;city\nAnn;1;30;Oslo\nBob;;25;Rome\nCid;;41;Lima\n", Lines(path));
    }

    [Fact]
    public void RemoveColRemovesThatColumn()
    {
        var path = Csv(People);
        Assert.Equal("true", Run("remove_col", "path=" + path, "col=2"));
        Assert.Equal("name;city\nAnn;Oslo\nBob;Rome\nCid;Lima\n", Lines(path));
    }

    [Fact]
    public void ClearColEmptiesThatColumn()
    {
        var path = Csv(People);
        Assert.Equal("true", Run("clear_col", "path=" + path, "col=3"));
        Assert.Equal("name;age;\nAnn;30;\nBob;25;\nCid;41;\n", Lines(path));
    }

    /// <summary>
    /// After open the current row is the header; get_next_row moves to Ann and returns it,
    /// get_current_row repeats Ann, and after close it answers "".
    /// </summary>
    [Fact]
    public void StreamReadsOneRowAfterAnother()
    {
        var path = "path=" + Csv(People);
        Assert.Equal("true", Run("open", path));
        Assert.Equal("name;age;city", Run("get_current_row", path));
        Assert.Equal("Ann;30;Oslo", Run("get_next_row", path));
        Assert.Equal("Ann;30;Oslo", Run("get_current_row", path));
        Assert.Equal("true", Run("close", path));
        Assert.Equal("", Run("get_current_row", path));
    }
}
