/*
 * Returns the rows of a CSV file as one string. The required Path argument is evaluated when the
 * activity runs and passed to Plgn_CSV.get_all_rows. The string it returns becomes the activity's
 * Result.
 */
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.CSVPlugin.RowsCategory {
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GetAllRows))]
	[LocalizedCategory("ActivityCategory_Rows", typeof(GetAllRows))]
	[LocalizedDisplayName("ActivityDisplayName_GetAllRows", typeof(GetAllRows))]
	[LocalizedDescription("ActivityDescription_GetAllRows", typeof(GetAllRows))]
    public sealed class GetAllRows : CodeActivity<string> {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetAllRows))]
		[LocalizedCategory("Main", typeof(GetAllRows))]
		[LocalizedDisplayName("Path", typeof(GetAllRows))]
		[LocalizedDescription("Description_Path", typeof(GetAllRows))]
		[RequiredArgument]
		public InArgument<string> Path { get; set; }
		
		/// <summary>
		/// DisplayName is the plugin name, a colon, then this activity's name.
		/// </summary>
		public GetAllRows () {
			DisplayName = Plgn_CSV_Object.Properties.Resources.plugin_display_name + ":" + Plgn_CSV_Object.Properties.Resources.ActivityDisplayName_GetAllRows;
		}
		
		/// <summary>
		/// Only the path is passed; this call has no offset, limit or column selection.
		/// </summary>
		protected override string Execute(CodeActivityContext context) {		
			return Plgn_CSV_Object.Work.Plgn_CSV.get_all_rows(Path.Get(context));
		}
	}
}
