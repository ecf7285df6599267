// Stand-in for Odin Inspector's attributes (namespace Sirenix.OdinInspector): inspector-only markers, no behaviour at run time.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class ShowInInspectorAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class ReadOnlyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class TabGroupAttribute : Attribute
    {
        public string GroupId;
        public string TabName;

        public TabGroupAttribute(string group, string tab)
        {
            GroupId = group;
            TabName = tab;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class TitleAttribute : Attribute
    {
        public string Title;

        public TitleAttribute(string title) => Title = title;
    }

    public enum InfoMessageType { None, Info, Warning, Error }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class InfoBoxAttribute : Attribute
    {
        public string Message;
        public InfoMessageType InfoMessageType;

        public InfoBoxAttribute(string message, InfoMessageType infoMessageType = InfoMessageType.Info)
        {
            Message = message;
            InfoMessageType = infoMessageType;
        }
    }
}
