/*
 * Drives file-system browsing controls through their inner TreeView and ListView, as clicks would,
 * against a fresh temp folder tree for each test. Helpers find a control's first child of a type,
 * select a node by file name, and list a node's children as sorted name:imageIndex pairs, where
 * these tests expect 0 for folders and 2 for files. Each test checks the path and file name the
 * control reports after a selection and which children or list items appear. Several tests also
 * check that the cursor returns to the arrow after a folder cannot be read.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace XLExplorer.Tests {
  // Each test gets a folder tree under the temp folder: a.txt, b.log, sub/c.txt, sub/deep/.
  // Nodes are selected through each control's child TreeView, as a click would.
  public class ControlsTests : IDisposable {
    /// <summary>
    /// The GUID makes each test's folder unique, so runs never share or reuse a tree.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "xl" + Guid.NewGuid().ToString("N"));
    string Sub => Path.Combine(dir, "sub");

    public ControlsTests() {
      Directory.CreateDirectory(Path.Combine(Sub, "deep"));
      File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
      File.WriteAllText(Path.Combine(dir, "b.log"), "b");
      File.WriteAllText(Path.Combine(Sub, "c.txt"), "c");
    }
    /// <summary>
    /// The recursive delete removes the whole tree, including anything a test added or left
    /// half-deleted.
    /// </summary>
    public void Dispose() { Directory.Delete(dir, true); }

    static T Child<T>(Control c) where T : Control { return c.Controls.OfType<T>().First(); }
    static string Name(TreeNode n) { return Path.GetFileName(n.Text); }
    static TreeNode Pick(TreeView t, TreeNodeCollection nodes, string name) {
      var n = nodes.Cast<TreeNode>().First(x => Name(x) == name);
      t.SelectedNode = n;
      return n;
    }
    static string[] Names(TreeNode n) { return n.Nodes.Cast<TreeNode>().Select(x => Name(x) + ":" + x.ImageIndex).OrderBy(x => x).ToArray(); }
    /// <summary>
    /// Trailing slashes are trimmed, so a reported folder path compares equal to Sub whether or not
    /// it ends in "/".
    /// </summary>
    static string Full(string p) { return Path.GetFullPath(p).TrimEnd('/'); }

    // Walks from the top node for "/" down to this test's folder, as FolderTree and WindowsExplorer start at "/".
    TreeNode Walk(TreeView t) {
      var n = t.Nodes.Cast<TreeNode>().First(x => x.Text == "/");
      // Each segment of dir is picked in turn, so every level is selected, and its children are
      // listed, before the next lookup.
      foreach (var part in dir.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)) n = Pick(t, n.Nodes, part);
      return n;
    }

    [Fact]
    public void DirTree_ListsDriveFolderAndFollowsSelection() {
      var c = new DirTree { Filter = "*.txt" };
      c.Drive = dir;
      var t = Child<TreeView>(c);
      // The *.txt filter drops b.log while folders still appear.
      Assert.Equal(new[] { "a.txt:2", "sub:0" }, Names(t.Nodes[0]));
      var sub = Pick(t, t.Nodes[0].Nodes, "sub");
      Assert.Equal(Sub, Full(c.Path));
      Assert.Equal("", c.FileName);
      t.SelectedNode = t.Nodes[0];
      t.SelectedNode = sub;
      Assert.Equal(new[] { "c.txt:2", "deep:0" }, Names(sub));
      Pick(t, sub.Nodes, "c.txt");
      // FileName may carry a leading slash, so it is trimmed before comparing; Path stays the
      // containing folder when a file is picked.
      Assert.Equal("c.txt", c.FileName.TrimStart('/'));
      Assert.Equal(Sub, Full(c.Path));
      // A folder that can't be read is left empty and the cursor is restored.
      c.Drive = Path.Combine(dir, "none");
      Assert.Empty(t.Nodes[0].Nodes);
      Assert.Equal(Cursors.Arrow, c.Cursor);
    }

    [Fact]
    public void DriveList_ListsRootAsFixedAndReportsSelection() {
      var c = new DriveList();
      var lv = Child<ListView>(c);
      c.CreateControl();
      var root = lv.Items.Cast<ListViewItem>().First(i => i.Text == "/");
      int changed = 0;
      c.DriveChanged += () => changed++;
      root.Selected = true;
      // The test only requires a positive count, since one selection may raise DriveChanged more
      // than once.
      Assert.True(changed > 0);
      Assert.Equal("/", c.GetDrive);
      Assert.Equal("Fixed Drive", c.GetDType);
    }

    [Fact]
    public void FileExplorer_FillsListWithMatchingFiles() {
      var c = new FileExplorer { Filter = "*.txt" };
      c.Drive = dir;
      var t = Child<TreeView>(c);
      var list = Child<ListView>(c);
      var sub = Pick(t, t.Nodes[0].Nodes, "sub");
      // The list shows only the selected folder's files that match the filter; the deep folder
      // does not appear in it.
      Assert.Equal(new[] { "c.txt" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
      Assert.Equal(Sub, Full(c.Path));
      // A folder read before lists its file nodes again.
      t.SelectedNode = t.Nodes[0];
      Assert.Equal(new[] { "a.txt" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
      Pick(t, t.Nodes[0].Nodes, "a.txt");
      Assert.Equal("a.txt", c.FileName.TrimStart('/'));
      // Deleting deep after its node exists makes the next selection fail to read it, and the test
      // then only requires the cursor to be restored.
      Directory.Delete(Path.Combine(Sub, "deep"));
      Pick(t, sub.Nodes, "deep");
      Assert.Equal(Cursors.Arrow, c.Cursor);
    }

    [Fact]
    public void FolderTree_ReachesFolderFromRoot() {
      var c = new FolderTree();
      var t = Child<TreeView>(c);
      Assert.Equal("", c.Path);
      t.SelectedNode = t.Nodes[0];
      Assert.Equal("/", c.Path);
      Assert.Equal("/", c.Path);
      var n = Walk(t);
      // FolderTree lists folders only, so dir shows sub but neither a.txt nor b.log.
      Assert.Equal(new[] { "sub:0" }, Names(n));
      Assert.Equal(dir, Full(c.Path));
      var sub = Pick(t, n.Nodes, "sub");
      Assert.Equal(new[] { "deep:0" }, Names(sub));
      Assert.Equal(Sub, Full(c.Path));
      Directory.Delete(Path.Combine(Sub, "deep"));
      Pick(t, sub.Nodes, "deep");
      Assert.Equal(Cursors.Arrow, c.Cursor);
    }

    [Fact]
    public void WindowsExplorer_ShowsDrivesAndListsSelectedFolder() {
      var c = new WindowsExplorer { Filter = "*.txt" };
      var t = Child<TreeView>(c);
      // Drives whose type adds no node (1, 6) are left out; every other drive is one top node.
      var drives = Environment.GetLogicalDrives().Where(d => WindowsExplorer.GetDriveType(d) != 1 && WindowsExplorer.GetDriveType(d) != 6);
      Assert.Equal(drives, t.Nodes.Cast<TreeNode>().Select(n => n.Text));
      // The "/" node already has children before any selection, so Walk can pick the first path
      // segment straight away.
      Assert.NotEmpty(t.Nodes.Cast<TreeNode>().First(n => n.Text == "/").Nodes);
      Walk(t);
      Assert.Equal(new[] { "a.txt" }, c.Files.Cast<ListViewItem>().Select(i => i.Text));
      Assert.Equal(dir, Full(c.Path));
    }

    [Fact]
    public void WindowsExplorer_RaisesErrorsAndDoubleClicks() {
      var c = new WindowsExplorer();
      var t = Child<TreeView>(c);
      Exception error = null;
      ListViewItem clicked = null;
      c.onError += ex => error = ex;
      c.ListView_DblClick += item => clicked = item;
      var n = Walk(t);
      // Removing sub after its node was listed makes selecting it fail, and the control reports
      // the exception through onError rather than letting it leave Pick.
      Directory.Delete(Sub, true);
      Pick(t, n.Nodes, "sub");
      Assert.IsType<DirectoryNotFoundException>(error);
      t.SelectedNode = n;
      var list = Child<ListView>(c);
      list.Items[1].Focused = true;
      // OnDoubleClick is protected, so reflection raises it on the list, and ListView_DblClick
      // must hand over the focused item.
      typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
      Assert.Same(list.Items[1], clicked);
    }
  }
}
