// Example for XLExplorer: one form hosting the five browsing controls. An optional folder argument
// becomes the Drive of DirTree and FileExplorer; selections are printed as they change.
using System;
using System.Linq;
using System.Windows.Forms;
using XLExplorer;

static class Program {
  /// <summary>
  /// Takes the first child of type T; First throws if the control holds none, so each browsing
  /// control used below must host a TreeView or ListView.
  /// </summary>
  static T Child<T>(Control c) where T : Control { return c.Controls.OfType<T>().First(); }

  /// <summary>
  /// Windows Forms needs a single-threaded apartment for its message loop, drag-and-drop and
  /// clipboard.
  /// </summary>
  [STAThread]
  static void Main(string[] args) {
    var dirTree = new DirTree(); var driveList = new DriveList(); var fileExplorer = new FileExplorer();
    var folderTree = new FolderTree(); var explorer = new WindowsExplorer();
    // Only DirTree and FileExplorer take the folder argument; the other three start at their own
    // default.
    if (args.Length > 0) { dirTree.Drive = args[0]; fileExplorer.Drive = args[0]; }

    Child<TreeView>(dirTree).AfterSelect += (s, e) => Console.WriteLine("DirTree: Path=" + dirTree.Path + " FileName=" + dirTree.FileName);
    Child<TreeView>(fileExplorer).AfterSelect += (s, e) => Console.WriteLine("FileExplorer: Path=" + fileExplorer.Path + " FileName=" + fileExplorer.FileName);
    Child<TreeView>(folderTree).AfterSelect += (s, e) => Console.WriteLine("FolderTree: Path=" + folderTree.Path);
    Child<TreeView>(explorer).AfterSelect += (s, e) => Console.WriteLine("WindowsExplorer: Path=" + explorer.Path + " Files=" + explorer.Files.Count);
    // This prints only while an item is selected, so a change that leaves the drive list with no
    // selection stays silent.
    driveList.DriveChanged += () => {
      if (Child<ListView>(driveList).SelectedItems.Count > 0) Console.WriteLine("DriveList: " + driveList.GetDrive + " " + driveList.GetDType);
    };
    explorer.onError += ex => Console.WriteLine("WindowsExplorer onError: " + ex.Message);
    explorer.ListView_DblClick += item => Console.WriteLine("WindowsExplorer ListView_DblClick: " + item?.Text);

    // Three columns by two rows gives six cells for five controls: explorer spans two columns to
    // fill the second row. Percent styles are relative, so 33 each gives equal thirds.
    var grid = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 2 };
    for (int i = 0; i < 3; i++) grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33));
    for (int i = 0; i < 2; i++) grid.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
    foreach (Control c in new Control[] { dirTree, driveList, folderTree, fileExplorer, explorer }) { c.Dock = DockStyle.Fill; grid.Controls.Add(c); }
    grid.SetColumnSpan(explorer, 2);
    var form = new Form { Text = "XLExplorer: file-browsing controls", Width = 1000, Height = 640 };
    form.Controls.Add(grid);
    Application.Run(form);
  }
}
