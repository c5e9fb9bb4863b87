/*
 * Workflow activity that reads one column of a CSV file by passing a path and a column number to
 * Plgn_CSV.get_col. Its Result is a string, taken unchanged from that call. It is an MEF-exported
 * Activity in the Cols category, and its display name is composed from resources in the
 * constructor.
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
    /// Gets a col.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GetCol))]
    [LocalizedCategory("ActivityCategory_Cols", typeof(GetCol))]
    [LocalizedDisplayName("ActivityDisplayName_GetCol", typeof(GetCol))]
    [LocalizedDescription("ActivityDescription_GetCol", typeof(GetCol))]
    public sealed class GetCol : CodeActivity<string>
    {
        /// <summary>
        /// File path argument, required by workflow validation and passed first to get_col.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetCol))]
        [LocalizedCategory("Main", typeof(GetCol))]
        [LocalizedDisplayName("Path", typeof(GetCol))]
        [LocalizedDescription("Description_Path", typeof(GetCol))]
        [RequiredArgument]
        public InArgument<string> Path 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Indicates the col to get.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetCol))]
        [LocalizedCategory("Main", typeof(GetCol))]
        [LocalizedDisplayName("Col", typeof(GetCol))]
        [LocalizedDescription("Description_Col", typeof(GetCol))]
        [RequiredArgument]
        public InArgument<int> Col
        {
            get;
            set;
        }

        /// <summary>
        /// Joins the plugin name and the GetCol resource with a colon to form the default
        /// DisplayName.
        /// </summary>
        public GetCol()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_GetCol;
        }

        /// <summary>
        /// The string returned by get_col, whatever its value, becomes this activity's Result
        /// without further processing.
        /// </summary>
        protected override string Execute(CodeActivityContext context)
        {
            return Plgn_CSV.get_col(Path.Get(context), Col.Get(context));
        }
    }
}
