using System.IO;
using Xunit;
using static Plgn_CSV_Object.Tests.Host;

namespace Plgn_CSV_Object.Tests;

/// <summary>One short test a script command, through RunCommand.</summary>
public class CommandTests
{
    [Fact]
    public void GetCellCountsRowsAndColumnsFromOne()
    {
        Assert.Equal("Rome", Run("get_cell", "path=" + Csv(People), "row=3", "col=3"));
    }
}
