/*
 * Deletes one row from a CSV file as a workflow step. The required Path and Row arguments are
 * evaluated when the activity runs and passed to Plgn_CSV.remove_row. The bool it returns becomes
 * the Result.
 */
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.CSVPlugin.RowsCategory {
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(RemoveRow))]
	[LocalizedCategory("ActivityCategory_Rows", typeof(RemoveRow))]
	[LocalizedDisplayName("ActivityDisplayName_RemoveRow", typeof(RemoveRow))]
	[LocalizedDescription("ActivityDescription_RemoveRow", typeof(RemoveRow))]
    public sealed class RemoveRow : CodeActivity<bool> {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(RemoveRow))]
		[LocalizedCategory("Main", typeof(RemoveRow))]
		[LocalizedDisplayName("Path", typeof(RemoveRow))]
		[LocalizedDescription("Description_Path", typeof(RemoveRow))]
		[RequiredArgument]
		public InArgument<string> Path { get; set; }
		
        [LocalizedPluginDisplayName("plugin_display_name", typeof(RemoveRow))]
		[LocalizedCategory("Main", typeof(RemoveRow))]
		[LocalizedDisplayName("Row", typeof(RemoveRow))]
		[LocalizedDescription("Description_Row", typeof(RemoveRow))]
		[RequiredArgument]
		public InArgument<int> Row { get; set; }
		
		/// <summary>
		/// DisplayName is the plugin name, a colon, then this activity's name.
		/// </summary>
		public RemoveRow () {
			DisplayName = Plgn_CSV_Object.Properties.Resources.plugin_display_name + ":" + Plgn_CSV_Object.Properties.Resources.ActivityDisplayName_RemoveRow;
		}
		
		/// <summary>
		/// The path comes first and the row index second. The index is forwarded without any range
		/// check in this class.
		/// </summary>
		protected override bool Execute(CodeActivityContext context) {		
			return Plgn_CSV_Object.Work.Plgn_CSV.remove_row(Path.Get(context), Row.Get(context));
		}
	}
}
