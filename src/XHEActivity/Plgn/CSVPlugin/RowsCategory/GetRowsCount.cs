/*
 * Workflow activity that returns the int from Plgn_CSV.get_rows_count for a given file path. The
 * path is its only argument, and it is MEF-exported as an Activity in the Rows category.
 */
namespace XHEActivity.Plgn.CSVPlugin.RowsCategory
{
    using System.Activities;
    using System.ComponentModel;
    using System.ComponentModel.Composition;

    using XHEPluginsCommon.Attributes;

    using Plgn_CSV_Object.Work;

    using Plgn_CSV_Object.Properties;

    /// <summary>
    /// Returns the number of rows in CSV file.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GetRowsCount))]
    [LocalizedCategory("ActivityCategory_Rows", typeof(GetRowsCount))]
    [LocalizedDisplayName("ActivityDisplayName_GetRowsCount", typeof(GetRowsCount))]
    [LocalizedDescription("ActivityDescription_GetRowsCount", typeof(GetRowsCount))]
    public sealed class GetRowsCount : CodeActivity<int>
    {
        /// <summary>
        /// The only input; it is required, so validation rejects the activity when it is unbound.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetRowsCount))]
        [LocalizedCategory("Main", typeof(GetRowsCount))]
        [LocalizedDisplayName("Path", typeof(GetRowsCount))]
        [LocalizedDescription("Description_Path", typeof(GetRowsCount))]
        [RequiredArgument]
        public InArgument<string> Path 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Sets the shown name to the plugin name, a colon and the GetRowsCount resource text.
        /// </summary>
        public GetRowsCount()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_GetRowsCount;
        }

        /// <summary>
        /// Returns the count exactly as get_rows_count gives it, with no checking here.
        /// </summary>
        protected override int Execute(CodeActivityContext context)
        {
            return Plgn_CSV.get_rows_count(Path.Get(context));
        }
    }
}
