/*
 * Workflow activity that reads one row of a CSV file by passing a path and a row number to
 * Plgn_CSV.get_row. It returns a string, taken unchanged from that call. It is exported through
 * MEF as an Activity in the Rows category, with both arguments required.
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
    /// Gets a row.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GetRow))]
    [LocalizedCategory("ActivityCategory_Rows", typeof(GetRow))]
    [LocalizedDisplayName("ActivityDisplayName_GetRow", typeof(GetRow))]
    [LocalizedDescription("ActivityDescription_GetRow", typeof(GetRow))]
    public sealed class GetRow : CodeActivity<string>
    {
        /// <summary>
        /// Path of the CSV file; RequiredArgument makes validation fail if it is not bound.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetRow))]
        [LocalizedCategory("Main", typeof(GetRow))]
        [LocalizedDisplayName("Path", typeof(GetRow))]
        [LocalizedDescription("Description_Path", typeof(GetRow))]
        [RequiredArgument]
        public InArgument<string> Path 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Indicates the row to get.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetRow))]
        [LocalizedCategory("Main", typeof(GetRow))]
        [LocalizedDisplayName("Row", typeof(GetRow))]
        [LocalizedDescription("Description_Row", typeof(GetRow))]
        [RequiredArgument]
        public InArgument<int> Row
        {
            get;
            set;
        }

        /// <summary>
        /// Default DisplayName is the plugin name and the GetRow resource joined by a colon.
        /// </summary>
        public GetRow()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_GetRow;
        }

        /// <summary>
        /// The row number is passed without range checks, so out-of-range handling rests entirely
        /// with get_row; its string becomes the Result.
        /// </summary>
        protected override string Execute(CodeActivityContext context)
        {
            return Plgn_CSV.get_row(Path.Get(context), Row.Get(context));
        }
    }
}
