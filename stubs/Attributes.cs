// Stand-in for the attributes of the host program's plug-in SDK, which no registry serves. The
// host reads them when it lists commands and activities; the stand-in has no such listing.
namespace XHEPluginsCommon.Attributes
{
    using System;

    public class PluginAttribute : Attribute
    {
    }

    public class WorkClassAttribute : Attribute
    {
    }

    public class FilePathAttribute : Attribute
    {
        public FilePathAttribute(string filter = null, bool isFolder = false, bool mustExist = false)
        {
        }
    }

    public class CodeGenerationAttribute : Attribute
    {
        public CodeGenerationAttribute(string categoryName, string displayName, string description, bool isFolder, bool isInline)
        {
        }
    }

    public class LocalizedPluginDisplayNameAttribute : Attribute
    {
        public LocalizedPluginDisplayNameAttribute(string key, Type type)
        {
        }
    }

    public class LocalizedCategoryAttribute : Attribute
    {
        public LocalizedCategoryAttribute(string key, Type type)
        {
        }
    }

    public class LocalizedDisplayNameAttribute : Attribute
    {
        public LocalizedDisplayNameAttribute(string key, Type type)
        {
        }
    }

    public class LocalizedDescriptionAttribute : Attribute
    {
        public LocalizedDescriptionAttribute(string key, Type type)
        {
        }
    }
}
