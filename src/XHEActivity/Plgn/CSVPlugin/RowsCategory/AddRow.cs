/*
 * Workflow activity that appends a row of content to a CSV file through Plgn_CSV.add_row and
 * returns that call's bool. It takes a path and a single content string, both required, and is
 * exported through MEF as an Activity in the Rows category.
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
    /// Adds a new row with content in file.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(AddRow))]
    [LocalizedCategory("ActivityCategory_Rows", typeof(AddRow))]
    [LocalizedDisplayName("ActivityDisplayName_AddRow", typeof(AddRow))]
    [LocalizedDescription("ActivityDescription_AddRow", typeof(AddRow))]
    public sealed class AddRow : CodeActivity<bool>
    {
        /// <summary>
        /// File path given to add_row; validation reports an error if it is left unbound.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddRow))]
        [LocalizedCategory("Main", typeof(AddRow))]
        [LocalizedDisplayName("Path", typeof(AddRow))]
        [LocalizedDescription("Description_Path", typeof(AddRow))]
        [RequiredArgument]
        public InArgument<string> Path 
        { 
            get;
            set; 
        }

        /// <summary>
        /// The row content.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddRow))]
        [LocalizedCategory("Main", typeof(AddRow))]
        [LocalizedDisplayName("RowContent", typeof(AddRow))]
        [LocalizedDescription("Description_RowContent", typeof(AddRow))]
        [RequiredArgument]
        public InArgument<string> RowContent
        {
            get;
            set;
        }

        /// <summary>
        /// The default name joins the plugin name and the AddRow resource with a colon.
        /// </summary>
        public AddRow()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_AddRow;
        }

        /// <summary>
        /// RowContent is passed as one string, exactly as bound, with no splitting or quoting here;
        /// add_row's bool becomes the Result.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_CSV.add_row(Path.Get(context), RowContent.Get(context));
        }
    }
}
