using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DravolixPluginInterface
{
    /// <summary>
    /// Start Event Fired when the plugin start working
    /// </summary>
    /// <param name="sender">Plugin</param>
    /// <param name="e">EventArgs</param>
    public delegate void OnStart(Object sender, PluginEventArgs e);

    /// <summary>
    /// Process Event Fired when the plugin is working
    /// </summary>
    /// <param name="sender">Plugin</param>
    /// <param name="e">EventArgs</param>
    public delegate void OnProcessing(Object sender, PluginEventArgs e);

    /// <summary>
    /// End Event Fired when the plugin stop the work
    /// </summary>
    /// <param name="sender">Plugin</param>
    /// <param name="e">EventArgs</param>
    public delegate void OnEnd(Object sender, PluginEventArgs e);

    /// <summary>
    /// Exception Event Fired when the plugin got an Exception
    /// </summary>
    /// <param name="sender">Plugin</param>
    /// <param name="e">EventArgs</param>
    public delegate void OnExceptionOccurred(Object sender, PluginEventArgs e);

    /// <summary>
    /// Execution return value
    /// </summary>
    public enum ExecuteResult
    {
        /// <summary> 
        /// Plugin is executed with no problem
        /// </summary>
        Ok,
        /// <summary> 
        /// Plugin is executed with found problems (Ex-> Interface exists but none is defined)
        /// </summary>
        Failed,
        /// <summary> 
        /// Plugin is executed with found error
        /// </summary>
        Exception,
        /// <summary> 
        /// Plugin is cancelled by User
        /// </summary>
        Cancelled
    };

    /// <summary>
    /// The Plugin's Interface
    /// </summary>
    public interface IDravolixPlugin
    {
        /// <summary>
        /// Get the Name of the Plugin
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Get the Description of the Plugin
        /// </summary>
        String Description { get; }

        /// <summary>
        /// Get the Extension of the file that the Plugin Works for
        /// </summary>
        /// <remarks>
        /// Use a common "wildcard" if this Plugin works for all files
        /// Use Pipe to separate multiple extensions that the Plugin Supports
        /// </remarks>
        /// <example>
        /// "*" | "txt" | "txt|csv"
        /// </example>
        String Extension { get; }

        /// <summary>
        /// Get the Extension's Description
        /// </summary>
        String ExtensionDescription { get; }

        /// <summary>
        /// Get the Plugin Version
        /// </summary>
        String Version { get; }
  
        /// <summary>
        /// Get the Plugin Author
        /// </summary>
        String Author { get; }

        /// <summary>
        /// Call this Function to Start the Plugin Work
        /// </summary>
        /// <param name="param">An object with the parameters passed to the Plugin</param>
        /// <returns>Result of the execution</returns>
        ExecuteResult Execute(object param);

        /// <summary>
        /// Call this Function to Cancel your Plugin Work
        /// </summary>
        Boolean Cancel();

        /// <summary>
        /// Get the Plugin's Associated Icon
        /// </summary>
        Image GetIcon();

        /// <summary>
        /// Indicates that Plugin has started working
        /// </summary>
        event OnStart EventStart;

        /// <summary>
        /// Indicates that Plugin has stoped working
        /// </summary>
        event OnEnd EventEnd;

        /// <summary>
        /// Indicates that Plugin is working
        /// </summary>
        event OnProcessing EventProcessing;

        /// <summary>
        /// Indicates that Plugin encounters an Exception
        /// </summary>
        event OnExceptionOccurred EventExceptionOccurred;
    }

    /// <summary>
    /// The Plugin Drive List's Interface
    /// </summary>
    public interface IDravolixPluginDriveList
    {
        /// <summary>
        /// Get the Name of the Plugin
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Get the Description of the Plugin
        /// </summary>
        String Description { get; }

        /// <summary>
        /// Get the Extension of the file that the Plugin Works for
        /// </summary>
        /// <remarks>
        /// Use a common "wildcard" if this Plugin works for all files
        /// Use Pipe to separate multiple extensions that the Plugin Supports
        /// </remarks>
        /// <example>
        /// "*" | "txt" | "txt|csv"
        /// </example>
        String Extension { get; }

        /// <summary>
        /// Get the Extension's Description
        /// </summary>
        String ExtensionDescription { get; }

        /// <summary>
        /// Get the Plugin Version
        /// </summary>
        String Version { get; }

        /// <summary>
        /// Get the Plugin Author
        /// </summary>
        String Author { get; }

        /// <summary>
        /// Call this Function to Start the Plugin Work
        /// </summary>
        /// <param name="param">An object with the parameters passed to the Plugin</param>
        /// <returns>Result of the execution</returns>
        ExecuteResult Execute(object param);

        /// <summary>
        /// Call this Function to Cancel your Plugin Work
        /// </summary>
        Boolean Cancel();

        /// <summary>
        /// Call this Function to Filter the Openened Drives
        /// </summary>
        void Filter(String filter);

        /// <summary>
        /// Get the Plugin's Associated Icon
        /// </summary>
        Image GetIcon();

        /// <summary>
        /// Indicates that Plugin has started working
        /// </summary>
        event OnStart EventStart;

        /// <summary>
        /// Indicates that Plugin has stoped working
        /// </summary>
        event OnEnd EventEnd;

        /// <summary>
        /// Indicates that Plugin is working
        /// </summary>
        event OnProcessing EventProcessing;

        /// <summary>
        /// Indicates that Plugin encounters an Exception
        /// </summary>
        event OnExceptionOccurred EventExceptionOccurred;
    }

    /// <summary>
    /// Plugin Type
    /// </summary>
    public enum PluginType
    {
        /// <summary> 
        /// This type for plugins that generate a full easy preview of the document selected. Ex -> Excel, Csv, etc
        /// </summary>
        Preview,
        /// <summary> 
        /// This type for plugins that generate performance
        /// </summary>
        Performance,
        /// <summary> 
        /// This type for plugins that generate the information about a drive.
        /// </summary>
        DrivesList,
        /// <summary> 
        /// This type for plugins that generate a preview of files in the works folder.
        /// </summary>
        FilesList,
        /// <summary> 
        /// This type for plugins that have a not yet a defined type. (default)
        /// </summary>
        Unknown
    };

    /// <summary>
    /// Indicated the Performance PlugIn Gui Type to use
    /// </summary>
    public enum ETypeOfControl
    {
        /// <summary>
        /// Zero makes ToolStripLabel the default value of this enum, so an unset field or
        /// default(ETypeOfControl) reads as ToolStripLabel. This matches the default stated for
        /// TypeOfControl.
        /// </summary>
        ToolStripLabel = 0, // default
        /// <summary>
        /// The numbers are explicit, so reordering the members keeps the values that plugins
        /// already built against this library return.
        /// </summary>
        ToolStripTextBox = 1,
    }

    /// <summary>
    /// The Plugin's Preformance Interface
    /// </summary>
    public interface IDravolixPluginPerf
    {
        /// <summary>
        /// Get the Name of the Plugin
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Get the Description of the Plugin
        /// </summary>
        String Description { get; }

        /// <summary>
        /// Get the Extension of the file that the Plugin Works for
        /// </summary>
        /// <remarks>
        /// Use a common "wildcard" if this Plugin works for all files
        /// Use Pipe to separate multiple extensions that the Plugin Supports
        /// </remarks>
        /// <example>
        /// "*" | "txt" | "txt|csv"
        /// </example>
        String Extension { get; }

        /// <summary>
        /// Get the Extension's Description
        /// </summary>
        String ExtensionDescription { get; }

        /// <summary>
        /// Get the Plugin Version
        /// </summary>
        String Version { get; }

        /// <summary>
        /// Get the Plugin Author
        /// </summary>
        String Author { get; }

        /// <summary>
        /// Get Type Of DRAVOLIX Control To Use To Show Result by defauld is a ToolStripLabel
        /// </summary>
        ETypeOfControl TypeOfControl { get; }

        /// <summary>
        /// Call this Function to Start the Plugin Work
        /// </summary>
        /// <param name="param">An object with the parameters passed to the Plugin</param>
        /// <param name="label">ToolStripStatusLabel where would be show the result of the execution</param>
        /// <returns>Result of the execution</returns>
        ExecuteResult Execute(object param, ToolStripStatusLabel label);

        /// <summary>
        /// Call this Function to Cancel your Plugin Work
        /// </summary>
        Boolean Cancel();

        /// <summary>
        /// Indicates that Plugin has started working
        /// </summary>
        event OnStart EventStart;

        /// <summary>
        /// Indicates that Plugin has stoped working
        /// </summary>
        event OnEnd EventEnd;

        /// <summary>
        /// Indicates that Plugin is working
        /// </summary>
        event OnProcessing EventProcessing;

        /// <summary>
        /// Indicates that Plugin encounters an Exception
        /// </summary>
        event OnExceptionOccurred EventExceptionOccurred;
    }
}
