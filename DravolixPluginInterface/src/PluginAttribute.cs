using System;

namespace DravolixPluginInterface
{
    /// <summary>
    /// Plugin Attribute Type
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginAttribute : Attribute
    {
        /// <summary>
        /// Allowed on classes only and once per class. Inherited keeps its default, so the
        /// Utilities lookups also find it on derived classes.
        /// </summary>
        PluginType _Type;
        /// <summary>
        /// Initialize class
        /// </summary>
        /// <param name="T">Plugin Type</param>
        public PluginAttribute(PluginType T)
        {
            _Type = T;
        }

        /// <summary>
        /// Get Plugin Type
        /// </summary>
        public PluginType Type
        {
            get
            {
                return _Type;
            }
        }
    }
}
