/*
 * Reads one cell of a CSV file as a workflow step. When the activity runs, the Path, Row and Col
 * arguments are evaluated in the current context and passed to Plgn_CSV.get_cell, and the string
 * it returns becomes the activity's Result. The Export attribute lets a MEF container that imports
 * Activity find this type. All three arguments are required, so validation rejects the activity
 * before it runs if any is unbound.
 */
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.CSVPlugin.CellsCategory {
    /// <summary>
    /// The Localized attributes pair resource keys with this type to give the designer its plugin
    /// name, category, title and description.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GetCell))]
	[LocalizedCategory("ActivityCategory_Cells", typeof(GetCell))]
	[LocalizedDisplayName("ActivityDisplayName_GetCell", typeof(GetCell))]
	[LocalizedDescription("ActivityDescription_GetCell", typeof(GetCell))]
    public sealed class GetCell : CodeActivity<string> {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetCell))]
		[LocalizedCategory("Main", typeof(GetCell))]
		[LocalizedDisplayName("Path", typeof(GetCell))]
		[LocalizedDescription("Description_Path", typeof(GetCell))]
		[RequiredArgument]
		public InArgument<string> Path { get; set; }
		
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetCell))]
		[LocalizedCategory("Main", typeof(GetCell))]
		[LocalizedDisplayName("Row", typeof(GetCell))]
		[LocalizedDescription("Description_Row", typeof(GetCell))]
		[RequiredArgument]
		public InArgument<int> Row { get; set; }
		
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetCell))]
		[LocalizedCategory("Main", typeof(GetCell))]
		[LocalizedDisplayName("Col", typeof(GetCell))]
		[LocalizedDescription("Description_Col", typeof(GetCell))]
		[RequiredArgument]
		public InArgument<int> Col { get; set; }
		
		/// <summary>
		/// Default DisplayName is the plugin name, a colon, then the activity name; with resources
		/// "P" and "G" it reads "P:G".
		/// </summary>
		public GetCell () {
			DisplayName = Plgn_CSV_Object.Properties.Resources.plugin_display_name + ":" + Plgn_CSV_Object.Properties.Resources.ActivityDisplayName_GetCell;
		}
		
		/// <summary>
		/// Row and Col are both int, so swapping them still compiles; get_cell expects path, row,
		/// col in that order.
		/// </summary>
		protected override string Execute(CodeActivityContext context) {		
			return Plgn_CSV_Object.Work.Plgn_CSV.get_cell(Path.Get(context), Row.Get(context), Col.Get(context));
		}
	}
}
