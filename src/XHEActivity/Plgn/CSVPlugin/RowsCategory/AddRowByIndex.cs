/*
 * Inserts a row into a CSV file at a given index as a workflow step. Path, RowContent and Row are
 * read from the context and passed to Plgn_CSV.add_row_by_index. The bool it returns becomes the
 * Result, so a later step can branch on it. All three arguments are required.
 */
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.CSVPlugin.RowsCategory {
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(AddRowByIndex))]
	[LocalizedCategory("ActivityCategory_Rows", typeof(AddRowByIndex))]
	[LocalizedDisplayName("ActivityDisplayName_AddRowByIndex", typeof(AddRowByIndex))]
	[LocalizedDescription("ActivityDescription_AddRowByIndex", typeof(AddRowByIndex))]
    public sealed class AddRowByIndex : CodeActivity<bool> {

        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddRowByIndex))]
		[LocalizedCategory("Main", typeof(AddRowByIndex))]
		[LocalizedDisplayName("Path", typeof(AddRowByIndex))]
		[LocalizedDescription("Description_Path", typeof(AddRowByIndex))]
		[RequiredArgument]
		public InArgument<string> Path { get; set; }
		
        /// <summary>
        /// The whole row is one string; add_row_by_index decides how it splits into cells.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddRowByIndex))]
		[LocalizedCategory("Main", typeof(AddRowByIndex))]
		[LocalizedDisplayName("RowContent", typeof(AddRowByIndex))]
		[LocalizedDescription("Description_RowContent", typeof(AddRowByIndex))]
		[RequiredArgument]
		public InArgument<string> RowContent { get; set; }
		
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddRowByIndex))]
		[LocalizedCategory("Main", typeof(AddRowByIndex))]
		[LocalizedDisplayName("Row", typeof(AddRowByIndex))]
		[LocalizedDescription("Description_Row", typeof(AddRowByIndex))]
		[RequiredArgument]
		public InArgument<int> Row { get; set; }
		
		/// <summary>
		/// DisplayName is the plugin name, a colon, then this activity's name.
		/// </summary>
		public AddRowByIndex () {
			DisplayName = Plgn_CSV_Object.Properties.Resources.plugin_display_name + ":" + Plgn_CSV_Object.Properties.Resources.ActivityDisplayName_AddRowByIndex;
		}
		
		/// <summary>
		/// Here the content comes before the index, while change_row takes the index first; each
		/// call has to match its own method's parameter order.
		/// </summary>
		protected override bool Execute(CodeActivityContext context) {		
			return Plgn_CSV_Object.Work.Plgn_CSV.add_row_by_index(Path.Get(context), RowContent.Get(context), Row.Get(context));
		}
	}
}
