/*
 * Command-line entry point that maps one to three arguments onto a SandCastleDocumenter (assembly
 * path, optional output folder, optional net11 or net20 target) and runs it. InitializeDocumenter
 * is called before ExecuteDocumenter, and any exception from either is printed with its
 * inner-exception chain rather than propagated.
 */
using System;

namespace ZaltaTix.Util.SandCastle {
    class Program {
        static void Main(string[] args) {
            // Zero arguments or more than three print usage and exit without documenting.
            if (args.Length < 1 || args.Length > 3) {
                System.Console.WriteLine("Usage: scastle_console <assembly-path> [<output-folder> [net11|net20]]");
                return;
            }

            SandCastleDocumenter documenter = new SandCastleDocumenter();

            documenter.Assembly = args[0];
            if (args.Length >= 2) {
                documenter.OutFolder = args[1];
            }

            if (args.Length >= 3) {
                // The target comparison ignores case, so NET20 also works; any other value exits
                // before documenting.
                if (args[2].ToLower() == "net11") {
                    documenter.Is11 = true;
                }
                else if (args[2].ToLower() == "net20") {
                    documenter.Is11 = false;
                }
                else {
                    System.Console.WriteLine("Invalid target. \'net11\' or \'net20\' is expected and you indicated \'{0}\'", args[2]);
                    return;
                }
            }

            try {
                System.Console.WriteLine("Generating Documentation for \'{0}\'", documenter.Assembly);
                documenter.InitializeDocumenter();
                documenter.ExecuteDocumenter();
            } catch (Exception ex) {
                System.Console.WriteLine("Exception: " + ex.GetType().FullName);
                System.Console.WriteLine("\'{0}\'", ex.Message);
                bool first = true;
                // The heading prints once, only when at least one inner exception exists.
                for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException) {
                    if (first) {
                        first = false;
                        System.Console.WriteLine("\nInner Exceptions:");
                    }

                    System.Console.WriteLine("\'{0}\'", inner.Message);
                }
            }
        }
    }
}
