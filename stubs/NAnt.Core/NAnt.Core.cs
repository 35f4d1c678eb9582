// Stand-in for the part of NAnt.Core that the sandcastle task uses. NAnt is served by no package
// registry here; on a machine with NAnt, the task builds against the real NAnt.Core.dll instead.
// Nothing here runs a build file: the task is driven by scastle_console.
using System;
using System.Xml;

namespace NAnt.Core
{
    /// <summary>
    /// Where a task stands in a build file.
    /// </summary>
    public class Location
    {
    }

    /// <summary>
    /// A task of a build.
    /// </summary>
    public abstract class Task
    {
        private Location location = new Location();

        /// <summary>
        /// Where the task stands in the build file.
        /// </summary>
        public Location Location
        {
            get { return location; }
        }

        /// <summary>
        /// Checks the task's settings before it runs.
        /// </summary>
        protected virtual void InitializeTask(XmlNode taskNode)
        {
        }

        /// <summary>
        /// Runs the task.
        /// </summary>
        protected abstract void ExecuteTask();
    }

    /// <summary>
    /// Thrown when a task fails.
    /// </summary>
    [Serializable]
    public class BuildException : Exception
    {
        public BuildException(string message) : base(message)
        {
        }

        public BuildException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public BuildException(string message, Location location) : base(message)
        {
        }

        public BuildException(string message, Location location, Exception innerException) : base(message, innerException)
        {
        }
    }
}

namespace NAnt.Core.Attributes
{
    /// <summary>
    /// Names the element of a task in a build file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TaskNameAttribute : Attribute
    {
        public TaskNameAttribute(string name)
        {
        }
    }

    /// <summary>
    /// Names the attribute of a task element that sets a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TaskAttributeAttribute : Attribute
    {
        private bool required;

        public TaskAttributeAttribute(string name)
        {
        }

        public bool Required
        {
            get { return required; }
            set { required = value; }
        }
    }
}
