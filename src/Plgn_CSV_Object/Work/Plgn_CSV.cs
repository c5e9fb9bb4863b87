/*
 * Exposes CSV reading and editing as static entry points for a code-generation host. Each public
 * method carries a category and display name and passes its arguments unchanged to the matching
 * CsvTools method, returning that result as is. The class keeps no per-file state of its own.
 * Anything that must carry over between calls, such as the effect of set_separator or the position
 * the Stream methods move through, can only be held inside CsvTools. Argument checking, parsing
 * and file access all happen there, not here.
 */
using XHEPluginsCommon.Attributes;
using Newtonsoft.Json;
using System.IO;
using System.Text.RegularExpressions;
using Plgn_CSV_Object.Work.Helper;

namespace Plgn_CSV_Object.Work
{
    /// <summary>
    /// Every member is static, so the host calls these methods without creating an instance, and no
    /// instance data can differ from one call to the next.
    /// </summary>
    [WorkClass]
    public class Plgn_CSV
    {
        /// <summary>
        /// Matches any single character other than a semicolon. As a static readonly field it is
        /// built once and shared by every call, and Regex instances may be used from several
        /// threads.
        /// </summary>
        private static readonly Regex _clearRegex = new Regex("[^;]");

        /// <summary>
        /// The separator is passed straight to CsvTools and not stored in this class. Every other
        /// method here receives only a path and indices, so any effect on later reads or writes
        /// depends on what CsvTools does with it.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Common",
        displayName: "Установить разделитель",
        description: "",
        isFolder: false,
        isInline: false
        )]
        public static void set_separator(
        string separator
        )
        {

            CsvTools.SetSeparator(separator);
        }

        /// <summary>
        /// Row and column indices are not checked here. Negative or out-of-range values reach
        /// CsvTools.GetCell exactly as the caller gave them, and how they are handled is decided
        /// there.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Cells",
        displayName: "Получить значение ячейки",
        description: "Возвращает текстовое значение ячейки",
        isFolder: false,
        isInline: false
        )]
        public static string get_cell(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        int row,
        int col
        )
        {
            return CsvTools.GetCell(path, row, col);
        }



        /// <summary>
        /// The count comes entirely from CsvTools.GetRowsCount. Whether a header line is counted is
        /// not decided in this method.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Rows",
        displayName: "Получить число строк в файле",
        description: "Возвращает кол-во строк в CSV файле",
        isFolder: false,
        isInline: false
        )]
        public static int get_rows_count(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path
        )
        {
            return CsvTools.GetRowsCount(path);
        }



        /// <summary>
        /// Returns the whole row as the single string produced by CsvTools.GetRow, not split into
        /// cells; get_cell reads one value.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Rows",
        displayName: "Получить текстовое представление строки",
        description: "Возвращает текстовое представление строки",
        isFolder: false,
        isInline: false
        )]
        public static string get_row(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        int row
        )
        {
            return CsvTools.GetRow(
                path,
                row
            );
        }



        /// <summary>
        /// row_content is one string that CsvTools.AddRow appends. Any quoting, or splitting into
        /// cells with the current separator, is left to it. The bool is the tool's own success
        /// flag, with no exception handling added here.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Rows",
        displayName: "Добавить строку в конец файла",
        description: "Возвращает логическое значение true в случае успешного добавления строки в конец файла",
        isFolder: false,
        isInline: false
        )]
        public static bool add_row(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        string row_content
        )
        {
            return CsvTools.AddRow(
                path,
                row_content
            );
        }



        /// <summary>
        /// All new rows arrive in the single string rows_content, so the way they are separated
        /// from one another is whatever CsvTools.AddRows parses. This method does no splitting of
        /// its own.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Rows",
        displayName: "Добавить несколько строк в конец файла",
        description: "Возвращает логическое значение true в случае успешного добавления строк в конец файла",
        isFolder: false,
        isInline: false
        )]
        public static bool add_rows(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        string rows_content
        )
        {
            return CsvTools.AddRows(
                path,
                rows_content
            );
        }



        /// <summary>
        /// The content comes before the row index here, while change_row takes the index first.
        /// Both methods forward their values in the order their CsvTools counterpart declares.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Rows",
        displayName: "Добавить строку после номера указанной строки",
        description: "Возвращает логическое значение true в случае успешного добавления строки",
        isFolder: false,
        isInline: false
        )]
        public static bool add_row_by_index(
        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        string row_content,
        int row
        )
        {
            return CsvTools.AddRowByIndex(
                path,
                row_content,
                row
            );
        }



        /// <summary>
        /// Removes a single row by index through CsvTools.RemoveRow. Several rows at once go
        /// through remove_rows instead.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Rows",
        displayName: "Удалить строку",
        description: "Возвращает логическое значение true в случае успешного удаления строки",
        isFolder: false,
        isInline: false
        )]
        public static bool remove_row(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        int row
        )
        {
            return CsvTools.RemoveRow(
                path,
                row
            );
        }


        /// <summary>
        /// The row numbers arrive as one string rather than an int array, so their list syntax is
        /// defined by CsvTools.RemoveRows.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Rows",
        displayName: "Удалить строки",
        description: "Возвращает логическое значение true в случае успешного удаления строк",
        isFolder: false,
        isInline: false
        )]
        public static bool remove_rows(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        string rows
        )
        {
            return CsvTools.RemoveRows(
                path,
                rows
            );
        }


        /// <summary>
        /// The clearing itself is done by CsvTools.ClearRow. This wrapper adds nothing beyond
        /// passing the path and index and returning the bool.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Rows",
        displayName: "Очистить строку",
        description: "Возвращает логическое значение true в случае успешной очистки строки",
        isFolder: false,
        isInline: false
        )]
        public static bool clear_row(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        int row
        )
        {
            return CsvTools.ClearRow(
                path,
                row
            );
        }



        /// <summary>
        /// The index precedes the content here, the reverse of add_row_by_index. The replacement
        /// text is forwarded as one string to CsvTools.ChangeRow.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Rows",
        displayName: "Заменить строку",
        description: "Возвращает логическое значение true в случае успешной замены строки",
        isFolder: false,
        isInline: false
        )]
        public static bool change_row(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        int row,
        string row_content
        )
        {
            return CsvTools.ChangeRow(
                path,
                row,
                row_content
            );
        }



        /// <summary>
        /// The return type is string, so the whole table reaches the caller as the single text
        /// value built by CsvTools.GetAllRows, including whatever that call returns when it fails.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Rows",
        displayName: "Получить все строки",
        description: "Возвращает двухмерный массив в случае успеха. Включая заголовки (если они есть в первой строке);\r\nnull - в случае неудачи.",
        isFolder: false,
        isInline: false
        )]
        public static string get_all_rows(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path
        )
        {
            return CsvTools.GetAllRows(
                path
            );
        }



        /// <summary>
        /// The defaults (offset 0, limit -1, an empty cols string) are forwarded unchanged. A call
        /// with only a path therefore reaches CsvTools as GetRows(path, 0, -1, ""), and how those
        /// values select rows and columns is defined there.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Rows",
        displayName: "Получить строки из csv файла с отступом (пэйджинг)",
        description: "Возвращает двухмерный массив в случае успеха. Включая заголовки (если они есть в первой строке);\r\nnull - в случае неудачи.",
        isFolder: false,
        isInline: false
        )]
        public static string get_rows(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        int offset = 0,
        int limit = -1,
        string cols = ""
        )
        {
            return CsvTools.GetRows(
                path,
                offset,
                limit,
                cols
            );
        }




        /// <summary>
        /// The result is the integer computed by CsvTools.GetColsCount from the file at path.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Cols",
        displayName: "Получить число столбцов в файле по номеру строки",
        description: "Возвращает максимально кол-во столбцов в CSV файле",
        isFolder: false,
        isInline: false
        )]
        public static int get_cols_count(
        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,

        int row = 0
        )
        {
            return CsvTools.GetColsCount(path);
        }



        /// <summary>
        /// Returns the column as one string, with its values joined the way CsvTools.GetCol builds
        /// them, not as an array.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Cols",
        displayName: "Получить значения столбца, разделенные новой строкой",
        description: "Возвращает значения ячеек столбца с разделителем - новая строка",
        isFolder: false,
        isInline: false
        )]
        public static string get_col(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        int col)
        {
            return CsvTools.GetCol(
                path,
                col
            );
        }



        /// <summary>
        /// col and col_content are forwarded as given. How the single content string is spread over
        /// the file's rows is up to CsvTools.AddCol.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Cols",
        displayName: "Добавить столбец",
        description: "Возвращает логическое значение true в случае успешного добавления столбца",
        isFolder: false,
        isInline: false
        )]
        public static bool add_col(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        int col,
        string col_content)
        {
            return CsvTools.AddCol(
                path,
                col,
                col_content
            );
        }



        /// <summary>
        /// Removes a column by index through CsvTools.RemoveCol, with no range check in this
        /// method.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Cols",
        displayName: "Удалить столбец",
        description: "Возвращает логическое значение true в случае успешного удаления столбца",
        isFolder: false,
        isInline: false
        )]
        public static bool remove_col(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        int col)
        {
            return CsvTools.RemoveCol(
                path,
                col
            );
        }



        /// <summary>
        /// This is the column counterpart of clear_row. The work is done by CsvTools.ClearCol, and
        /// only its bool result is returned.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Cols",
        displayName: "Очистить столбец",
        description: "Возвращает логическое значение true в случае успешной очистки столбца",
        isFolder: false,
        isInline: false
        )]
        public static bool clear_col(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        int col)
        {
            return CsvTools.ClearCol(
                path,
                col
            );
        }



        /// <summary>
        /// open, close, get_next_row, go_to_row and get_current_row make up the Stream category.
        /// Each identifies the file only by its path, so any open handle or position they share is
        /// held inside CsvTools.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Stream",
        displayName: "Открыть файл",
        description: "Возвращает логическое значение true в случае успешном открытии",
        isFolder: false,
        isInline: false
        )]
        public static bool open(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path
        )
        {
            return CsvTools.Open(path);
        }


        /// <summary>
        /// Pairs with open by taking the same path argument. The bool is CsvTools.Close's own
        /// result, passed back unchanged.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Stream",
        displayName: "Закрыть файл",
        description: "Возвращает логическое значение true в случае успешном закрытии",
        isFolder: false,
        isInline: false
        )]
        public static bool close(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path
        )
        {
            return CsvTools.Close(path);
        }



        /// <summary>
        /// Takes no index, so which row comes next depends on position state that CsvTools keeps
        /// between calls for this path.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Stream",
        displayName: "Получить следующую строку.",
        description: "Возвращает строку",
        isFolder: false,
        isInline: false
        )]
        public static string get_next_row(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path
        )
        {
            return CsvTools.GetNextRow(path);
        }



        /// <summary>
        /// index_row is not checked here. The bool reports whether CsvTools.GoToRow accepted the
        /// move.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Stream",
        displayName: "Перейти к определенной строке.",
        description: "Возвращает логическое значение true в случае успешного перехода",
        isFolder: false,
        isInline: false
        )]
        public static bool go_to_row(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path,
        int index_row
        )
        {
            return CsvTools.GoToRow(
                path,
                index_row
            );
        }



        /// <summary>
        /// Like get_next_row, this takes only the path. The row it returns therefore depends on
        /// state CsvTools holds from earlier Stream calls, not on any argument.
        /// </summary>
        [

        CodeGeneration(
        categoryName: "Stream",
        displayName: "Получить текущую строку.",
        description: "Возвращает значение текущий строки",
        isFolder: false,
        isInline: false
        )]
        public static string get_current_row(

        [FilePath(
        filter: null,
        isFolder: false,
        mustExist: true
        )]
        string path
        )
        {
            return CsvTools.GetCurrentRow(path);
        }
    }
}
