/*
 * Workflow activity that returns an int count from Plgn_CSV.get_cols_count for a file path and a
 * row number. It differs from the other column activities in that its number argument is Row
 * rather than Col, and Row carries no RequiredArgument attribute. It is exported through MEF as an
 * Activity in the Cols category.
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
    /// Returns the number of cols with the number of the row.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(GetColsCount))]
    [LocalizedCategory("ActivityCategory_Cols", typeof(GetColsCount))]
    [LocalizedDisplayName("ActivityDisplayName_GetColsCount", typeof(GetColsCount))]
    [LocalizedDescription("ActivityDescription_GetColsCount", typeof(GetColsCount))]
    public sealed class GetColsCount : CodeActivity<int>
    {
        /// <summary>
        /// File path argument; unlike Row, it is marked RequiredArgument, so validation fails when
        /// it is unbound.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetColsCount))]
        [LocalizedCategory("Main", typeof(GetColsCount))]
        [LocalizedDisplayName("Path", typeof(GetColsCount))]
        [LocalizedDescription("Description_Path", typeof(GetColsCount))]
        [RequiredArgument]
        public InArgument<string> Path 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Indicates the row whose cols are counted.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(GetColsCount))]
        [LocalizedCategory("Main", typeof(GetColsCount))]
        [LocalizedDisplayName("Row", typeof(GetColsCount))]
        [LocalizedDescription("Description_Row", typeof(GetColsCount))]
        public InArgument<int> Row
        {
            get;
            set;
        }

        /// <summary>
        /// Default DisplayName has the form plugin name, colon, GetColsCount resource text.
        /// </summary>
        public GetColsCount()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_GetColsCount;
        }

        /// <summary>
        /// Both values are read at execution time and handed to get_cols_count; the int it returns
        /// is the Result as is.
        /// </summary>
        protected override int Execute(CodeActivityContext context)
        {
            return Plgn_CSV.get_cols_count(Path.Get(context), Row.Get(context));
        }
    }
}
