/*
 * Reads and edits delimited text files that use a single configurable separator character,
 * numbering rows and columns from 1. Cell, row and JSON reads load the whole file into a DataTable
 * through ExcelDataReader. Edits load every record through CsvHelper as dictionaries keyed Field1,
 * Field2 and so on, change that list in memory, then rewrite the whole file. Appends instead open
 * the file in append mode, after checking whether its last byte needs a line break first. A cursor
 * API keeps an open CsvHelper reader and its 1-based position per path in a static dictionary, so
 * Open must come before GetNextRow, GetCurrentRow and GoToRow, and Close disposes that reader.
 */
namespace Plgn_CSV_Object.Work.Helper;

using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration;
using ExcelDataReader;
using Newtonsoft.Json;
using XHE.Plugin;
using XHEPluginsCommon.Attributes;

internal static class CsvTools
{
    /// <summary>
    /// Shared by every reader, writer and row split in the class, so changing it affects all later
    /// calls, including cursors opened afterwards.
    /// </summary>
    private static char _separator = ';';

    /// <summary>
    /// Keyed by the exact path string with the default comparer, so two spellings of the same file
    /// get separate cursors. Position counts records from 1 and tracks the record the reader
    /// currently sits on.
    /// </summary>
    private static readonly Dictionary<string, (int Position, CsvReader Reader)> _openCsv = new();

    public static void SetSeparator(string separator)
    {
        // Only the first character is kept, so ",;" sets ','. An empty string throws
        // IndexOutOfRangeException here.
        _separator = separator[0];
    }

    public static string GetCell([FilePath] string path, int row, int col)
    {
        //Convert to index start from 0
        row--;
        col--;

        if (!File.Exists(path))
        {
            return string.Empty;
        }
        
        // The whole file is parsed on every call, and there is no header row, so row 1 is the
        // file's first line.
        var dataTable = GetDataSet(path, (_, _) => true).Tables[0];

        // Numbers of 0 or past the end of the table give an empty string rather than an exception.
        if (row < 0 || col < 0 || dataTable.Rows.Count <= row || dataTable.Columns.Count <= col)
        {
            return string.Empty;
        }

        // An empty cell holds DBNull, whose ToString gives an empty string.
        return dataTable.Rows[row][col].ToString();
    }

    public static int GetRowsCount([FilePath] string path)
    {
        if (!File.Exists(path))
        {
            return 0;
        }

        // Uses the same ExcelDataReader parsing as GetCell and GetRow, so the count matches their
        // row numbering.
        using var reader = CreateCsvReader(path);
        return reader.RowCount;
    }

    public static string GetRow([FilePath] string path, int row)
    {
        if (!File.Exists(path))
        {
            return string.Empty;
        }

        //Convert to index start from 0
        row--;

        var dataTable = GetDataSet(path, (_, _) => true).Tables[0];

        if (row < 0 || dataTable.Rows.Count <= row)
        {
            return string.Empty;
        }

        // Values are joined with the current separator and are not quoted, so a value that
        // contains the separator cannot be split back into the same fields.
        return string.Join(_separator.ToString(), dataTable.Rows[row].ItemArray);
    }

    public static bool AddRow([FilePath] string path, string rowContent)
    {
        if (!File.Exists(path))
        {
            return false;
        }

        // Checked before the StreamWriter opens the file, because the check opens its own
        // FileStream on the same path.
        var addNewLine = IsNewLineEndedFile(path);
        using var streamWriter = new StreamWriter(path, true);
        using var csvWriter = GetWriter(streamWriter);
        if (addNewLine)
        {
            csvWriter.NextRecord();
        }

        // The text is split on the separator and each piece is written as its own field, so
        // CsvWriter quotes any piece that needs it.
        AddRow(rowContent, csvWriter);
        // Ends the record, so the next append starts on a fresh line and the byte check finds
        // '\n'.
        csvWriter.NextRecord();

        return true;
    }

