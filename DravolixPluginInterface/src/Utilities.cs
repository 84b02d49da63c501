using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;

namespace DravolixPluginInterface
{
    /// <summary>
    /// Plugin's Utilities Class
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Get Files that contains Plugins inside from a given folder
        /// </summary>
        /// <param name="folder">Folder Path</param>
        /// <returns>List of FileInfo</returns>
        public static List<FileInfo> GetPluginFileList(String folder)
        {
            // Returns an empty list, never null, when the folder is missing. Only files directly
            // inside the folder are checked, whatever their extension, and each one is loaded as
            // an assembly.
            List<FileInfo> ret_val = new List<FileInfo>();
            if (Directory.Exists(folder))
            {
                foreach (String file in Directory.GetFiles(folder))
                {
                    // Any exception other than BadImageFormatException thrown while checking one
                    // file ends the whole scan.
                    if (Utilities.FileContainsPlugins(file))
                    {
                        ret_val.Add(new FileInfo(file));
                    }
                }
            }
            return ret_val;
        }

        /// <summary>
        /// Get Files that contains Plugins inside from a given folder
        /// </summary>
        /// <param name="folder">Folder Path</param>
        /// <param name="pluginType">Plugin Type</param>
        /// <returns>List of FileInfo</returns>
        public static List<FileInfo> GetPluginFileList(String folder, PluginType pluginType)
        {
            // Same scan as above, but a file is kept only when one of its types carries a
            // PluginAttribute of the requested kind.
            List<FileInfo> ret_val = new List<FileInfo>();
            if (Directory.Exists(folder))
            {
                foreach (String file in Directory.GetFiles(folder))
                {
                    if (Utilities.FileContainsPlugins(file, pluginType))
                    {
                        ret_val.Add(new FileInfo(file));
                    }
                }
            }
            return ret_val;
        }

