/*
 * Exposes CSV table operations to the XHE plugin host by mapping each command name and its string
 * arguments onto a static method of Work.Plgn_CSV. The host calls RunCommand with a command name
 * and a NameValueCollection. The matching case turns sentinel strings into a null path and
 * resolves that path through FileTools, using _Connector and the FilePathAttribute found by
 * reflection on the target method. It then converts the other arguments with
 * StringObjectConverter, runs the call on the thread pool and converts the result back to a
 * string. Commands lists the names the host can see, and the constructor hands the resource
 * manager and one CSV test item to PluginBase.
 */
using XHE.Plugin;
using XHEPluginsCommon.ForTests;
using XHEPluginsCommon.Attributes;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using XHE.Plugin.Tools;

namespace Plgn_CSV_Object
{
    /// <summary>
    /// Marked both as a plugin and as a MEF export of PluginBase, so composition finds it under the
    /// base type. It declares no fields besides the static test items and the Commands list, so
    /// each command gets the file it works on from the path in that call's args.
    /// </summary>
    [XHEPluginsCommon.Attributes.Plugin]
    [Export(typeof(XHE.Plugin.PluginBase))]
    public class Plgn_CSV_Object : XHE.Plugin.PluginBase
    {
        /// <summary>
        /// Built once and shared by every instance of the class. It holds a single CSV test item
        /// created from a file name, and the constructor passes it to PluginBase. Another test file
        /// needs another factory call in this array.
        /// </summary>
        private static readonly TestContentItem[] _testContentItems = new TestContentItem[]
{
            TestContentItemFactory.CreateCSVItem("testcsv.csv"),
};

        /// <summary>
        /// These are the names the host can see. Each has a case of the same spelling in
        /// RunCommand; a name added here without a case falls through to the default answer.
        /// InitTest is handled by RunCommand but is not in this list.
        /// </summary>
        public override System.Collections.Generic.ICollection<XHEPluginsCommon.PluginCommandInfo> Commands { get; } = new XHEPluginsCommon.PluginCommandInfo[]
                                               {
                                                  new XHEPluginsCommon.PluginCommandInfo("set_separator"),
            new XHEPluginsCommon.PluginCommandInfo("get_cell"),
            new XHEPluginsCommon.PluginCommandInfo("get_rows_count"),
            new XHEPluginsCommon.PluginCommandInfo("get_row"),
            new XHEPluginsCommon.PluginCommandInfo("add_row"),
            new XHEPluginsCommon.PluginCommandInfo("add_rows"),
            new XHEPluginsCommon.PluginCommandInfo("add_row_by_index"),
            new XHEPluginsCommon.PluginCommandInfo("remove_row"),
            new XHEPluginsCommon.PluginCommandInfo("remove_rows"),
            new XHEPluginsCommon.PluginCommandInfo("clear_row"),
            new XHEPluginsCommon.PluginCommandInfo("change_row"),
            new XHEPluginsCommon.PluginCommandInfo("get_all_rows"),
            new XHEPluginsCommon.PluginCommandInfo("get_rows"),
            new XHEPluginsCommon.PluginCommandInfo("get_cols_count"),
            new XHEPluginsCommon.PluginCommandInfo("get_col"),
            new XHEPluginsCommon.PluginCommandInfo("add_col"),
            new XHEPluginsCommon.PluginCommandInfo("remove_col"),
            new XHEPluginsCommon.PluginCommandInfo("clear_col"),
            new XHEPluginsCommon.PluginCommandInfo("open"),
            new XHEPluginsCommon.PluginCommandInfo("close"),
            new XHEPluginsCommon.PluginCommandInfo("get_next_row"),
            new XHEPluginsCommon.PluginCommandInfo("go_to_row"),
            new XHEPluginsCommon.PluginCommandInfo("get_current_row"),
                                               };

        /// <summary>
        /// Passes the generated resource manager and the shared test items to PluginBase; no other
        /// setup happens here.
        /// </summary>
        public Plgn_CSV_Object()
            : base(Properties.Resources.ResourceManager, _testContentItems)
        {
        }

        /// <summary>
        /// Returns the same name for every language; the argument is never read.
        /// </summary>
        public override string GetFullName(string language)
        {
        return "Plgn_CSV";
        }

        /// <summary>
        /// Fixed value reported to the host; it depends on no state or argument.
        /// </summary>
        public override int PluginContentFlags { get { return 9; } }

