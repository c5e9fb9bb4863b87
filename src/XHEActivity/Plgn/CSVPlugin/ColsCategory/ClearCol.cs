/*
 * Workflow activity that forwards a file path and a column number to Plgn_CSV.clear_col and
 * returns that call's bool as its Result. It is exported through MEF as an Activity and labelled
 * with the Cols category through localized resource keys, like the other column activities.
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
    /// Clears a col from the file.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(ClearCol))]
    [LocalizedCategory("ActivityCategory_Cols", typeof(ClearCol))]
    [LocalizedDisplayName("ActivityDisplayName_ClearCol", typeof(ClearCol))]
    [LocalizedDescription("ActivityDescription_ClearCol", typeof(ClearCol))]
    public sealed class ClearCol : CodeActivity<bool>
    {
        /// <summary>
        /// File path argument; as a RequiredArgument, it must be bound for the workflow to pass
        /// validation.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(ClearCol))]
        [LocalizedCategory("Main", typeof(ClearCol))]
        [LocalizedDisplayName("Path", typeof(ClearCol))]
        [LocalizedDescription("Description_Path", typeof(ClearCol))]
        [RequiredArgument]
        public InArgument<string> Path 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Indicates the col to clear.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(ClearCol))]
        [LocalizedCategory("Main", typeof(ClearCol))]
        [LocalizedDisplayName("Col", typeof(ClearCol))]
        [LocalizedDescription("Description_Col", typeof(ClearCol))]
        [RequiredArgument]
        public InArgument<int> Col
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the display name to the plugin name, a colon and the ClearCol resource text.
        /// </summary>
        public ClearCol()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_ClearCol;
        }

        /// <summary>
        /// Passes the values bound at this execution straight through; the bool is whatever
        /// clear_col returns, with no check or catch here.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_CSV.clear_col(Path.Get(context), Col.Get(context));
        }
    }
}