    private static void AddRow(string rowContent, CsvWriter writer)
    {
        // A trailing separator gives a final empty field, for example "a;b;" becomes three fields
        // with the last one empty.
        var values = rowContent.Split(_separator);
        foreach (var value in values)
        {
            writer.WriteField(value);
        }
    }

    public static bool AddRows([FilePath] string path, string rowsContents)
    {
        if (!File.Exists(path))
        {
            return false;
        }

        var addNewLine = IsNewLineEndedFile(path);
        // Given "a;b" + NewLine + "c;d", this yields two rows. If the text ends with a line break,
        // the split adds a final empty string, which is written as one more empty record.
        var rows = rowsContents.Split([Environment.NewLine], StringSplitOptions.None).ToList();
        if (rows.Count == 0)
        {
            return false;
        }

        using var streamWriter = new StreamWriter(path, true);
        using var csvWriter = GetWriter(streamWriter);
        // Only the first row can need a line break before it, because each row written ends
        // with NextRecord.
        if (addNewLine)
        {
            csvWriter.NextRecord();
        }

        foreach (var row in rows)
        {
            // Builds a dictionary keyed Field1..FieldN in split order, and WriteRecord writes its
            // values in that order.
            var record = CreateRow(row);
            csvWriter.WriteRecord(record);
            csvWriter.NextRecord();
        }

        return true;
    }

    /// <summary>
    /// The 1-based indexRow is used as the 0-based insert position, so the new row lands after row
    /// indexRow. With 3 records, indexRow 1 makes it the second row and indexRow 3 appends it at
    /// the end.
    /// </summary>
    public static bool AddRowByIndex([FilePath] string path, string rowContent, int indexRow)
    {
        if (File.Exists(path) && indexRow > 0)
        {
            List<dynamic> records;
            // The read block is closed before the writer opens the file, because new
            // StreamWriter(path) truncates the file and needs it released.
            using (var reader = new StreamReader(path))
            using (var csvReader = GetReader(reader))
            {
                records = csvReader.GetRecords<dynamic>().ToList();
                // indexRow equal to the record count is allowed and appends at the end.
                if (indexRow > records.Count)
                {
                    return false;
                }

                var newRow = CreateRow(rowContent);

                records.Insert(indexRow, newRow);

            }

            // Rewrites the whole file from the in-memory list. HasHeaderRecord is off, so no
            // header line is added.
            using (var writer = new StreamWriter(path))
            using (var csvWriter = GetWriter(writer))
            {
                csvWriter.WriteRecords(records);
            }

            return true;
        }

        return false;
    }

    public static bool RemoveRow([FilePath] string path, int indexRow)
    {
        if (File.Exists(path) && indexRow > 0)
        {
            List<dynamic> records;
            using (var reader = new StreamReader(path))
            using (var csvReader = GetReader(reader))
            {
                records = csvReader.GetRecords<dynamic>().ToList();
                if (indexRow > records.Count)
                {
                    return false;
                }

                // Converts the 1-based row number to the list's 0-based index.
                indexRow--;
                records.RemoveAt(indexRow);

            }

            using (var writer = new StreamWriter(path))
            using (var csvWriter = GetWriter(writer))
            {
                csvWriter.WriteRecords(records);
            }

            return true;
        }

        return false;
    }

