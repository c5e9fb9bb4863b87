/*
 * Workflow activity in the Stream category that passes a file path and a row index to
 * Plgn_CSV.go_to_row and returns that call's bool. Both arguments are required, and the activity
 * is MEF-exported with its labels taken from localized resource keys.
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
    /// Go to row line.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GoToRow))]
    [LocalizedCategory("ActivityCategory_Stream", typeof(GoToRow))]
    [LocalizedDisplayName("ActivityDisplayName_GoToRow", typeof(GoToRow))]
    [LocalizedDescription("ActivityDescription_GoToRow", typeof(GoToRow))]
    public sealed class GoToRow : CodeActivity<bool>
    {
        /// <summary>
        /// File path argument; validation reports an error if it is left unbound.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GoToRow))]
        [LocalizedCategory("Main", typeof(GoToRow))]
        [LocalizedDisplayName("Path", typeof(GoToRow))]
        [LocalizedDescription("Description_Path", typeof(GoToRow))]
        [RequiredArgument]
        public InArgument<string> Path 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Indicates which row will go to.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GoToRow))]
        [LocalizedCategory("Main", typeof(GoToRow))]
        [LocalizedDisplayName("IndexRow", typeof(GoToRow))]
        [LocalizedDescription("Description_IndexRow", typeof(GoToRow))]
        [RequiredArgument]
        public InArgument<int> IndexRow
        {
            get;
            set;
        }

        /// <summary>
        /// The default name joins the plugin name and the GoToRow resource text with a colon.
        /// </summary>
        public GoToRow()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_GoToRow;
        }

        /// <summary>
        /// Reads Path and then IndexRow, and returns go_to_row's bool as the Result without
        /// catching exceptions.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_CSV.go_to_row(Path.Get(context), IndexRow.Get(context));
        }
    }
}
