/*
 * Reads a selection of rows from a CSV file as one string. Path is required, and Offset, Limit and
 * Cols are optional designer inputs. All four are evaluated in the running context and passed to
 * Plgn_CSV.get_rows. The string it returns becomes the activity's Result.
 */
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.CSVPlugin.RowsCategory {
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GetRows))]
	[LocalizedCategory("ActivityCategory_Rows", typeof(GetRows))]
	[LocalizedDisplayName("ActivityDisplayName_GetRows", typeof(GetRows))]
	[LocalizedDescription("ActivityDescription_GetRows", typeof(GetRows))]
    public sealed class GetRows : CodeActivity<string> {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetRows))]
		[LocalizedCategory("Main", typeof(GetRows))]
		[LocalizedDisplayName("Path", typeof(GetRows))]
		[LocalizedDescription("Description_Path", typeof(GetRows))]
		[RequiredArgument]
		public InArgument<string> Path { get; set; }
		
        /// <summary>
        /// Offset, Limit and Cols carry no RequiredArgument, so validation accepts the activity
        /// when they are left unbound.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetRows))]
		[LocalizedCategory("Main", typeof(GetRows))]
		[LocalizedDisplayName("Offset", typeof(GetRows))]
		[LocalizedDescription("Description_Offset", typeof(GetRows))]
		public InArgument<int> Offset { get; set; }
		
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetRows))]
		[LocalizedCategory("Main", typeof(GetRows))]
		[LocalizedDisplayName("Limit", typeof(GetRows))]
		[LocalizedDescription("Description_Limit", typeof(GetRows))]
		public InArgument<int> Limit { get; set; }
		
        /// <summary>
        /// The columns are given as one string, which get_rows interprets.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetRows))]
		[LocalizedCategory("Main", typeof(GetRows))]
		[LocalizedDisplayName("Cols", typeof(GetRows))]
		[LocalizedDescription("Description_Cols", typeof(GetRows))]
		public InArgument<string> Cols { get; set; }
		
		public GetRows () {
			DisplayName = Plgn_CSV_Object.Properties.Resources.plugin_display_name + ":" + Plgn_CSV_Object.Properties.Resources.ActivityDisplayName_GetRows;
		}
		
		protected override string Execute(CodeActivityContext context) {		
			// Offset and Limit are both int, so swapping them would compile; get_rows expects
			// path, offset, limit, cols in that order.
			return Plgn_CSV_Object.Work.Plgn_CSV.get_rows(Path.Get(context), Offset.Get(context), Limit.Get(context), Cols.Get(context));
		}
	}
}
