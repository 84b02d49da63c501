namespace DravolixPluginInterface.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DravolixPluginInterface.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Msg_FileContainsPlugins_Checking {
            get {
                return ResourceManager.GetString("Msg_FileContainsPlugins_Checking", resourceCulture);
            }
        }
        
        internal static string Msg_FileContainsPlugins_Checking1 {
            get {
                return ResourceManager.GetString("Msg_FileContainsPlugins_Checking1", resourceCulture);
            }
        }
        
        internal static string Msg_FileContainsPlugins_Count {
            get {
                return ResourceManager.GetString("Msg_FileContainsPlugins_Count", resourceCulture);
            }
        }
        
        internal static string Msg_FileContainsPlugins_Count1 {
            get {
                return ResourceManager.GetString("Msg_FileContainsPlugins_Count1", resourceCulture);
            }
        }
        
        internal static string Msg_FileDoesNotExists {
            get {
                return ResourceManager.GetString("Msg_FileDoesNotExists", resourceCulture);
            }
        }
        
        internal static string Msg_FolderDoesNotExists {
            get {
                return ResourceManager.GetString("Msg_FolderDoesNotExists", resourceCulture);
            }
        }
        
        internal static string Msg_GetPlugin_Checking {
            get {
                return ResourceManager.GetString("Msg_GetPlugin_Checking", resourceCulture);
            }
        }
        
        internal static string Msg_GetPluginFileList_Checking {
            get {
                return ResourceManager.GetString("Msg_GetPluginFileList_Checking", resourceCulture);
            }
        }
        
        internal static string Msg_GetPluginFileList_Checking1 {
            get {
                return ResourceManager.GetString("Msg_GetPluginFileList_Checking1", resourceCulture);
            }
        }
        
        internal static string Msg_GetPluginFileList_PluginCount {
            get {
                return ResourceManager.GetString("Msg_GetPluginFileList_PluginCount", resourceCulture);
            }
        }
        
        internal static string Msg_GetPluginFileList_PluginCount1 {
            get {
                return ResourceManager.GetString("Msg_GetPluginFileList_PluginCount1", resourceCulture);
            }
        }
        
        internal static string Msg_GetPluginFileList_PluginFound {
            get {
                return ResourceManager.GetString("Msg_GetPluginFileList_PluginFound", resourceCulture);
            }
        }
        
        internal static string Msg_GetPluginFileList_PluginFound1 {
            get {
                return ResourceManager.GetString("Msg_GetPluginFileList_PluginFound1", resourceCulture);
            }
        }
        
        internal static string Msg_GetPluginFolder_Checking {
            get {
                return ResourceManager.GetString("Msg_GetPluginFolder_Checking", resourceCulture);
            }
        }
        
        internal static string Msg_GetPluginFolder_Create {
            get {
                return ResourceManager.GetString("Msg_GetPluginFolder_Create", resourceCulture);
            }
        }
        
        internal static string Msg_GetPluginFolder_Exists {
            get {
                return ResourceManager.GetString("Msg_GetPluginFolder_Exists", resourceCulture);
            }
        }
        
        internal static string Msg_GetPluginFolder_Fail {
            get {
                return ResourceManager.GetString("Msg_GetPluginFolder_Fail", resourceCulture);
            }
        }
        
        internal static string Msg_GetPlugins_Checking {
            get {
                return ResourceManager.GetString("Msg_GetPlugins_Checking", resourceCulture);
            }
        }
        
        internal static string Msg_GetPlugins_Checking1 {
            get {
                return ResourceManager.GetString("Msg_GetPlugins_Checking1", resourceCulture);
            }
        }
        
        internal static string Msg_GetPlugins_Count {
            get {
                return ResourceManager.GetString("Msg_GetPlugins_Count", resourceCulture);
            }
        }
        
        internal static string Msg_GetPlugins_Count1 {
            get {
                return ResourceManager.GetString("Msg_GetPlugins_Count1", resourceCulture);
            }
        }
        
        internal static string Msg_GetPlugins_FoundInterface {
            get {
                return ResourceManager.GetString("Msg_GetPlugins_FoundInterface", resourceCulture);
            }
        }
        
        internal static string Msg_GetPlugins_FoundInterface1 {
            get {
                return ResourceManager.GetString("Msg_GetPlugins_FoundInterface1", resourceCulture);
            }
        }
        
        internal static string Msg_GetPlugins_LoadFile {
            get {
                return ResourceManager.GetString("Msg_GetPlugins_LoadFile", resourceCulture);
            }
        }
        
        internal static string Msg_NotAValidAssembly {
            get {
                return ResourceManager.GetString("Msg_NotAValidAssembly", resourceCulture);
            }
        }
        
        internal static string Msg_ScheduleConfig_Ex_MissingAttribute {
            get {
                return ResourceManager.GetString("Msg_ScheduleConfig_Ex_MissingAttribute", resourceCulture);
            }
        }
        
        internal static string Msg_ScheduleConfig_Load {
            get {
                return ResourceManager.GetString("Msg_ScheduleConfig_Load", resourceCulture);
            }
        }
        
        internal static string Msg_ScheduleConfig_Load_Exception {
            get {
                return ResourceManager.GetString("Msg_ScheduleConfig_Load_Exception", resourceCulture);
            }
        }
        
        internal static string Msg_ScheduleConfig_Load_FoundCount {
            get {
                return ResourceManager.GetString("Msg_ScheduleConfig_Load_FoundCount", resourceCulture);
            }
        }
        
        internal static string Msg_ScheduleConfig_Load_Node {
            get {
                return ResourceManager.GetString("Msg_ScheduleConfig_Load_Node", resourceCulture);
            }
        }
        
        internal static string Msg_ScheduleConfig_Load_NodeType {
            get {
                return ResourceManager.GetString("Msg_ScheduleConfig_Load_NodeType", resourceCulture);
            }
        }
        
        internal static string Msg_ScheduleConfig_Load_SelectNode {
            get {
                return ResourceManager.GetString("Msg_ScheduleConfig_Load_SelectNode", resourceCulture);
            }
        }
    }
}
