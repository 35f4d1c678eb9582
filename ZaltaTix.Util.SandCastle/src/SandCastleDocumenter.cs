/*
 * A NAnt task that turns a compiled assembly and its XML doc comments into a CHM help file, using
 * the Sandcastle tools and the HTML Help Workshop compiler. InitializeTask checks the inputs,
 * resolves absolute paths and tool roots, and adjusts the PATH and DXROOT environment variables.
 * ExecuteTask then works inside a scratch folder, running a fixed chain of external tools in which
 * each step reads files written by earlier ones. The CHM is then copied to the output folder.
 * Initialization must run before execution, because execution relies on the fields it resolves.
 * The two public wrappers allow the same sequence without NAnt.
 */
using System;
using NAnt.Core;
using NAnt.Core.Attributes;
using System.Xml;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

namespace ZaltaTix.Util.SandCastle
{
    [TaskName("sandcastle")]
    public class SandCastleDocumenter : Task 
    {
        private string assembly;
        /// <summary>
        /// Relative values are resolved against the current directory at initialization time, then
        /// stored as an absolute path.
        /// </summary>
        private string outFolder="docs";
        /// <summary>
        /// Derived from the assembly path by swapping the extension, so C:\bin\Foo.dll expects
        /// C:\bin\Foo.XML beside it.
        /// </summary>
        private string xmldoc;
        /// <summary>
        /// After initialization this holds the TEMP- or TMP-based folder with "\scastle" appended,
        /// e.g. C:\Temp becomes C:\Temp\scastle. The whole folder is deleted at the start and end
        /// of each run.
        /// </summary>
        private string tempFolder;
        /// <summary>
        /// Paths are built by direct concatenation, so a user-supplied root must end with a
        /// backslash.
        /// </summary>
        private string sandcastle;
        private string hhc;
        private string sysPath;
        /// <summary>
        /// Selects the prototype presentation and transforms when true, and the vs2005 ones when
        /// false.
        /// </summary>
        private bool is11;

        #region "Task Attributes"
        [TaskAttribute("Assembly", Required=true)]
        public string Assembly
        {
            get { return assembly;}
            set { assembly = value;}
        }

        [TaskAttribute("OutputFolder", Required=false)]
        public string OutFolder
        {
            get { return outFolder;}
            set { outFolder = value;}
        }

        [TaskAttribute("TempFolder", Required=false)]
        public string TempFolder
        {
            get { return tempFolder;}
            set { tempFolder = value;}
        }

        [TaskAttribute("SandcastleRoot", Required=false)]
        public string Sandcastle
        {
            get { return sandcastle;}
            set { sandcastle = value;}
        }

        [TaskAttribute("HhcRoot", Required=false)]
        public string Hhc
        {
            get { return hhc;}
            set { hhc = value;}
        }

        [TaskAttribute("IsFor11Framework", Required=false)]
        public bool Is11
        {
            get { return is11;}
            set { is11 = value;}
        }



        #endregion

        /// <summary>
        /// Initializes the documenter... just runs InitializeTask:
        /// used to run it without being invoked from NAnt
        /// </summary>
        public void InitializeDocumenter()
        {
            this.InitializeTask(null);
        }

