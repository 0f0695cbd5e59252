// Does the file manager's part for XLDelExplorerMenu: registers the extension, lists the entries shown for
// the paths given and runs one of them. Usage: XLDelMenuExample.exe file|folder|drive PATH...
using System;
using System.Linq;
using MiniTools.UI.Explorer;
using XLDelExplorerMenu;

static class Program {
  static void Main(string[] args) {
    XLDelMenu.RegisterMappings(typeof(XLDelMenu));
    var menu = new XLDelMenu();
    string[] paths = args.Skip(1).ToArray();
    MtExplorerMenuItem[] shown = menu.ItemsFor(paths);
    foreach (var item in shown) Console.WriteLine(item.Text + " - " + item.HelpText);
    var kind = (MtExplorerItemTypes)Enum.Parse(typeof(MtExplorerItemTypes), "Is" + args[0], true);
    var chosen = shown.FirstOrDefault(m => m.ItemTypes == kind);
    if (chosen != null) menu.Run(chosen, paths);
    XLDelMenu.UnregisterMappings(typeof(XLDelMenu));
  }
}
