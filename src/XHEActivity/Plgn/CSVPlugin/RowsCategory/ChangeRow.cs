/*
 * Replaces the content of one row in a CSV file as a workflow step. Path, Row and RowContent are
 * evaluated in the running context and passed to Plgn_CSV.change_row. Its bool return becomes the
 * activity's Result. All three arguments are required.
 */
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.CSVPlugin.RowsCategory {
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(ChangeRow))]
	[LocalizedCategory("ActivityCategory_Rows", typeof(ChangeRow))]
	[LocalizedDisplayName("ActivityDisplayName_ChangeRow", typeof(ChangeRow))]
	[LocalizedDescription("ActivityDescription_ChangeRow", typeof(ChangeRow))]
    public sealed class ChangeRow : CodeActivity<bool> {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(ChangeRow))]
		[LocalizedCategory("Main", typeof(ChangeRow))]
		[LocalizedDisplayName("Path", typeof(ChangeRow))]
		[LocalizedDescription("Description_Path", typeof(ChangeRow))]
		[RequiredArgument]
		public InArgument<string> Path { get; set; }
		
        [LocalizedPluginDisplayName("plugin_display_name", typeof(ChangeRow))]
		[LocalizedCategory("Main", typeof(ChangeRow))]
		[LocalizedDisplayName("Row", typeof(ChangeRow))]
		[LocalizedDescription("Description_Row", typeof(ChangeRow))]
		[RequiredArgument]
		public InArgument<int> Row { get; set; }
		
        [LocalizedPluginDisplayName("plugin_display_name", typeof(ChangeRow))]
		[LocalizedCategory("Main", typeof(ChangeRow))]
		[LocalizedDisplayName("RowContent", typeof(ChangeRow))]
		[LocalizedDescription("Description_RowContent", typeof(ChangeRow))]
		[RequiredArgument]
		public InArgument<string> RowContent { get; set; }
		
		/// <summary>
		/// DisplayName is the plugin name, a colon, then this activity's name.
		/// </summary>
		public ChangeRow () {
			DisplayName = Plgn_CSV_Object.Properties.Resources.plugin_display_name + ":" + Plgn_CSV_Object.Properties.Resources.ActivityDisplayName_ChangeRow;
		}
		
		/// <summary>
		/// Order is path, row, content. Row is int and RowContent is string, so putting them in the
		/// wrong order would not compile.
		/// </summary>
		protected override bool Execute(CodeActivityContext context) {		
			return Plgn_CSV_Object.Work.Plgn_CSV.change_row(Path.Get(context), Row.Get(context), RowContent.Get(context));
		}
	}
}
