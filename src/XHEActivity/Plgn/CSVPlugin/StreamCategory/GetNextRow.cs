/*
 * Workflow activity in the Stream category that returns the string from Plgn_CSV.get_next_row for
 * a file path. It is MEF-exported as an Activity and keeps no fields besides its path argument, so
 * any notion of position lives outside this class.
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
    /// Gets the next row of the CSV file.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GetNextRow))]
    [LocalizedCategory("ActivityCategory_Stream", typeof(GetNextRow))]
    [LocalizedDisplayName("ActivityDisplayName_GetNextRow", typeof(GetNextRow))]
    [LocalizedDescription("ActivityDescription_GetNextRow", typeof(GetNextRow))]
    public sealed class GetNextRow : CodeActivity<string>
    {
        /// <summary>
        /// Required file path, passed as the sole argument to get_next_row.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetNextRow))]
        [LocalizedCategory("Main", typeof(GetNextRow))]
        [LocalizedDisplayName("Path", typeof(GetNextRow))]
        [LocalizedDescription("Description_Path", typeof(GetNextRow))]
        [RequiredArgument]
        public InArgument<string> Path 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Sets DisplayName to the plugin name, a colon and the GetNextRow resource text.
        /// </summary>
        public GetNextRow()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_GetNextRow;
        }

        /// <summary>
        /// Each execution makes one get_next_row call and returns its string unchanged.
        /// </summary>
        protected override string Execute(CodeActivityContext context)
        {
            return Plgn_CSV.get_next_row(Path.Get(context));
        }
    }
}
