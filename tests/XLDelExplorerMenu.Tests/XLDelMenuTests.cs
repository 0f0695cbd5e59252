/*
 * Checks which menu entries a selection gets, what the entries start, and how the menu's registry
 * key is written and removed. The tests expect ItemsFor to return a single entry for files only,
 * for one folder or for the root path, and none for mixed or repeated selections. Run is checked
 * through the log that the started executable writes beside the menu's assembly, which WaitForLog
 * polls for.
 */
using System.Drawing;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using MiniTools.UI.Explorer;
using XLDelExplorerMenu;
using Xunit;

public class XLDelMenuTests {
  readonly XLDelMenu menu = new XLDelMenu();
  /// <summary>
  /// The space in "My Docs" makes quoting matter for the paths handed to the started process.
  /// </summary>
  readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "xldel-tests", "My Docs")).FullName;
  // XLDelete.exe (the stand-in) logs its arguments beside itself, which is where XLDelMenu starts it.
  static readonly string log = Path.Combine(Path.GetDirectoryName(typeof(XLDelMenu).Assembly.Location), "XLDelete.log");

  string NewFile(string name) { string p = Path.Combine(dir, name); File.WriteAllText(p, ""); return p; }

  static string WaitForLog() {
    // This polls up to 300 times at 100 ms each, about 30 seconds, then waits half a second more
    // so the process can finish writing before the log is read.
    for (int i = 0; i < 300 && !File.Exists(log); i++) Thread.Sleep(100);
    Thread.Sleep(500);
    return File.ReadAllText(log);
  }

  [Fact]
  public void EntriesFollowTheSelection() {
    string a = NewFile("a.txt"), b = NewFile("b");
    MtExplorerMenuItem[] files = menu.ItemsFor(new[] { a, b });
    Assert.Same(menu.MenuItems[0], Assert.Single(files));
    Assert.Equal("Remove with XL Delete", files[0].Text);
    Assert.Equal(Color.Red, files[0].ForeColor);
    Assert.Same(menu.MenuItems[1], Assert.Single(menu.ItemsFor(new[] { dir })));
    Assert.Equal("Wipe the free space.", Assert.Single(menu.ItemsFor(new[] { "/" })).Text);
    Assert.Empty(menu.ItemsFor(new[] { "/", "/" }));
    Assert.Empty(menu.ItemsFor(new[] { a, dir }));
  }

  [Fact]
  public void FileEntryStartsXLDeleteWithEachPathQuoted() {
    // Deleting the log first means WaitForLog only sees output from this test's run.
    File.Delete(log);
    menu.Run(menu.MenuItems[0], new string[0]); // nothing selected: nothing starts
    string a = NewFile("a.txt"), b = NewFile("b.txt");
    menu.Run(menu.MenuItems[0], new[] { a, b });
    // Each argument appears on its own line, followed by one empty line, so the expected text ends
    // in two newlines.
    Assert.Equal(a + "\n" + b + "\n\n", WaitForLog());
  }

  [Fact]
  public void DriveEntryPassesW() {
    File.Delete(log);
    menu.Run(menu.MenuItems[2], new[] { "/" });
    Assert.Equal("-w\n/\n\n", WaitForLog());
  }

  [Fact]
  public void UnregisterRemovesWhatRegisterRecorded() {
    string key = @"Software\Classes\CLSID\{" + typeof(XLDelMenu).GUID + "}";
    // The key lives under the current user's classes, and unregistering must remove the whole key,
    // not just its values.
    XLDelMenu.RegisterMappings(typeof(XLDelMenu));
    using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key)) {
      Assert.Equal("XLDelMenu", k.GetValue(""));
      Assert.Equal(511, k.GetValue("ItemTypes")); // every item kind
    }
    XLDelMenu.UnregisterMappings(typeof(XLDelMenu));
    Assert.Null(Registry.CurrentUser.OpenSubKey(key));
  }
}
