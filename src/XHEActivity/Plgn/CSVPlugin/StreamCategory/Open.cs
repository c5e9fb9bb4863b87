/*
 * Workflow activity in the Stream category that passes a file path to Plgn_CSV.open and returns
 * the resulting bool. It is exported through MEF as an Activity, and the required path is its only
 * input.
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
    /// Opens a CSV file.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(Open))]
    [LocalizedCategory("ActivityCategory_Stream", typeof(Open))]
    [LocalizedDisplayName("ActivityDisplayName_Open", typeof(Open))]
    [LocalizedDescription("ActivityDescription_Open", typeof(Open))]
    public sealed class Open : CodeActivity<bool>
    {
        /// <summary>
        /// Path of the CSV file to open; it must be bound for validation to pass.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Open))]
        [LocalizedCategory("Main", typeof(Open))]
        [LocalizedDisplayName("Path", typeof(Open))]
        [LocalizedDescription("Description_Path", typeof(Open))]
        [RequiredArgument]
        public InArgument<string> Path
        {
            get;
            set;
        }

        /// <summary>
        /// Sets DisplayName to the plugin name and the Open resource text, joined by a colon.
        /// </summary>
        public Open()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_Open;
        }

        /// <summary>
        /// this.Path refers to the same property as Path in the other activities; open's bool is
        /// returned unchanged.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_CSV.open(this.Path.Get(context));
        }
    }
}
