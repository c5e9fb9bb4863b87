/*
 * Hands a separator string to Plgn_CSV.set_separator as a workflow step that returns no value.
 * Unlike the row and cell activities in this plugin, it passes no file path, only the separator
 * text.
 */
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Composition;
using XHEPluginsCommon.Attributes;

namespace XHEActivity.Plgn.CSVPlugin.CommonCategory {
    [Export(typeof(Activity))]
	[LocalizedPluginDisplayName("plugin_display_name", typeof(SetSeparator))]
	[LocalizedCategory("ActivityCategory_Common", typeof(SetSeparator))]
	[LocalizedDisplayName("ActivityDisplayName_SetSeparator", typeof(SetSeparator))]
	[LocalizedDescription("ActivityDescription_SetSeparator", typeof(SetSeparator))]
    public sealed class SetSeparator : CodeActivity {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(SetSeparator))]
		[LocalizedCategory("Main", typeof(SetSeparator))]
		[LocalizedDisplayName("Separator", typeof(SetSeparator))]
		[LocalizedDescription("Description_Separator", typeof(SetSeparator))]
		[RequiredArgument]
		public InArgument<string> Separator { get; set; }
		
		/// <summary>
		/// Same DisplayName pattern as the other activities: plugin name, a colon, then this
		/// activity's name.
		/// </summary>
		public SetSeparator () {
			DisplayName = Plgn_CSV_Object.Properties.Resources.plugin_display_name + ":" + Plgn_CSV_Object.Properties.Resources.ActivityDisplayName_SetSeparator;
		}
		
		/// <summary>
		/// Separator is required, so an unbound argument fails validation; the evaluated string is
		/// forwarded unchanged.
		/// </summary>
		protected override void Execute(CodeActivityContext context) {		
			Plgn_CSV_Object.Work.Plgn_CSV.set_separator(Separator.Get(context));
		}
	}
}