    public static bool RemoveRows([FilePath] string path, string rows)
    {
        var rowsArr = new List<int>();
        // Takes a comma list such as "1,3". int.TryParse accepts surrounding spaces, so "1, 3"
        // also parses. Any other entry fails the whole call before the file is opened.
        foreach (var row in rows.Split(','))
        {
            if (!int.TryParse(row, out var index))
            {
                PluginBase._Connector?.AddErrorToDebugPane("remove_rows -> параметр rows - число в массиве не распознано");
                return false;
            }

            rowsArr.Add(index);
        }

        if (File.Exists(path) && rowsArr.Any())
        {
            List<dynamic> records;
            using (var reader = new StreamReader(path))
            using (var csvReader = GetReader(reader))
            {
                records = csvReader.GetRecords<dynamic>().ToList();
                // Every number is checked before any row is removed, so a single bad number leaves
                // the file unchanged.
                if (rowsArr.Any(i => i < 1 || i > records.Count))
                {
                    return false;
                }

                // Removing from the highest index down keeps the lower indexes valid. With 5 rows
                // and "1,3", index 2 goes first, then index 0. A repeated number such as "2,2"
                // removes the row that slid into that place.
                foreach (var rowIndex in rowsArr.OrderByDescending(c => c))
                {
                    records.RemoveAt(rowIndex - 1);
                }

            }

            using (var writer = new StreamWriter(path))
            using (var csvWriter = GetWriter(writer))
            {
                csvWriter.WriteRecords(records);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Keeps the row but sets each of its fields to null, so the row is written back as empty
    /// fields with the same field count.
    /// </summary>
    public static bool ClearRow([FilePath] string path, int indexRow)
    {
        if (File.Exists(path) && indexRow > 0)
        {
            List<dynamic> records;
            using (var reader = new StreamReader(path))
            using (var csvReader = GetReader(reader))
            {
                records = csvReader.GetRecords<dynamic>().ToList();
                if (indexRow > records.Count)
                {
                    return false;
                }

                // The row number is 1-based.
                ClearRow(records[indexRow - 1] as IDictionary<string, object>);

            }

            using (var writer = new StreamWriter(path))
            using (var csvWriter = GetWriter(writer))
            {
                csvWriter.WriteRecords(records);
            }

            return true;
        }

        return false;
    }

    public static bool ChangeRow([FilePath] string path, int indexRow, string rowContent)
    {
        if (File.Exists(path) && indexRow > 0)
        {
            List<dynamic> records;
            using (var reader = new StreamReader(path))
            using (var csvReader = GetReader(reader))
            {
                records = csvReader.GetRecords<dynamic>().ToList();
                if (indexRow > records.Count)
                {
                    return false;
                }

                var newRow = CreateRow(rowContent);

                // Replaces the whole record, so the new row can have a different field count from
                // its neighbours.
                records[indexRow - 1] = newRow;

            }

            using (var writer = new StreamWriter(path))
            using (var csvWriter = GetWriter(writer))
            {
                csvWriter.WriteRecords(records);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Errors come back as the exception message string rather than being thrown, so callers get
    /// either JSON or a message.
    /// </summary>
    public static string GetAllRows(string path)
    {
        try
        {
            if (File.Exists(path))
            {
                return JsonConvert.SerializeObject(GetRowsAsArray(path));
            }

            // A missing file gives an empty string, not "[]".
            return string.Empty;
        }
        catch (Exception e)
        {
            return e.Message;
        }
    }

    private static List<List<string>> GetRowsAsArray(string path, int offset = 0, int limit = -1, DataTable table = null)
    {
        // GetRows passes in an already filtered table, so the file is parsed only once.
        table ??= GetDataSet(path, (_, _) => true).Tables[0];
        var objects = new List<List<string>>(table.Rows.Count);
        // -1 means all rows. A limit of 0 takes none.
        limit = limit == -1 ? table.Rows.Count : limit;
        objects.AddRange(table.Rows.Cast<DataRow>()
            .Skip(offset)
            .Take(limit)
            .Select(row =>
                row.ItemArray.Select(c => c is DBNull ? string.Empty : c.ToString()).ToList()));

        return objects;
    }

    /// <summary>
    /// cols lists the columns to leave out, either as 1-based numbers or as header names, and any
    /// non-empty cols makes the first line the header.
    /// </summary>
    public static string GetRows(string path, int offset, int limit, string cols)
    {
        try
        {
            var colEntries = cols?.Split(',').ToList() ?? new List<string>();
          
            var colIndexes = colEntries.Select(i =>
            {
                // Entries that do not parse become 0 and the filter drops them. Header names
                // therefore count only when no entry is a valid number.
                _ = int.TryParse(i, out var index);
                return index;
            }).Where(i => i > 0).ToList();

            var addHeader = !string.IsNullOrEmpty(cols);
            // FilterColumn keeps a column when it returns true, and it receives a 0-based index.
            // The +1 matches the 1-based numbers, so cols "2" on a three-column file keeps columns
            // 1 and 3.
            var table = colIndexes.Any()
                ? GetDataSet(path, (_, columnIndex) => !colIndexes.Contains(columnIndex + 1), true).Tables[0]
                : GetDataSet(path, (_, _) => true, addHeader).Tables[0];

            // offset and limit count data rows only, since the header line was taken out of the
            // rows by UseHeaderRow.
            var objects = GetRowsAsArray(path, offset, limit, table);
            if(addHeader)
            {
                // The header is inserted after paging, so it is always first and is not counted in
                // limit.
                objects.Insert(0, table.Columns.Cast<DataColumn>().Select(d => d.ColumnName).ToList());
            }

            if (string.IsNullOrEmpty(cols) || colIndexes.Any())
            {                
                return JsonConvert.SerializeObject(objects);
            }

            // Names are mapped to column positions and removed from the highest position down.
            // With header a,b,c, cols "c,a" gives 2 then 0 and leaves only b. An unknown name maps
            // to -1, RemoveAt throws, and the catch returns the message.
            colIndexes = colEntries.Select(table.Columns.IndexOf).OrderByDescending(i => i).ToList();
            foreach (var obj in objects)
            {
                colIndexes.ForEach(obj.RemoveAt);
            }
           
            return JsonConvert.SerializeObject(objects);
        }
        catch (Exception e)
        {
            return e.Message;
        }
    }

    public static int GetColsCount([FilePath] string path)
    {
        if (!File.Exists(path))
        {
            return 0;
        }

        using var reader = CreateCsvReader(path);
        // Reports ExcelDataReader's field count for the file.
        return reader.FieldCount;
    }

    public static string GetCol([FilePath] string path, int indexCol)
    {
        if (File.Exists(path) && indexCol > 0)
        {
            using var reader = new StreamReader(path);
            using var csvReader = GetReader(reader);
            // Each dynamic record is cast to IDictionary, which gives key lookups by Field name.
            var rows = csvReader.GetRecords<dynamic>().Cast<IDictionary<string, object>>().ToList();

            // A column number past the widest row gives an empty string.
            if (rows.Select(x => x.Count).DefaultIfEmpty().Max() < indexCol)
            {
                return string.Empty;
            }

            // With HasHeaderRecord off, columns are keyed Field1, Field2 and so on, counting from
            // 1. A row too short to hold the column gives an empty line.
            var colName = $"Field{indexCol}";
            var result = rows.Select(x => x.ContainsKey(colName) ? x[colName].ToString() : string.Empty);

            // One value per row, joined with line breaks.
            return string.Join(Environment.NewLine, result);
        }

        return string.Empty;
    }

    public static bool AddCol([FilePath] string path, int indexCol, string colContent)
    {
        if (File.Exists(path) && indexCol > 0)
        {
            // Each line of colContent fills one row in order. Extra lines are ignored, and rows
            // without a line keep an empty cell.
            var cells = colContent.Split([Environment.NewLine], StringSplitOptions.None).ToList();
            var records = new List<dynamic>();

            var table = GetDataSet(path, (_, _) => true).Tables[0];

            var newColumnName = "newCol";
            // The new column goes right after column indexCol, so it becomes column indexCol + 1.
            table.Columns.InsertAfter(table.Columns[indexCol - 1], new DataColumn(newColumnName));
            var indexRow = 0;
            foreach (DataRow row in table.Rows)
            {
                if (cells.Count > indexRow)
                {
                    row[newColumnName] = cells[indexRow];
                }

                // Each DataRow is joined with the separator and split again into a Field-keyed
                // dictionary, so it can be written the same way as CsvHelper records.
                var newRow = CreateRow(string.Join(_separator.ToString(), row.ItemArray));
                records.Add(newRow);
                indexRow++;
            }

            // GetDataSet has already closed its stream, so truncating the file here is possible.
            using var writer = new StreamWriter(path);
            using var csvWriter = GetWriter(writer);
            csvWriter.WriteRecords(records);

            return true;
        }

        return false;
    }

    public static bool RemoveCol([FilePath] string path, int indexCol)
    {
        if (File.Exists(path) && indexCol > 0)
        {
            using var reader = new StreamReader(path);
            List<IDictionary<string, object>> records;
            // CsvReader was built with leaveOpen false, so disposing it at the end of this block
            // also closes the StreamReader before the writer truncates the file.
            using (var csvReader = GetReader(reader))
            {
                records = csvReader.GetRecords<dynamic>().Cast<IDictionary<string, object>>().ToList();
                var colName = $"Field{indexCol}";
                foreach (var r in records)
                {
                    // Rows too short to have this field are left unchanged, because Remove on a
                    // missing key does nothing.
                    r.Remove(colName);
                }
            }

            using (var writer = new StreamWriter(path))
            using (var csvWriter = GetWriter(writer))
            {
                csvWriter.WriteRecords(records);
            }

            return true;
        }

        return false;
    }

    public static bool ClearCol([FilePath] string path, int indexCol)
    {
        if (File.Exists(path) && indexCol > 0)
        {
            using var reader = new StreamReader(path);
            List<IDictionary<string, object>> records;
            using (var csvReader = GetReader(reader))
            {
                records = csvReader.GetRecords<dynamic>().Cast<IDictionary<string, object>>().ToList();
                var colName = $"Field{indexCol}";
                foreach (var r in records)
                {
                    // Setting through the indexer also adds the key to rows that lack it, so short
                    // rows gain a field at their end.
                    r[colName] = null;
                }
            }

            using (var writer = new StreamWriter(path))
            using (var csvWriter = GetWriter(writer))
            {
                csvWriter.WriteRecords(records);
            }

            return true;
        }

        return false;
    }

    private static bool IsNewLineEndedFile(string path)
    {
        using var fs = new FileStream(path, FileMode.Open);
        using var br = new BinaryReader(fs);
        // An empty file needs no line break before its first row.
        if (fs.Length == 0)
        {
            return false;
        }

        fs.Position = fs.Length - 1;
        // Returns true when the last byte is not '\n'. AddRow and AddRows then write a line break
        // before the first new row so it does not join the file's last line.
        return br.Read() != '\n';
    }

    public static bool Open([FilePath] string path)
    {
        // A second Open on the same path returns false and keeps the first reader and its
        // position.
        if (_openCsv.ContainsKey(path))
        {
            return false;
        }

        // The CsvReader owns this StreamReader, so Close disposing the reader releases the file.
        var csvReader = GetReader(new StreamReader(path));
        // The first Read places the reader on record 1, which matches the stored position 1.
        csvReader.Read();

        _openCsv.Add(path, (1, csvReader));

        return true;
    }

    public static bool Close([FilePath] string path)
    {
        if (_openCsv.TryGetValue(path, out var csv))
        {
            csv.Reader.Dispose();
            return _openCsv.Remove(path);
        }

        return false;
    }

    public static string GetNextRow([FilePath] string path)
    {
        try
        {
            if (_openCsv.TryGetValue(path, out var csv))
            {
                // At the end of the file Read returns false but Position still increases.
                // GetRecord then throws, and its message is returned.
                csv.Reader.Read();
                csv.Position++;
                // The tuple is a value type, so the changed copy must be stored back or the new
                // position is lost.
                _openCsv[path] = csv;

                return CreateRow(_openCsv[path].Reader.GetRecord<dynamic>());
            }

            return string.Empty;
        }
        catch (Exception e)
        {
            return e.Message;
        }
    }

    public static string GetCurrentRow([FilePath] string path)
    {
        if (!_openCsv.TryGetValue(path, out var csv))
        {
            return string.Empty;
        }

        try
        {
            // Reads the record the cursor already sits on without moving it.
            return CreateRow(csv.Reader.GetRecord<dynamic>());
        }
        catch (Exception e)
        {
            return e.Message;
        }
    }

    public static bool GoToRow([FilePath] string path, int indexRow)
    {
        if (_openCsv.TryGetValue(path, out var csv))
        {
            try
            {
                // The reader only moves forward, so going back reopens the file at row 1 and reads
                // forward from there.
                if (csv.Position > indexRow)
                {
                    Close(path);
                    _ = Open(path);
                    _ = _openCsv.TryGetValue(path, out csv);
                }

                // Each Read advances one record, and only while the position is before indexRow,
                // so going to the current row stays there. Starting from 1 with indexRow 4, this
                // takes three reads and leaves the position at 4.
                while (csv.Position < indexRow && csv.Reader.Read())
                {
                    if (csv.Position >= indexRow - 1)
                    {
                        csv.Position++;

                        break;

                    }

                    csv.Position++;
                }

                // Stores the changed tuple copy, as GetNextRow does.
                _openCsv[path] = csv;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        return false;
    }

    public static void InsertAfter(this DataColumnCollection columns, DataColumn currentColumn, DataColumn newColumn)
    {
        columns.Add(newColumn);
        // Adding puts the column last, and SetOrdinal moves it to just after currentColumn while
        // later columns shift right. With currentColumn at ordinal 0, the new column ends up at 1.
        columns[newColumn.ColumnName].SetOrdinal(currentColumn.Ordinal + 1);
    }

    private static void ClearRow(IDictionary<string, object> record)
    {
        if (record == null)
        {
            return;
        }

        // The keys are copied into a list first, so the loop does not enumerate the record while
        // writing to it.
        foreach (var key in record.Keys.ToList())
        {
            record[key] = null;
        }
    }

    private static string CreateRow(IDictionary<string, object> record)
    {
        // Values are joined in the dictionary's key order, which follows the order of the fields
        // in the record.
        return string.Join(_separator.ToString(), record.Values.Select(c => c.ToString()).ToArray());
    }

    private static dynamic CreateRow(string rowContent)
    {
        IDictionary<string, object> newRow = new ExpandoObject();
        var rowIdx = 1;
        foreach (var col in rowContent.Split(_separator))
        {
            // "a;b" gives Field1 = "a" and Field2 = "b", the same key names that GetCol, RemoveCol
            // and ClearCol look up.
            newRow.Add($"Field{rowIdx}", col);
            rowIdx++;
        }

        return newRow;
    }

    private static IExcelDataReader CreateCsvReader(string path)
    {
        using var stream = File.Open(path, FileMode.Open, FileAccess.Read);
        var config = new ExcelReaderConfiguration
        {
            AutodetectSeparators = new[] { _separator },
        };
        return ExcelReaderFactory.CreateCsvReader(stream, config);
    }

    private static CsvWriter GetWriter(StreamWriter stream)
    {
        // leaveOpen false means disposing the writer also closes the StreamWriter.
        // InvariantCulture keeps number formatting independent of the machine's culture.
        return new CsvWriter(stream,
            new CsvConfiguration(CultureInfo.InvariantCulture) { Delimiter = _separator.ToString(), HasHeaderRecord = false }, false);
    }

    private static CsvReader GetReader(StreamReader reader)
    {
        return new CsvReader(reader,
            new CsvConfiguration(CultureInfo.InvariantCulture) { Delimiter = _separator.ToString(), HasHeaderRecord = false }, false);
    }

    /// <summary>
    /// filterColumn receives the reader and a 0-based column index and keeps the column when it
    /// returns true. When useHeaderRow is true, the first line becomes the column names and is not
    /// returned as a data row.
    /// </summary>
    private static DataSet GetDataSet(string path, Func<IExcelDataReader, int, bool> filterColumn, bool useHeaderRow = false)
    {
        using var stream = File.Open(path, FileMode.Open, FileAccess.Read);
        using var reader = ExcelReaderFactory.CreateCsvReader(stream, new ExcelReaderConfiguration
        {
            AutodetectSeparators = new[] { _separator },
        });
        return reader.AsDataSet(new ExcelDataSetConfiguration
        {
            ConfigureDataTable = _ => new ExcelDataTableConfiguration
            {
                UseHeaderRow = useHeaderRow,
                FilterColumn = filterColumn
            }
        });
    }
}
