// Stand-in for ExcelDataReader.DataSet, which no registry serves here: AsDataSet and its
// configuration, handing the parsing on to the served ExcelDataReader.
namespace ExcelDataReader
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class ExcelDataSetConfiguration
    {
        public Func<IExcelDataReader, ExcelDataTableConfiguration> ConfigureDataTable { get; set; }
    }

    public class ExcelDataTableConfiguration
    {
        public bool UseHeaderRow { get; set; }

        public Func<IExcelDataReader, int, bool> FilterColumn { get; set; }
    }

    public static class ExcelDataReaderExtensions
    {
        /// <summary>
        /// One table a sheet. With UseHeaderRow the first row names the columns; a column that
        /// FilterColumn turns down is left out; an empty cell is DBNull.
        /// </summary>
        public static DataSet AsDataSet(this IExcelDataReader reader, ExcelDataSetConfiguration configuration)
        {
            var dataSet = new DataSet();
            do
            {
                // A null configuration, or one without ConfigureDataTable, throws
                // NullReferenceException here, while ExcelDataReader.DataSet's AsDataSet accepts a
                // null configuration and falls back to its defaults.
                var tableConfiguration = configuration.ConfigureDataTable(reader);
                var table = new DataTable(reader.Name);
                List<int> columns = null;
                while (reader.Read())
                {
                    if (columns == null)
                    {
                        columns = new List<int>();
                        for (var i = 0; i < reader.FieldCount; i++)
                        {
                            if (tableConfiguration.FilterColumn?.Invoke(reader, i) ?? true)
                            {
                                var name = tableConfiguration.UseHeaderRow ? Convert.ToString(reader.GetValue(i)) : null;
                                table.Columns.Add(string.IsNullOrEmpty(name) || table.Columns.Contains(name) ? $"Column{i}" : name);
                                columns.Add(i);
                            }
                        }

                        if (tableConfiguration.UseHeaderRow)
                        {
                            continue;
                        }
                    }

                    var row = table.NewRow();
                    for (var c = 0; c < columns.Count; c++)
                    {
                        var value = reader.GetValue(columns[c]);
                        row[c] = value == null || value as string == string.Empty ? DBNull.Value : value;
                    }

                    table.Rows.Add(row);
                }

                dataSet.Tables.Add(table);
            }
            while (reader.NextResult());

            return dataSet;
        }
    }
}