        /// <summary>
        /// Checks if file is a valid plugin assembly
        /// </summary>
        /// <param name="filename">Full Path filename</param>
        /// <returns>Returns true or false depends on result</returns>
        public static Boolean FileContainsPlugins(String filename)
        {
            List<String> m_Plugins = new List<String>();
            if (!File.Exists(filename))
            {
                return false;
            }
            // True when at least one type implements one of the plugin interfaces. PluginAttribute
            // is not looked at here.
            m_Plugins = Utilities.GetPlugins(filename);
            if (m_Plugins.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks if file is a valid plugin assembly
        /// </summary>
        /// <param name="filename">Full Path filename</param>
        /// <param name="pluginType">Plugin Type</param>
        /// <returns>Returns true or false depends on result</returns>
        public static Boolean FileContainsPlugins(String filename, PluginType pluginType)
        {
            List<String> m_Plugins = new List<String>();

            if (!File.Exists(filename))
            {
                return false;
            }
            m_Plugins = Utilities.GetPlugins(filename, pluginType);
            if (m_Plugins.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parse Assembly and check to see if there is any Plugins inside
        /// if true, then it returns a name list of Plugins
        /// NOTE: If an assembly has a Plugin then it will be added to the list
        /// </summary>
        /// <param name="filename">Fullpath filename</param>
        /// <returns>Name List of Plugins</returns>
        public static List<String> GetPlugins(String filename)
        {
            List<String> ret_val = new List<string>();
            Assembly m_Assembly;

            if (!File.Exists(filename))
            {
                return ret_val;
            }

            try
            {
                // LoadFile loads into the current AppDomain, and the assembly stays loaded for the
                // life of that domain after this method returns.
                m_Assembly = Assembly.LoadFile(filename);
                foreach (Type m_Type in m_Assembly.GetTypes())
                {
                    Type[] m_Interfaces = m_Type.GetInterfaces();
                    foreach (Type m_Interface in m_Interfaces)
                    {
                        // Interfaces are matched by simple name only, so a same-named interface
                        // from another namespace or another copy of this library also counts. A
                        // type that implements two of the three is added once for each, so its
                        // name appears twice.
                        if (m_Interface.Name == typeof(IDravolixPlugin).Name || 
                            m_Interface.Name == typeof(IDravolixPluginPerf).Name ||
                            m_Interface.Name == typeof(IDravolixPluginDriveList).Name
                            )
                        {
                            ret_val.Add(m_Type.FullName);
                        }
                    }
                }
            }
            catch (BadImageFormatException)
            {
                // not an assembly, so just pass it by
            }
            catch
            {
                // Other failures reach the caller, for example a type that GetTypes cannot load.
                throw;
            }

            m_Assembly = null;
            return ret_val;
        }

        /// <summary>
        /// Parse Assembly and check to see if there is any Plugins inside
        /// if true, then it returns a name list of Plugins
        /// NOTE: If an assembly has a Plugin then it will be added to the list
        /// </summary>
        /// <param name="filename">Fullpath filename</param>
        /// <param name="pluginType">Plugin Type</param>
        /// <returns>Name List of Plugins</returns>
        public static List<String> GetPlugins(String filename, PluginType pluginType)
        {
            List<String> ret_val = new List<string>();
            Assembly m_Assembly;

            if (!File.Exists(filename))
            {
                return ret_val;
            }

            try
            {
                m_Assembly = Assembly.LoadFile(filename);
                foreach (Type m_Type in m_Assembly.GetTypes())
                {
                    Type[] m_Interfaces = m_Type.GetInterfaces();
                    foreach (Type m_Interface in m_Interfaces)
                    {
                        if (m_Interface.Name == typeof(IDravolixPlugin).Name ||
                            m_Interface.Name == typeof(IDravolixPluginPerf).Name ||
                            m_Interface.Name == typeof(IDravolixPluginDriveList).Name
                            )
                        {
                            // Inherited attributes count, so a subclass of a marked class matches
                            // its base's kind. Types without the attribute are never returned,
                            // even when PluginType.Unknown is requested.
                            Object[] attrs = m_Type.GetCustomAttributes(typeof(PluginAttribute), true);
                            if (attrs.Length > 0)
                            {
                                foreach (PluginAttribute attr in attrs)
                                {
                                    if (attr.Type == pluginType)
                                    {
                                        ret_val.Add(m_Type.FullName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (BadImageFormatException)
            {
                // not an assembly, so just pass it by
            }
            catch
            {
                throw;
            }

            m_Assembly = null;
            return ret_val;
        }

        /// <summary>
        /// Get LibType from Plugin
        /// </summary>
        /// <param name="filename">Plugin Filename</param>
        /// <returns>Plugin Type</returns>
        /// <remarks>You need attribute to detect String (def -> Unknown)</remarks>
        public static PluginType TestTypePlugin(String filename)
        {
            if (!File.Exists(filename))
            {
                return PluginType.Unknown;
            }

            try
            {
                Assembly m_Assembly = Assembly.LoadFile(filename);
                foreach (Type m_Type in m_Assembly.GetTypes())
                {
                    Type[] m_Interfaces = m_Type.GetInterfaces();
                    foreach (Type m_Interface in m_Interfaces)
                    {
                        if (m_Interface.Name == typeof(IDravolixPlugin).Name ||
                            m_Interface.Name == typeof(IDravolixPluginPerf).Name ||
                            m_Interface.Name == typeof(IDravolixPluginDriveList).Name
                            )
                        {
                            Object[] attrs = m_Type.GetCustomAttributes(typeof(PluginAttribute), true);
                            if (attrs.Length > 0)
                            {
                                foreach (PluginAttribute attr in attrs)
                                {
                                    // The first marked plugin type, in GetTypes order, decides the
                                    // result. Other types in the same file are never looked at.
                                    return attr.Type;
                                }
                            }
                        }
                    }
                }
            }
            catch (BadImageFormatException)
            {
                // not an assembly, so just pass it by
            }
            catch
            {
                throw;
            }

            // Unknown also covers a missing file, a file that is not an assembly, and an assembly
            // whose plugin types carry no PluginAttribute.
            return PluginType.Unknown; 
        }

        /// <summary>
        /// Get an instance of a Plugin from given file and class
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <param name="className">Class Name</param>
        /// <returns>IDravolixPlugin</returns>
        public static IDravolixPlugin GetPlugin(String filename, String className)
        {
            if (!File.Exists(filename))
            {
                return null;
            }
            try
            {
                // className must be the full type name, as returned by GetPlugins, and the type
                // needs a public parameterless constructor.
                ObjectHandle m_Dll = Activator.CreateInstanceFrom(filename, className);
                // A type that does not implement IDravolixPlugin makes this cast throw
                // InvalidCastException instead of returning null.
                return (IDravolixPlugin)m_Dll.Unwrap();
            }
            catch (BadImageFormatException)
            {
                // not an assembly, so just pass it by
            }
            catch
            {
                throw;
            }
            return null;
        }

        /// <summary>
        /// Get an instance of a Plugin from given file and class
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <param name="className">Class Name</param>
        /// <returns>IDravolixPluginPerf</returns>
        public static IDravolixPluginPerf GetPluginPerf(String filename, String className)
        {
            if (!File.Exists(filename))
            {
                return null;
            }
            try
            {
                // Same rules as GetPlugin: a full type name, a public parameterless constructor,
                // and a cast that throws if IDravolixPluginPerf is not implemented.
                ObjectHandle m_Dll = Activator.CreateInstanceFrom(filename, className);
                return (IDravolixPluginPerf)m_Dll.Unwrap();
            }
            catch (BadImageFormatException)
            {
                // not an assembly, so just pass it by
            }
            catch
            {
                throw;
            }
            return null;
        }

        /// <summary>
        /// Get an instance of a Plugin from given file and class
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <param name="className">Class Name</param>
        /// <returns>IDravolixPluginDriveList</returns>
        public static IDravolixPluginDriveList GetPluginDriveList(String filename, String className)
        {
            if (!File.Exists(filename))
            {
                return null;
            }
            try
            {
                // Same rules as GetPlugin: a full type name, a public parameterless constructor,
                // and a cast that throws if IDravolixPluginDriveList is not implemented.
                ObjectHandle m_Dll = Activator.CreateInstanceFrom(filename, className);
                return (IDravolixPluginDriveList)m_Dll.Unwrap();
            }
            catch (BadImageFormatException)
            {
                // not an assembly, so just pass it by
            }
            catch
            {
                throw;
            }
            return null;
        }

        /// <summary>
        /// Get Application Folder
        /// </summary>
        /// <param name="folderName">Plugins folderName (ex. 'Plugins')</param>
        /// <returns>Application Absolute Path Plugin folder</returns>
        public static String GetPluginFolder(String folderName)
        {
            // A name that exists relative to the current working directory wins and is returned as
            // an absolute path. The application base directory is used only when that check fails.
            if (Directory.Exists(folderName))
            {
                String folder = Path.GetFullPath(folderName);
                return folder;
            }

            // If folderName is absolute, Path.Combine returns it unchanged, so the folder is
            // checked and created at that absolute path.
            String baseFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folderName);

            if (Directory.Exists(baseFolder))
            {
                return baseFolder;
            }

            try
            {
                Directory.CreateDirectory(baseFolder);
                return baseFolder;
            }
            catch
            {
                // Returns null, not an exception, when the folder cannot be created.
                return (null);
            }
        }

        /// <summary>
        /// Internal Progress Struct to Publish changes
        /// </summary>
        public struct Progress
        {
            /// <summary>
            /// There are no range checks. Current values may exceed the totals and totals may be
            /// zero, so a caller computing a percentage must guard the division. Example: item 3 of
            /// 12 gives 25 percent.
            /// </summary>
            private Int32 m_TotalTasks;
            private Int32 m_CurrentTask;
            private Int32 m_TotalItems;
            private Int32 m_CurrentItem;

            /// <summary>
            /// Initialize the struct
            /// </summary>
            /// <param name="currentItem">Current item</param>
            /// <param name="totalItems">Total item</param>
            /// <param name="currentTask">Current task</param>
            /// <param name="totalTasks">Total tasks</param>
            public Progress(Int32 currentItem, Int32 totalItems, Int32 currentTask, Int32 totalTasks)
            {
                m_CurrentItem = currentItem;
                m_TotalItems = totalItems;
                m_CurrentTask = currentTask;
                m_TotalTasks = totalTasks;
            }

            /// <summary>
            /// Get or Set the total tasks
            /// </summary>
            public Int32 TotalTasks
            {
                get { return m_TotalTasks; }
                set { m_TotalTasks = value; }
            }

            /// <summary>
            /// Get or Set the current task
            /// </summary>
            public Int32 CurrentTask
            {
                get { return m_CurrentTask; }
                set { m_CurrentTask = value; }
            }

            /// <summary>
            /// Get or Set the total items
            /// </summary>
            public Int32 TotalItems
            {
                get { return m_TotalItems; }
                set { m_TotalItems = value; }
            }

            /// <summary>
            /// Get or Set the current item
            /// </summary>
            public Int32 CurrentItem
            {
                get { return m_CurrentItem; }
                set { m_CurrentItem = value; }
            }
        }
    }
}
