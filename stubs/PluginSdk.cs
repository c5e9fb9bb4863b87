// Stand-in for the host program's plug-in SDK, which no registry serves. It holds only the
// members that the plug-in calls; the script folder of the host is the current folder here.
namespace XHE.Plugin
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.Resources;
    using System.Threading.Tasks;
    using XHEPluginsCommon;
    using XHEPluginsCommon.ForTests;

    /// <summary>
    /// The host's connector; in the stand-in the debug pane is standard error.
    /// </summary>
    public class Connector
    {
        public void AddErrorToDebugPane(string message)
        {
            System.Console.Error.WriteLine(message);
        }
    }

    public abstract class PluginBase
    {
        public static Connector _Connector;

        private readonly TestContentItem[] _testContentItems;

        protected PluginBase(ResourceManager resourceManager, TestContentItem[] testContentItems)
        {
            _testContentItems = testContentItems;
        }

        public abstract ICollection<PluginCommandInfo> Commands { get; }

        public virtual int PluginContentFlags { get { return 0; } }

        public abstract string GetFullName(string language);

        public abstract Task<string> RunCommand(string command, NameValueCollection args);

        /// <summary>
        /// Writes each test content item into the script folder.
        /// </summary>
        protected Task InitTest()
        {
            foreach (var item in _testContentItems)
            {
                File.WriteAllText(item.FileName, item.Content);
            }

            return Task.CompletedTask;
        }
    }
}

namespace XHE.Plugin.Tools
{
    using System.IO;
    using System.Threading.Tasks;
    using XHEPluginsCommon.Attributes;

    public static class FileTools
    {
        /// <summary>
        /// A relative path resolves against the script folder; null and empty paths stay as they are.
        /// </summary>
        public static Task<string> GetFullPathFromScriptFolder(string path, Connector connector, FilePathAttribute attribute)
        {
            return Task.FromResult(string.IsNullOrEmpty(path) ? path : Path.GetFullPath(path));
        }
    }
}

namespace XHEPluginsCommon
{
    using System;
    using System.Globalization;

    public class PluginCommandInfo
    {
        public PluginCommandInfo(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// Script text to typed values and back, with the invariant culture.
    /// </summary>
    public static class StringObjectConverter
    {
        public static T convert_from_string<T>(string value)
        {
            return value == null ? default : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public static string convert_to_string<T>(T value)
        {
            return value is bool flag ? (flag ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}

namespace XHEPluginsCommon.ForTests
{
    public class TestContentItem
    {
        public TestContentItem(string fileName, string content)
        {
            FileName = fileName;
            Content = content;
        }

        public string FileName { get; }

        public string Content { get; }
    }

    public static class TestContentItemFactory
    {
        public static TestContentItem CreateCSVItem(string fileName)
        {
            return new TestContentItem(fileName, "name;age;city\nAnn;30;Oslo\nBob;25;Rome\nCid;41;Lima\n");
        }
    }
}
