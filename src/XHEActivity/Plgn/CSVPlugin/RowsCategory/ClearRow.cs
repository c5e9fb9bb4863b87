/*
 * Clears one row of a CSV file as a workflow step. The required Path and Row arguments are
 * evaluated when the activity runs and passed to Plgn_CSV.clear_row. The bool it returns becomes
 * the Result that later steps can test.
 */
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.CSVPlugin.RowsCategory {
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(ClearRow))]
	[LocalizedCategory("ActivityCategory_Rows", typeof(ClearRow))]
	[LocalizedDisplayName("ActivityDisplayName_ClearRow", typeof(ClearRow))]
	[LocalizedDescription("ActivityDescription_ClearRow", typeof(ClearRow))]
    public sealed class ClearRow : CodeActivity<bool> {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(ClearRow))]
		[LocalizedCategory("Main", typeof(ClearRow))]
		[LocalizedDisplayName("Path", typeof(ClearRow))]
		[LocalizedDescription("Description_Path", typeof(ClearRow))]
		[RequiredArgument]
		public InArgument<string> Path { get; set; }
		
        [LocalizedPluginDisplayName("plugin_display_name", typeof(ClearRow))]
		[LocalizedCategory("Main", typeof(ClearRow))]
		[LocalizedDisplayName("Row", typeof(ClearRow))]
		[LocalizedDescription("Description_Row", typeof(ClearRow))]
		[RequiredArgument]
		public InArgument<int> Row { get; set; }
		
		/// <summary>
		/// DisplayName is the plugin name, a colon, then this activity's name.
		/// </summary>
		public ClearRow () {
			DisplayName = Plgn_CSV_Object.Properties.Resources.plugin_display_name + ":" + Plgn_CSV_Object.Properties.Resources.ActivityDisplayName_ClearRow;
		}
		
		/// <summary>
		/// Path goes first and the row index second, matching clear_row's parameters.
		/// </summary>
		protected override bool Execute(CodeActivityContext context) {		
			return Plgn_CSV_Object.Work.Plgn_CSV.clear_row(Path.Get(context), Row.Get(context));
		}
	}
}
