// Stand-in for the Windows tools that the sandcastle task starts: Sandcastle's MRefBuilder,
// XslTransform and BuildAssembler, and HTML Help Workshop's hhc. stubs/scastle_console.sh copies
// it under each tool's name. It prints the tool it stands for and its arguments, copies its input
// file to the file that /out: names (hhc: to the .chm beside the .hhp), and exits with 1 when the
// input is missing. It transforms and compiles nothing.
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace ZaltaTix.Util.SandCastle.Stubs
{
    class Program
    {
        static int Main(string[] args)
        {
            // the program's own path may keep the backslashes it was started with
            string tool = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
            tool = tool.Substring(tool.LastIndexOf('\\') + 1);
            Console.WriteLine("[{0}] {1}", tool, string.Join(" ", args));

            // options are /name:value; any other argument, an absolute path too, is the input
            string input = null;
            string output = null;
            foreach (string arg in args)
            {
                if (!Regex.IsMatch(arg, "^/[A-Za-z]+:"))
                {
                    input = arg;
                }
                else if (arg.StartsWith("/out:"))
                {
                    output = arg.Substring("/out:".Length);
                }
            }

            if (input == null || !File.Exists(input))
            {
                Console.Error.WriteLine("[{0}] input file not found: {1}", tool, input);
                return 1;
            }
            if (tool.ToLower() == "hhc")
            {
                output = Path.ChangeExtension(input, ".chm");
            }
            if (output != null)
            {
                File.Copy(input, output, true);
            }
            return 0;
        }
    }
}
