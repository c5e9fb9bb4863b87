/*
 * Workflow activity that sends a path and a column number to Plgn_CSV.remove_col and returns the
 * bool from that call. It is MEF-exported as an Activity, and its designer name, category and
 * description come from localized resource keys. Both inputs are required arguments.
 */
namespace XHEActivity.Plgn.CSVPlugin.ColsCategory
{
    using System.Activities;
    using System.ComponentModel;
    using System.ComponentModel.Composition;

    using XHEPluginsCommon.Attributes;

    using Plgn_CSV_Object.Work;

    using Plgn_CSV_Object.Properties;

    /// <summary>
    /// Removes a col.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(RemoveCol))]
    [LocalizedCategory("ActivityCategory_Cols", typeof(RemoveCol))]
    [LocalizedDisplayName("ActivityDisplayName_RemoveCol", typeof(RemoveCol))]
    [LocalizedDescription("ActivityDescription_RemoveCol", typeof(RemoveCol))]
    public sealed class RemoveCol : CodeActivity<bool>
    {
        /// <summary>
        /// Path of the CSV file; it must be bound because it is marked RequiredArgument.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(RemoveCol))]
        [LocalizedCategory("Main", typeof(RemoveCol))]
        [LocalizedDisplayName("Path", typeof(RemoveCol))]
        [LocalizedDescription("Description_Path", typeof(RemoveCol))]
        [RequiredArgument]
        public InArgument<string> Path 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Indicates the col to remove.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(RemoveCol))]
        [LocalizedCategory("Main", typeof(RemoveCol))]
        [LocalizedDisplayName("Col", typeof(RemoveCol))]
        [LocalizedDescription("Description_Col", typeof(RemoveCol))]
        [RequiredArgument]
        public InArgument<int> Col
        {
            get;
            set;
        }

        /// <summary>
        /// Sets DisplayName to the plugin name and the RemoveCol resource text, separated by a
        /// colon.
        /// </summary>
        public RemoveCol()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_RemoveCol;
        }

        /// <summary>
        /// Reads Path before Col and returns remove_col's bool unchanged; exceptions are left to
        /// the workflow runtime.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_CSV.remove_col(Path.Get(context), Col.Get(context));
        }
    }
}
