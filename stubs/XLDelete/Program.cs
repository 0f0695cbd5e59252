// Stand-in for the separate delete program that XLDelExplorerMenu starts: it deletes nothing, it prints
// each argument on its own line and appends them, followed by a blank line, to XLDelete.log beside itself.
using System;
using System.IO;

static class Program {
  static void Main(string[] args) {
    foreach (string a in args) Console.WriteLine(a);
    // Started as DIR\XLDelete.exe under Mono the backslash is part of the name; turn it into a separator.
    string dir = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/'));
    File.AppendAllText(Path.Combine(dir, "XLDelete.log"), string.Join("", Array.ConvertAll(args, a => a + "\n")) + "\n");
  }
}
