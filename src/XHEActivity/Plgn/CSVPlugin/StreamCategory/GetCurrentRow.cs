/*
 * Workflow activity in the Stream category that returns the string produced by
 * Plgn_CSV.get_current_row for a file path. Like the other stream activities, it uses only the
 * path string as input, so calls are tied together by passing the same path.
 */
namespace XHEActivity.Plgn.CSVPlugin.StreamCategory
{
    using System.Activities;
    using System.ComponentModel;
    using System.ComponentModel.Composition;

    using XHEPluginsCommon.Attributes;

    using Plgn_CSV_Object.Work;

    using Plgn_CSV_Object.Properties;

    /// <summary>
    /// Gets current row.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GetCurrentRow))]
    [LocalizedCategory("ActivityCategory_Stream", typeof(GetCurrentRow))]
    [LocalizedDisplayName("ActivityDisplayName_GetCurrentRow", typeof(GetCurrentRow))]
    [LocalizedDescription("ActivityDescription_GetCurrentRow", typeof(GetCurrentRow))]
    public sealed class GetCurrentRow : CodeActivity<string>
    {
        /// <summary>
        /// Required file path; it is the only value given to get_current_row.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetCurrentRow))]
        [LocalizedCategory("Main", typeof(GetCurrentRow))]
        [LocalizedDisplayName("Path", typeof(GetCurrentRow))]
        [LocalizedDescription("Description_Path", typeof(GetCurrentRow))]
        [RequiredArgument]
        public InArgument<string> Path 
        { 
            get;
            set; 
        }

        /// <summary>
        /// The display name joins the plugin name and the GetCurrentRow resource with a colon.
        /// </summary>
        public GetCurrentRow()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_GetCurrentRow;
        }

        /// <summary>
        /// Returns get_current_row's string as the Result; this activity stores no state of its own
        /// between runs.
        /// </summary>
        protected override string Execute(CodeActivityContext context)
        {
            return Plgn_CSV.get_current_row(Path.Get(context));
        }
    }
}
