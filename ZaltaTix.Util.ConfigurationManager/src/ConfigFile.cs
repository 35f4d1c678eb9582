using System;
using System.Collections;

namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
    /// <para>
    /// This class represents a configuration file. It is created by file handlers when a file is opened to load 
    /// configuration settings stored in a file.
    /// </para>
    /// <para>
    /// Modifications can be made to the namespaces or the properties contained in this object as long as the
    /// namespaces and properties are not merged with another file. If the file object contains properties or
    /// namespaces that have been added to this configuration file from a different one, modifications can not be
    /// reflected in the original file.
    /// </para>
    /// <para>
    /// This configuration file object can be passed to any number of file handlers to be saved to any number of
    /// formats.
    /// </para>
    /// </summary>
    ///
    /// <threadsafety>Mutable and not thread-safe.</threadsafety>
    public class ConfigFile : MarshalByRefObject
    {
        /// <summary>
        /// The file wrapped by this configuration file object. Never modified, but can be retrieved with
        /// <c>FileName</c> property.
        /// </summary>
        private string filename = null;

        /// <summary>
        /// The file handler to use to save the file. It is selected from the loaded file handlers by this class
        /// itself.
        /// </summary>
        private FileHandler fileHandler = null;

        /// <summary>
        /// The namespaces of the configuration file. Never <c>null</c>.
        /// The namespaces can be loaded from a file and can be manipulated by user.
        /// </summary>
        private Namespace[] namespaces = null;

        /// <summary>
        /// The new namespace to add to the file. If it is <c>null</c>, then no new namespace is created when loading
        /// a file.
        /// </summary>
        private string newNamespace = null;

        /// <summary>
        /// The callbacks which react to error conditions.
        /// </summary>
        private ErrorCallback errorCallback = null;

        /// <summary>
        /// Creates a new instance of this class from an existing file. The file will be detected and all
        /// (see errors below) of the properties and namespaces loaded off the file. If a new namespace is given,
        /// all the properties loaded off the file are combined into that single namespace.
        /// </summary>
        /// <param name="filename">Source file to load settings off from.</param>
        /// <param name="newNamespace">New namespace to add to the file, <c>null</c> to add no new namespaces.</param>
        /// <param name="errorCallback">Error callback used to notify clients and optionally gain further instructions.</param>
        /// <exception cref="UnknownFormatException">If the type of the file could not be recognized by any of the
        /// loaded handlers.</exception>
        internal ConfigFile(string filename, string newNamespace, ErrorCallback errorCallback)
        {
            this.filename = filename;

            // find a file handler supporting the file correctly
            fileHandler = null;
            // Handlers are tried in array order and the first whose Supports returns true wins, so
            // the order of the static array decides which handler owns an extension claimed by
            // more than one.
            foreach (FileHandler handler in fileHandlers)
            {
                if (handler.Supports(filename))
                {
                    fileHandler = handler;
                    break;
                }
            }

            // if the file type was not recognized throw an exception
            if (fileHandler == null)
            {
                // Thrown before any file access, so no handler loads a file that none of them
                // recognizes.
                throw new UnknownFormatException();
            }

            // load namespaces and properties from the file
            namespaces = fileHandler.LoadFromFile(filename, errorCallback);

            // add the new namespace if it was specified
            if (newNamespace != null)
            {
                // create the new namespace
                Namespace ns = new Namespace(newNamespace);

                // copy all the properties from the other namespaces (eg. if .ini contains [Test] and [Test2] sections
                // and newNamespace is "N1", these sections will be merged as [N1])
                foreach (Namespace oldNamespace in namespaces)
                {
                    // Properties from every loaded section go into one namespace, so a name
                    // appearing in two sections reaches AddProperty twice and the error callback
                    // decides the outcome.
                    foreach (Property property in oldNamespace.Properties)
                    {
                        ns.AddProperty(property, errorCallback);
                    }
                }

                // old namespaces replaced with the new one
                namespaces = new Namespace[1];
                // All original sections are discarded; after this the file holds exactly one
                // namespace named after newNamespace.
                namespaces[0] = ns;

                // remember this namespace so it can be restored when the file is reloaded
                this.newNamespace = newNamespace;
            }

            // note that error callback is saved
            this.errorCallback = errorCallback;
        }

        /// <summary>
        /// <para>
        /// Array of namespaces in this file.
        /// </para>
        ///
        /// <para>
        /// This array cannot be <c>null</c>.
        /// </para>
        /// </summary>
        ///
        /// <returns>See descriptions above.</returns>
        public Namespace[] Namespaces
        {
            // A shallow clone guards the array itself, but the Namespace objects are shared, so
            // changes to them still affect this file.
            get
            {
                // note that a clone is always returned
                return (Namespace[]) namespaces.Clone();
            }
        }

        /// <summary>
        /// The file wrapped by this configuration file object.
        /// </summary>
        public string FileName
        {
            get
            {
                return filename;
            }
        }

        /// <summary>
        /// Settles the clashes between the namespaces of this file and those of a file loaded before it. The
        /// error callback decides each clash: <c>KeepOld</c> drops the namespace from this file,
        /// <c>ReplaceOld</c> drops it from the other file, and <c>Merge</c> adds the properties of this file's
        /// namespace to the other's and puts the merged namespace, marked as merged, in both files.
        /// </summary>
        /// <param name="other">A file loaded before this one.</param>
        /// <param name="errorCallback">Decides the clashes, <c>null</c> to throw on them.</param>
        /// <exception cref="NamespaceClashException">If a clash is not decided or decided with
        /// <c>ThrowException</c>.</exception>
        /// <exception cref="PropertyClashException">If properties clash while merging and the callback
        /// does not decide it.</exception>
        internal void MergeWith(ConfigFile other, ErrorCallback errorCallback)
        {
            ArrayList mine = new ArrayList(namespaces);
            ArrayList others = new ArrayList(other.namespaces);
            foreach (Namespace ns in namespaces)
            {
                foreach (Namespace old in other.namespaces)
                {
                    // a namespace merged before is shared by both files and does not clash with itself
                    if (old == ns || old.Name != ns.Name)
                    {
                        continue;
                    }

                    ErrorAction action = errorCallback == null ? ErrorAction.ThrowException : errorCallback.NamespaceCollision(old, ns);
                    if (action == ErrorAction.KeepOld)
                    {
                        mine.Remove(ns);
                    }
                    else if (action == ErrorAction.ReplaceOld)
                    {
                        others.Remove(old);
                    }
                    else if (action == ErrorAction.Merge)
                    {
                        foreach (Property property in ns.Properties)
                        {
                            old.AddProperty(property, errorCallback);
                        }
                        old.isMerged = true;
                        mine[mine.IndexOf(ns)] = old;
                    }
                    else
                    {
                        throw new NamespaceClashException(ns.Name + " clashed with a currently existing namespace.");
                    }
                }
            }

            namespaces = (Namespace[]) mine.ToArray(typeof(Namespace));
            other.namespaces = (Namespace[]) others.ToArray(typeof(Namespace));
        }

        /// <summary>
        /// Reloads the file off the disk, allowing a simple implementation of
        /// a 'revert to saved' command. If the namespaces or properties have been merged, the
        /// operation fails with merge exception.
        /// </summary>
        /// <exception cref="MergeException">If any of the namespaces or their properties have been merged, since it
        ///                       would not be safe to reload the file in that case.</exception>
        internal void Reload()
        {
            // verify that the namespaces and properties are not merged
            foreach (Namespace ns in namespaces)
            {
                // check for merged namespaces, reloading requires that all namespaces and properties are
                // unmerged
                if (ns.isMerged)
                {
                    // The check runs before the reload so that merged data is never silently
                    // overwritten by the disk copy.
                    throw new MergeException("The namespaces or properties have been merged and the file is not safe to save.");
                }

                foreach (Property prop in ns.Properties)
                {
                    // same for each property
                    if (prop.isMerged)
                    {
                        // One merged property anywhere is enough to block the whole reload.
                        throw new MergeException("The namespaces or properties have been merged and the file is not safe to save.");
                    }
                }
            }

            // load new data
            namespaces = fileHandler.LoadFromFile(filename, errorCallback);

            // restore the effect of newNamespace
            if (newNamespace != null)
            {
                // The merge from the constructor is repeated so that a reloaded file has the same
                // single-namespace shape as when it was first opened.
                Namespace mergedNamespace = new Namespace(newNamespace);
                foreach (Namespace ns in namespaces)
                {
                    foreach (Property prop in ns.Properties)
                    {
                        mergedNamespace.AddProperty(prop, errorCallback);
                    }
                }
                // Replacing the array here keeps the invariant that namespaces holds only the
                // merged namespace when newNamespace is set.
                namespaces = new Namespace[1];
                namespaces[0] = mergedNamespace;
            }
        }

        /// <summary>
        /// <para>
        /// Performs the save. This method redirects the call to the file handler responsible for this file.
        /// </para>
        /// </summary>
        /// <exception cref="MergeException">If any of the namespaces or their properties have been merged, since it
        ///                       would not be safe to save the file in that case.</exception>
        internal void Save()
        {
            // verify that the namespaces and properties are not merged
            foreach (Namespace ns in namespaces)
            {
                // check for merged namespaces, save() requires that all namespaces and properties are
                // unmerged
                if (ns.isMerged)
                {
                    // Merged content came from another file, so writing it back here would put
                    // foreign data into this file.
                    throw new MergeException("The namespaces or properties have been merged and the file is not safe to save.");
                }

                foreach (Property prop in ns.Properties)
                {
                    // same for each property
                    if (prop.isMerged)
                    {
                        // Property-level merges block saving just as namespace-level merges do.
                        throw new MergeException("The namespaces or properties have been merged and the file is not safe to save.");
                    }
                }
            }

            // save namespaces
            fileHandler.SaveFile(namespaces, filename);
        }

        /// <summary>
        /// <para>
        /// Saves the object to the given file. This method redirects the call to the file handler responsible for the new file.
        /// </para>
        /// </summary>
        /// <exception cref="MergeException">If any of the namespaces or their properties have been merged, since it
        ///                       would not be safe to save the file in that case.</exception>
        /// <exception cref="UnknownFormatException">If no loaded handler supports the given file.</exception>
        internal void SaveTo(string filename)
        {
            // verify that the namespaces and properties are not merged
            foreach (Namespace ns in namespaces)
            {
                // check for merged namespaces, saving requires that all namespaces and properties are
                // unmerged
                if (ns.isMerged)
                {
                    // The same merge rule applies when saving under a new name, even though the
                    // original file is not touched.
                    throw new MergeException("The namespaces or properties have been merged and the file is not safe to save.");
                }

                foreach (Property prop in ns.Properties)
                {
                    // same for each property
                    if (prop.isMerged)
                    {
                        // One merged property anywhere is enough to block saving to the new path.
                        throw new MergeException("The namespaces or properties have been merged and the file is not safe to save.");
                    }
                }
            }

            // find a file handler supporting the file correctly
            foreach (FileHandler handler in fileHandlers)
            {
                // The handler is chosen from the target filename, so the same data can be written
                // in a different format than it was loaded from.
                if (handler.Supports(filename))
                {
                    // The first matching handler writes the file and the loop stops, so later
                    // handlers never see it.
                    handler.SaveFile(namespaces, filename);
                    return;
                }
            }

            // no handler supports the target name, so nothing could be saved
            throw new UnknownFormatException();
        }

        /// <summary>
        /// This static array contains the list of file handlers which are currently loaded, that is the set of
        /// file handlers this class understands. This array is loaded statically at the time of class initialization.
        /// This array is never <c>null</c> or empty.
        /// </summary>
        private static readonly FileHandler[] fileHandlers = new FileHandler[]
            {
                new IniFileHandler(),
                new XmlFileHandler(),
                new PluggableHandler(),
            };
    }
}
