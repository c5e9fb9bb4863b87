/*
 * Workflow activity that passes a path and one string holding the content for several rows to
 * Plgn_CSV.add_rows, returning that call's bool. It is an MEF-exported Activity in the Rows
 * category, and both arguments are required.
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
    /// Adds some rows with content in file.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(AddRows))]
    [LocalizedCategory("ActivityCategory_Rows", typeof(AddRows))]
    [LocalizedDisplayName("ActivityDisplayName_AddRows", typeof(AddRows))]
    [LocalizedDescription("ActivityDescription_AddRows", typeof(AddRows))]
    public sealed class AddRows : CodeActivity<bool>
    {
        /// <summary>
        /// File path argument, required and passed first to add_rows.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddRows))]
        [LocalizedCategory("Main", typeof(AddRows))]
        [LocalizedDisplayName("Path", typeof(AddRows))]
        [LocalizedDescription("Description_Path", typeof(AddRows))]
        [RequiredArgument]
        public InArgument<string> Path 
        { 
            get;
            set; 
        }

        /// <summary>
        /// All the rows content.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddRows))]
        [LocalizedCategory("Main", typeof(AddRows))]
        [LocalizedDisplayName("RowsContent", typeof(AddRows))]
        [LocalizedDescription("Description_RowsContent", typeof(AddRows))]
        [RequiredArgument]
        public InArgument<string> RowsContent
        {
            get;
            set;
        }

        /// <summary>
        /// Composes DisplayName as the plugin name, a colon and the AddRows resource text.
        /// </summary>
        public AddRows()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_AddRows;
        }

        /// <summary>
        /// RowsContent goes through as a single string; this activity does not split it into rows,
        /// and add_rows's result is returned as is.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_CSV.add_rows(Path.Get(context), RowsContent.Get(context));
        }
    }
}
