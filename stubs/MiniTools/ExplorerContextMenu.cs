// Stand-in for the outside shell-extension library that XLDelExplorerMenu derives from: a context-menu
// base class, its menu items and their registration in the registry.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace MiniTools.UI.Explorer {
  [Flags]
  public enum MtExplorerItemTypes {
    IsFile = 1, IsFolder = 2, IsDrive = 4, IsAnyContainer = IsFolder | IsDrive,
    IsNonSpecial = 8, IsReadOnly = 16, IsWritable = 32, HideExtensionOn = 64, HideExtensionOff = 128, HasIcon = 256
  }

  public class MtClickEventArgs : EventArgs { }

  public class MtExplorerMenuEventArgs : MtClickEventArgs {
    public MtExplorerMenuEventArgs(MtExplorerSelectedItems items) { SelectedItems = items; }
    public MtExplorerSelectedItems SelectedItems { get; }
  }

  public class MtExplorerSelectedItems {
    readonly string[] paths;
    public MtExplorerSelectedItems(string[] paths) { this.paths = paths; }
    public int Count => paths.Length;
    public string this[int index] => paths[index];
  }

  public delegate void MtClickEventHandler(MtExplorerMenuItem menuItem, MtClickEventArgs e);

  public class MtExplorerMenuItem {
    readonly List<string> extensions = new List<string>();
    public MtExplorerMenuItem(string text) { Text = text; }
    public string Text { get; }
    public string HelpText { get; set; }
    public bool ShowForMultipleItems { get; set; }
    public Color ForeColor { get; set; }
    public MtExplorerItemTypes ItemTypes { get; set; }
    public event MtClickEventHandler Click;
    public void AddExtension(string extension) { extensions.Add(extension.TrimStart('.')); }

    internal bool Matches(string path) {
      string ext = Path.GetExtension(path).TrimStart('.');
      return (ItemTypes & KindOf(path)) != 0
        && extensions.Any(e => e == "*" || string.Equals(e, ext, StringComparison.OrdinalIgnoreCase));
    }

    internal void OnClick(MtClickEventArgs e) { Click?.Invoke(this, e); }

    static MtExplorerItemTypes KindOf(string path) {
      string full = Path.GetFullPath(path);
      if (Path.GetPathRoot(full) == full) return MtExplorerItemTypes.IsDrive;
      if (Directory.Exists(full)) return MtExplorerItemTypes.IsFolder;
      return File.Exists(full) ? MtExplorerItemTypes.IsFile : 0;
    }
  }

  public class MtExplorerContextMenu {
    public static string ComponentName;
    public List<MtExplorerMenuItem> MenuItems { get; } = new List<MtExplorerMenuItem>();

    // The file manager's two calls: the entries shown for the selected paths, and running one of them.
    public MtExplorerMenuItem[] ItemsFor(string[] paths) {
      return MenuItems.Where(m => (paths.Length == 1 || m.ShowForMultipleItems) && paths.All(m.Matches)).ToArray();
    }

    public void Run(MtExplorerMenuItem item, string[] paths) {
      item.OnClick(new MtExplorerMenuEventArgs(new MtExplorerSelectedItems(paths)));
    }

    // The per-user class key of the type, e.g. Software\Classes\CLSID\{GUID}.
    static string KeyName(Type type) { return @"Software\Classes\CLSID\{" + type.GUID + "}"; }

    public static void AddMappings(Type type, MtExplorerItemTypes types) {
      using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName(type))) {
        key.SetValue("", ComponentName);
        key.SetValue("ItemTypes", (int)key.GetValue("ItemTypes", 0) | (int)types);
      }
    }

    public static void RemoveMappings(Type type, MtExplorerItemTypes types) {
      using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName(type), true)) {
        if (key == null) return;
        int left = (int)key.GetValue("ItemTypes", 0) & ~(int)types;
        if (left == 0) key.DeleteValue("ItemTypes", false);
        else key.SetValue("ItemTypes", left);
      }
    }

    public static void Uninstall(Type type) {
      Registry.CurrentUser.DeleteSubKeyTree(KeyName(type), false);
    }
  }
}