        /// <summary>
        /// The taskNode argument is not read, which lets InitializeDocumenter pass null. Every
        /// failed check raises BuildException before any environment change is made.
        /// </summary>
        protected override void InitializeTask(XmlNode taskNode)
        {
            //checks parameters and environment
            //Check assembly file
            if (assembly == null || !File.Exists(assembly))
            {
                throw new BuildException("The source assembly does not exist or was not defined", Location);
            }
            // The assembly path is made absolute because ExecuteTask later switches the current
            // directory to the temp folder.
            assembly = Path.GetFullPath(assembly);

            //Check xmldoc
            xmldoc = Path.ChangeExtension(assembly, ".XML");
            if (!File.Exists(xmldoc))
            {
                throw new BuildException("Cannot find XML Documentation for indicated assembly", Location);
            }

            //Check output folder
            if (outFolder == null || outFolder.Length == 0)
            {
                outFolder = "docs";
            }

            // The folder is created before GetFullPath, so a relative name is created under the
            // current directory.
            if (!Directory.Exists(outFolder))
                try
                {
                    Directory.CreateDirectory(outFolder);
                }
                catch (Exception e)
                {
                    throw new BuildException("Cannot create output folder", Location, e);
                }

            outFolder = Path.GetFullPath(outFolder);

            //Check temporary folder
            //If undefined or does not exists, get from TEMP environment var
            if (tempFolder != null)
            {
                // A configured temp folder that does not exist is silently discarded in favour of
                // the environment variables.
                if (!Directory.Exists(tempFolder)) tempFolder = null;
            }

            if (tempFolder == null) tempFolder = Environment.GetEnvironmentVariable("TEMP");

            // TMP is consulted only when TEMP is unset or empty.
            if (tempFolder == null || tempFolder.Length == 0) tempFolder = Environment.GetEnvironmentVariable("TMP");
            if (tempFolder == null || !Directory.Exists(tempFolder))
            {
                throw new BuildException("The temporary folder does not exists (possibly, check TEMP environment var", Location);
            }

            tempFolder += "\\scastle";

            tempFolder = Path.GetFullPath(tempFolder);

            //Ensure required tools
            RegistryKey key = Registry.LocalMachine.OpenSubKey("software\\microsoft\\windows\\currentversion");
            // The Program Files directory from HKLM is the base for the default Sandcastle and
            // HTML Help Workshop locations.
            string prgFilesBase = (string) key.GetValue("programfilesdir");
            key.Close();

            //Check Sandcastle Root
            if (sandcastle == null)
                sandcastle = prgFilesBase + "\\sandcastle\\";

            // Confirms the root by probing for MRefBuilder.exe, e.g. C:\Program
            // Files\sandcastle\ProductionTools\MRefBuilder.exe.
            if (!File.Exists(sandcastle+"ProductionTools\\MRefBuilder.exe"))
                throw new BuildException("'SandCastle' is not found where indicated, or in its standard location", Location);

            //Check HHC Folder (html help)
            if (hhc == null)
                hhc = prgFilesBase + "\\\\HTML Help Workshop\\";

            // The HTML Help Workshop root must likewise end with a separator for this probe to
            // match.
            if (!File.Exists(hhc + "hhc.exe"))
                throw new BuildException("'HTML Help Workshop' is not found where indicated, or in its standard location", Location);

            //Check ProdTools in PATH
            sysPath = Environment.GetEnvironmentVariable("PATH");
            // This is a case-insensitive substring test: if any PATH entry contains "\sandcastle",
            // nothing is appended. The change applies to this process and to the tools it
            // launches.
            if (!sysPath.ToLower().Contains("\\sandcastle"))
            {
                sysPath = sysPath + ";" + sandcastle + "ProductionTools";
                Environment.SetEnvironmentVariable("PATH", sysPath);
            }

            // An existing DXROOT value is left untouched.
            if (Environment.GetEnvironmentVariable("DXROOT") == null)
            {
                Environment.SetEnvironmentVariable("DXROOT", sandcastle);
            }
        }

        /// <summary>
        /// Runs a tool without a window and blocks until it exits. Any nonzero exit code becomes a
        /// BuildException. Relative arguments resolve against the current directory, which is the
        /// temp folder during ExecuteTask.
        /// </summary>
        private void ExecuteCommand(string cmdLine, string args)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(cmdLine,args);
            startInfo.CreateNoWindow = true;
            startInfo.ErrorDialog = false;
            using (Process prc = new Process())
            {
                prc.StartInfo = startInfo;
                prc.Start();
                prc.WaitForExit();
                if (prc.ExitCode != 0)
                {
                    throw new BuildException("Error " + prc.ExitCode + " executing '" + cmdLine + "' with following arguments: '" + args + "'");
                }
            }
        }