        /// <summary>
        /// Dispatches on the exact, case-sensitive command name. Each file case follows one shape:
        /// resolve the path, convert the remaining keys in the parameter order of the Work method,
        /// call it on the thread pool, then stringify the result. If the Work call throws, the task
        /// faults, reading x.Result in ContinueWith throws an AggregateException, and awaiting that
        /// surfaces the AggregateException that wraps the original error.
        /// </summary>
        public override async System.Threading.Tasks.Task<string> RunCommand(string command, System.Collections.Specialized.NameValueCollection args)
        {
            // Without this check a null command would match no case and return the not-found text,
            // so a caller's mistake would look like an unknown name.
            if (command == null)
            {
                throw new System.ArgumentNullException(nameof(command));
            }
            // Checked before the switch, so a null collection is rejected even for commands that
            // read no arguments, such as InitTest.
            if (args == null)
            {
                throw new System.ArgumentNullException(nameof(args));
            }
            switch (command)
            {
                // Runs the base class's test setup and returns an empty string. The name is
                // handled here but is absent from Commands.
                case "InitTest":
                    {
                        await InitTest();
                        return "";
                    }
                // The only case that reads no path and returns nothing from the Work call; the
                // caller always gets an empty string.
                case "set_separator":
                    {
                        await System.Threading.Tasks.Task.Run(async () =>
                        {
                            // The sentinel strings are not mapped to null here, so a value of NULL
                            // reaches the converter as text.
                            Work.Plgn_CSV.set_separator(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(args["separator"]));
                        });
                        return "";
                    }
                // Reflection here needs get_cell to have a single overload and a parameter named
                // exactly path. GetMethod throws on an ambiguous overload and returns null when no
                // method matches, and First throws when no parameter has that name. Renaming the
                // parameter therefore breaks this case at run time, not at compile time.
                // GetCustomAttribute returns null when the parameter lacks FilePathAttribute, and
                // that null is what the resolver then receives.
                case "get_cell":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            // Arguments are evaluated left to right, so the path is resolved and
                            // awaited before row and col are converted; if resolution throws, the
                            // ints are never read. The switch maps null, null!, NULL and None to
                            // null. A missing key also becomes null, because the indexer returns
                            // null for an absent name. For example, path=None, row=2, col=3 calls
                            // the resolver with null, then get_cell with its result, 2 and 3.
                            return Work.Plgn_CSV.get_cell(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.get_cell)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["row"]), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["col"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Reads only the path; any other keys in args are ignored.
                case "get_rows_count":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.get_rows_count(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.get_rows_count)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // The row index comes from the row key; Work.Plgn_CSV decides which range is valid
                // and what happens outside it.
                case "get_row":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.get_row(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.get_row)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["row"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // The new row arrives as one string under row_content, and the Work method decides
                // how that string becomes cells.
                case "add_row":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.add_row(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.add_row)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(args["row_content"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Reads the key rows_content, not row_content; a caller sending the single-row key
                // leaves this argument null.
                case "add_rows":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.add_rows(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.add_rows)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(args["rows_content"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Arguments are matched by position. Here the content comes before the index,
                // while change_row takes the index first, so each call must follow its own Work
                // signature.
                case "add_row_by_index":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.add_row_by_index(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.add_row_by_index)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(args["row_content"]), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["row"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Same shape as get_row: the path plus an int under row.
                case "remove_row":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.remove_row(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.remove_row)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["row"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // The rows to remove arrive as a single string under rows, not as an int, so their
                // format is parsed by the Work method.
                case "remove_rows":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.remove_rows(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.remove_rows)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(args["rows"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Takes the same path and row keys as remove_row; only the Work method differs.
                case "clear_row":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.clear_row(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.clear_row)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["row"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Index first, then content, the reverse of add_row_by_index. For example, row=4
                // and row_content=a,b pass 4 and then the text a,b.
                case "change_row":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.change_row(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.change_row)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["row"]), XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(args["row_content"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Reads only the path; whatever the Work method returns, however large, is turned
                // into one string by convert_to_string.
                case "get_all_rows":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.get_all_rows(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.get_all_rows)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // offset and limit are converted as ints and cols as a string, in that order. For
                // example, offset=10, limit=5 and a cols value pass 10, 5 and that text.
                case "get_rows":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.get_rows(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.get_rows)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["offset"]), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["limit"]), XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(args["cols"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // The row key is still read and converted before the call, after the path has been
                // resolved.
                case "get_cols_count":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            // The row is passed on, but the count is that of the widest row in
                            // the file, whichever row is given.
                            return Work.Plgn_CSV.get_cols_count(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.get_cols_count)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["row"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Reads the column index from col, the same key that get_cell uses for its column.
                case "get_col":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.get_col(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.get_col)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["col"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Index first, then the new column's text under col_content, matching the order of
                // the Work method's parameters.
                case "add_col":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.add_col(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.add_col)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["col"]), XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(args["col_content"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Takes the path and an int under col, like get_col.
                case "remove_col":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.remove_col(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.remove_col)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["col"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Same keys as remove_col; only the Work method differs.
                case "clear_col":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.clear_col(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.clear_col)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["col"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Takes only the path, resolved in the same way as in every other case.
                case "open":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.open(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.open)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Takes only the path, like open; no other key is read.
                case "close":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.close(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.close)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Reads only the path. Where the next row starts is kept by Work.Plgn_CSV, not by
                // this class, which holds no cursor of its own.
                case "get_next_row":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.get_next_row(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.get_next_row)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Reads the index from index_row, unlike the row key that the other row commands
                // use; a caller sending row leaves this argument null.
                case "go_to_row":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.go_to_row(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.go_to_row)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())), XHEPluginsCommon.StringObjectConverter.convert_from_string<int>(args["index_row"]));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Takes only the path; it stores nothing between calls, so any current position
                // lives in the Work class.
                case "get_current_row":
                    {
                        return await System.Threading.Tasks.Task.Run(async () =>
                        {
                            return Work.Plgn_CSV.get_current_row(XHEPluginsCommon.StringObjectConverter.convert_from_string<string>(await XHE.Plugin.Tools.FileTools.GetFullPathFromScriptFolder(args["path"] switch {"null" or "null!" or "NULL" or "None" => null, _ => args["path"]}, _Connector, typeof(Work.Plgn_CSV).GetMethod(nameof(Work.Plgn_CSV.get_current_row)).GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>())));
                        }).ContinueWith(x => XHEPluginsCommon.StringObjectConverter.convert_to_string(x.Result));
                    }
                // Unknown names return this text instead of throwing, so a caller has to compare
                // the result to tell a miss from a real answer. Matching is case-sensitive, so
                // GET_CELL lands here.
                default:
                    {
                        return "command not found";
                    }
            }
        }
    }
}
