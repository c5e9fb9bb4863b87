/*
 * Exposes a CSV column insertion as a workflow activity that returns a bool. The MEF export as
 * Activity makes it discoverable to a host that composes Activity exports, and the Localized
 * attributes supply its plugin name, Cols category, display name and description. At run time
 * Execute reads the three bound arguments and passes them to Plgn_CSV.add_col, returning that
 * call's result unchanged.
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
    /// Adds a new col in file.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(AddCol))]
    [LocalizedCategory("ActivityCategory_Cols", typeof(AddCol))]
    [LocalizedDisplayName("ActivityDisplayName_AddCol", typeof(AddCol))]
    [LocalizedDescription("ActivityDescription_AddCol", typeof(AddCol))]
    public sealed class AddCol : CodeActivity<bool>
    {
        /// <summary>
        /// Path of the CSV file, given to add_col as its first argument; RequiredArgument makes
        /// workflow validation report an error if it is left unbound.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddCol))]
        [LocalizedCategory("Main", typeof(AddCol))]
        [LocalizedDisplayName("Path", typeof(AddCol))]
        [LocalizedDescription("Description_Path", typeof(AddCol))]
        [RequiredArgument]
        public InArgument<string> Path 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Indicates the col to put.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddCol))]
        [LocalizedCategory("Main", typeof(AddCol))]
        [LocalizedDisplayName("Col", typeof(AddCol))]
        [LocalizedDescription("Description_Col", typeof(AddCol))]
        [RequiredArgument]
        public InArgument<int> Col
        {
            get;
            set;
        }

        /// <summary>
        /// Content to insert in col.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(AddCol))]
        [LocalizedCategory("Main", typeof(AddCol))]
        [LocalizedDisplayName("ColContent", typeof(AddCol))]
        [LocalizedDescription("Description_ColContent", typeof(AddCol))]
        [RequiredArgument]
        public InArgument<string> ColContent
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the shown name from two resource strings joined by a colon, so resources "P" and
        /// "A" give "P:A"; a later assignment to DisplayName replaces it.
        /// </summary>
        public AddCol()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_AddCol;
        }

        /// <summary>
        /// Reads Path, Col and ColContent in that order, and the returned bool becomes the
        /// activity's Result; any exception from add_col is not caught here, so it reaches the
        /// workflow runtime.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_CSV.add_col(Path.Get(context), Col.Get(context), ColContent.Get(context));
        }
    }
}