        private void CopyFiles(string srcPath, string dstPath)
        {
            // File.Copy is called without overwrite, so copying into a destination that already
            // holds the same file name throws.
            string []lstFiles = Directory.GetFiles(srcPath, "*.*", SearchOption.TopDirectoryOnly);
            string dstFile;
            foreach (string fName in lstFiles)
            {
                dstFile = dstPath + "\\" + Path.GetFileName(fName);
                File.Copy(fName, dstFile);
            }

            string []lstDirs = Directory.GetDirectories(srcPath, "*.*", SearchOption.TopDirectoryOnly);
            string dstDir;
            foreach (string dName in lstDirs)
            {
                // The substring keeps the leading backslash, so source ...\icons\sub maps to
                // dstPath + "\sub". The copy then recurses into it.
                dstDir = dstPath + dName.Substring(dName.LastIndexOf('\\'));
                Directory.CreateDirectory(dstDir);

                CopyFiles(dName, dstDir);
            }
        }


        /// <summary>
        /// Executes the build process (to run without task execution)
        /// </summary>
        public void ExecuteDocumenter()
        {
            this.ExecuteTask();
        }

        /// <summary>
        /// Executes the doc process
        /// </summary>
        protected override void ExecuteTask()
        {
            // The caller's directory is saved so the finally block can restore it.
            string oldDir = Directory.GetCurrentDirectory();
            try
            {
                //Create temporary folder
                if (Directory.Exists(tempFolder)) Directory.Delete(tempFolder, true);

                Directory.CreateDirectory(tempFolder);
                // From here on, relative names such as reflection.org and Output\... are created
                // inside the temp folder.
                Directory.SetCurrentDirectory(tempFolder);
                // The doc comments are copied under the fixed name comments.xml.
                File.Copy(xmldoc, tempFolder + "\\comments.xml");

                //Execute feed to sandcastle and generate reflection.org
                ExecuteCommand(sandcastle + "ProductionTools\\MRefBuilder.EXE", "\"" + assembly + "\" /out:reflection.org");

                //Create reflection.xml using XSLT
                if (Is11)
                {
                    // Two stylesheets are applied in sequence to reflection.org: the prototype doc
                    // model, then GUID-based file names.
                    ExecuteCommand(sandcastle + "ProductionTools\\XslTransform.EXE", " /xsl:\"" + sandcastle + "ProductionTransforms\\ApplyPrototypeDocModel.xsl\" reflection.org /xsl:\"" + sandcastle + "ProductionTransforms\\AddGuidFilenames.xsl\" /out:reflection.xml");
                }
                else
                {
                    ExecuteCommand(sandcastle + "ProductionTools\\XslTransform.EXE", " /xsl:\"" + sandcastle + "ProductionTransforms\\ApplyVSDocModel.xsl\" reflection.org /xsl:\"" + sandcastle + "ProductionTransforms\\AddFriendlyFilenames.xsl\" /out:reflection.xml");
                }

                // The manifest is built from reflection.xml, and BuildAssembler consumes
                // manifest.xml next.
                ExecuteCommand(sandcastle + "ProductionTools\\XslTransform.EXE", " /xsl:\"" + sandcastle + "ProductionTransforms\\ReflectionToManifest.xsl\" reflection.xml /out:manifest.xml");

                //Create output folder
                Directory.CreateDirectory("Output");
                // These folders must exist before CopyFiles and BuildAssembler write into them.
                Directory.CreateDirectory("Output\\html");
                Directory.CreateDirectory("Output\\icons");
                Directory.CreateDirectory("Output\\scripts");
                Directory.CreateDirectory("Output\\styles");
                Directory.CreateDirectory("Output\\media");
                Directory.CreateDirectory("Intellisense");

                //Copy styles info
                if (Is11)
                {
                    // The icons, scripts and styles come from the presentation set matching Is11,
                    // and this must stay consistent with the config used below.
                    CopyFiles(sandcastle + "presentation\\prototype\\icons", "Output\\icons");
                    CopyFiles(sandcastle + "presentation\\prototype\\scripts", "Output\\scripts");
                    CopyFiles(sandcastle + "presentation\\prototype\\styles", "Output\\styles");
                }
                else
                {
                    CopyFiles(sandcastle + "presentation\\vs2005\\icons", "Output\\icons");
                    CopyFiles(sandcastle + "presentation\\vs2005\\scripts", "Output\\scripts");
                    CopyFiles(sandcastle + "presentation\\vs2005\\styles", "Output\\styles");
                }

                //Create html documentation and output folder
                try
                {
                    // The config file is chosen from the same prototype or vs2005 presentation
                    // folder as the copied styles.
                    ExecuteCommand(sandcastle + "ProductionTools\\BuildAssembler.EXE","/config:\"" + sandcastle + "presentation\\" + (Is11? "prototype":"vs2005") + "\\Configuration\\sandcastle.config\" manifest.xml");
                }
                catch (BuildException e)
                {
                    // In 1.1 mode the failure is rethrown unchanged. Otherwise it is wrapped with
                    // a hint about a possible framework mismatch.
                    if (Is11) throw;
                    throw new BuildException("Error compiling documentation.\nThe problem could be than assembly is compiled for .net 1.1 and this doc is generated for .net 2.0\nSet 'IsFor11Framework' property if you're running NANT, or indiates 'net20' as target if using command line\n",e);
                }

                //Create CHM manifest
                ExecuteCommand(sandcastle + "ProductionTools\\XslTransform.EXE", " /xsl:\"" + sandcastle + "ProductionTransforms\\ReflectionToChmProject.xsl\" reflection.xml /out:Output\\test.hhp");

                //Create table of contents
                if (Is11)
                {
                    // Both table-of-contents variants read reflection.xml and pass the html output
                    // folder as an argument.
                    ExecuteCommand(sandcastle + "ProductionTools\\XslTransform.EXE", " /xsl:\"" + sandcastle + "ProductionTransforms\\createPrototypetoc.xsl\" reflection.xml /arg:html=Output\\html /out:toc.xml");
                }
                else
                {
                    ExecuteCommand(sandcastle + "ProductionTools\\XslTransform.EXE", " /xsl:\"" + sandcastle + "ProductionTransforms\\createvstoc.xsl\" reflection.xml /arg:html=Output\\html /out:toc.xml");
                }

                // The contents file comes from toc.xml, while the index at the next line comes
                // from reflection.xml.
                ExecuteCommand(sandcastle + "ProductionTools\\XslTransform.EXE", " /xsl:\"" + sandcastle + "ProductionTransforms\\TocToChmContents.xsl\" toc.xml /out:Output\\test.hhc");
                ExecuteCommand(sandcastle + "ProductionTools\\XslTransform.EXE", " /xsl:\"" + sandcastle + "ProductionTransforms\\ReflectionToChmIndex.xsl\" reflection.xml /out:Output\\test.hhk");

                //Compile CHM file
                try
                {
                    // Any compiler failure is swallowed, so success is judged solely by whether
                    // test.chm exists afterwards.
                    ExecuteCommand(hhc + "\\hhc.exe", "output\\test.hhp");
                }
                catch (BuildException) {}

                // For C:\bin\Foo.dll and output folder C:\docs, the result is C:\docs\Foo.chm.
                string dstFile = outFolder + "\\" + Path.GetFileName(Path.ChangeExtension(assembly, ".chm"));
                // When no CHM was produced, nothing is copied and no error is raised.
                if (File.Exists("output\\test.chm"))
                {
                    // The old file is removed first because File.Copy here does not overwrite.
                    File.Delete(dstFile);
                    File.Copy("output\\test.chm", dstFile);
                }
            }
            finally
            {
                // The directory is restored first so the process is no longer inside the folder
                // about to be deleted.
                Directory.SetCurrentDirectory(oldDir);
                // All intermediate files are removed, whether the run succeeded or threw.
                Directory.Delete(tempFolder, true);
            }
        }
    }
}
