/*
 * Workflow activity in the Stream category that passes a file path to Plgn_CSV.close and returns
 * the resulting bool. It is exported through MEF as an Activity, and the path is its only,
 * required argument.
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
    /// Closes a CSV file.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(Close))]
    [LocalizedCategory("ActivityCategory_Stream", typeof(Close))]
    [LocalizedDisplayName("ActivityDisplayName_Close", typeof(Close))]
    [LocalizedDescription("ActivityDescription_Close", typeof(Close))]
    public sealed class Close : CodeActivity<bool>
    {
        /// <summary>
        /// Path identifying the file to close; it must be bound to pass validation.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Close))]
        [LocalizedCategory("Main", typeof(Close))]
        [LocalizedDisplayName("Path", typeof(Close))]
        [LocalizedDescription("Description_Path", typeof(Close))]
        [RequiredArgument]
        public InArgument<string> Path 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Default DisplayName is formed from the plugin name and the Close resource, separated by
        /// a colon.
        /// </summary>
        public Close()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_Close;
        }

        /// <summary>
        /// Returns close's bool unchanged; exceptions are not caught here.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_CSV.close(Path.Get(context));
        }
    }
}
