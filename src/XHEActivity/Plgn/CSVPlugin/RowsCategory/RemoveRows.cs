/*
 * Deletes several rows from a CSV file in one workflow step. The required Path and Rows arguments
 * are both strings, evaluated in the running context and passed to Plgn_CSV.remove_rows. The bool
 * it returns becomes the Result.
 */
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.CSVPlugin.RowsCategory {
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(RemoveRows))]
	[LocalizedCategory("ActivityCategory_Rows", typeof(RemoveRows))]
	[LocalizedDisplayName("ActivityDisplayName_RemoveRows", typeof(RemoveRows))]
	[LocalizedDescription("ActivityDescription_RemoveRows", typeof(RemoveRows))]
    public sealed class RemoveRows : CodeActivity<bool> {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(RemoveRows))]
		[LocalizedCategory("Main", typeof(RemoveRows))]
		[LocalizedDisplayName("Path", typeof(RemoveRows))]
		[LocalizedDescription("Description_Path", typeof(RemoveRows))]
		[RequiredArgument]
		public InArgument<string> Path { get; set; }
		
        /// <summary>
        /// Unlike RemoveRow's int index, Rows is a single string that names several rows;
        /// remove_rows parses it.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(RemoveRows))]
		[LocalizedCategory("Main", typeof(RemoveRows))]
		[LocalizedDisplayName("Rows", typeof(RemoveRows))]
		[LocalizedDescription("Description_Rows", typeof(RemoveRows))]
		[RequiredArgument]
		public InArgument<string> Rows { get; set; }
		
		public RemoveRows () {
			DisplayName = Plgn_CSV_Object.Properties.Resources.plugin_display_name + ":" + Plgn_CSV_Object.Properties.Resources.ActivityDisplayName_RemoveRows;
		}
		
		/// <summary>
		/// Both values are forwarded as evaluated, with no parsing or checking in this class.
		/// </summary>
		protected override bool Execute(CodeActivityContext context) {		
			return Plgn_CSV_Object.Work.Plgn_CSV.remove_rows(Path.Get(context), Rows.Get(context));
		}
	}
}
