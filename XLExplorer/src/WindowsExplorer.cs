/*
 * Shows the machine's logical drives in a tree on the left and the files of the selected folder in
 * a list on the right. The constructor runs InitializeComponent first, whose property setters hook
 * Tree.AfterSelect and ListView.DoubleClick. It then runs initializeTree, which adds the drive
 * nodes and loads the first fixed drive. Selecting a node lists its files that match Filter; a
 * node with no children yet is then filled with its subfolders. The field strPath is shared by
 * PopulateNode, tree_AfterSelect and the Path property, and always holds the last directory built.
 * Read errors go to onError, and double-clicks go to ListView_DblClick.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace XLExplorer
{
    [DesignerGenerated()]
    public class WindowsExplorer : UserControl
    {

        // UserControl 覆寫 Dispose 為清除元件清單。
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components is object)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // 為 Windows Form 設計工具的必要項
        private IContainer components;

        private TreeView _Tree;

        private Splitter _Splitter1;

        private ListView _ListView;

        private ImageList _ImageList1;

        private TreeView Tree
        {
            get
            {
                return _Tree;
            }

            // The old tree's handler is removed before the new one is attached, so swapping the
            // control never leaves tree_AfterSelect subscribed twice or still bound to a discarded
            // tree; Synchronized locks on this instance.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_Tree is object)
                {
                    _Tree.AfterSelect -= tree_AfterSelect;
                }

                _Tree = value;
                if (_Tree is object)
                {
                    _Tree.AfterSelect += tree_AfterSelect;
                }
            }
        }

        private Splitter Splitter1
        {
            get
            {
                return _Splitter1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_Splitter1 is object)
                {
                }

                _Splitter1 = value;
                if (_Splitter1 is object)
                {
                }
            }
        }

        private ListView ListView
        {
            get
            {
                return _ListView;
            }

            // Same detach-then-attach pattern as Tree, here for DoubleClick, so
            // ListView_DoubleClick fires once per double-click on the current list only.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_ListView is object)
                {
                    _ListView.DoubleClick -= ListView_DoubleClick;
                }

                _ListView = value;
                if (_ListView is object)
                {
                    _ListView.DoubleClick += ListView_DoubleClick;
                }
            }
        }

        private ImageList ImageList1
        {
            get
            {
                return _ImageList1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_ImageList1 is object)
                {
                }

                _ImageList1 = value;
                if (_ImageList1 is object)
                {
                }
            }
        }

        // 注意: 以下為 Windows Form 設計工具所需的程序
        // 可以使用 Windows Form 設計工具進行修改。
        // 請不要使用程式碼編輯器進行修改。
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new System.Resources.ResourceManager(typeof(WindowsExplorer));
            Tree = new TreeView();
            ImageList1 = new ImageList(components);
            ListView = new ListView();
            Splitter1 = new Splitter();
            SuspendLayout();
            // 
            // Tree
            // 
            this.Tree.Dock = DockStyle.Left;
            this.Tree.ImageList = ImageList1;
            this.Tree.Name = "Tree";
            this.Tree.Size = new Size(180, 368);
            this.Tree.TabIndex = 0;
            // 
            // ImageList1
            // 
            ImageList1.ColorDepth = ColorDepth.Depth8Bit;
            ImageList1.ImageSize = new Size(16, 16);
            ImageList1.ImageStream = (ImageListStreamer)resources.GetObject("ImageList1.ImageStream");
            ImageList1.TransparentColor = Color.Transparent;
            // 
            // ListView
            // 
            this.ListView.Dock = DockStyle.Fill;
            this.ListView.LargeImageList = ImageList1;
            this.ListView.Location = new Point(180, 0);
            this.ListView.Name = "ListView";
            this.ListView.Size = new Size(432, 368);
            this.ListView.SmallImageList = ImageList1;
            this.ListView.TabIndex = 1;
            this.ListView.View = View.List;
            // 
            // Splitter1
            // 
            this.Splitter1.Location = new Point(180, 0);
            this.Splitter1.Name = "Splitter1";
            this.Splitter1.Size = new Size(4, 368);
            this.Splitter1.TabIndex = 2;
            this.Splitter1.TabStop = false;
            // 
            // WindowsExplorer
            // 
            this.Controls.AddRange(new Control[] { Splitter1, ListView, Tree });
            this.Name = "WindowsExplorer";
            this.Size = new Size(612, 368);
            ResumeLayout(false);
        }

        /// <summary>
        /// These are the values GetDriveType returns; initializeTree switches on them.
        /// </summary>
        private enum dTypes
        {
            DRIVE_UNKNOWN = 0,
            /// <summary>
            /// initializeTree has no case for this value or DRIVE_RAMDISK, so such drives get no
            /// node.
            /// </summary>
            DRIVE_NO_ROOT_DIR = 1,
            DRIVE_REMOVABLE = 2,
            DRIVE_FIXED = 3,
            DRIVE_REMOTE = 4,
            DRIVE_CDROM = 5,
            DRIVE_RAMDISK = 6
        }

        public delegate void onErrorEventHandler(Exception ex);
        /// <summary>
        /// Raised only from the catch blocks of PopulateNode and tree_AfterSelect; with no
        /// subscriber the exception is dropped and the list simply stays empty or partial.
        /// </summary>
        public event onErrorEventHandler onError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                onErrorEvent = (onErrorEventHandler)System.Delegate.Combine(onErrorEvent, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                onErrorEvent = (onErrorEventHandler)System.Delegate.Remove(onErrorEvent, value);
            }
        }

        public delegate void ListView_DblClickEventHandler(ListViewItem item);
        /// <summary>
        /// Raised by ListView_DoubleClick with the list's FocusedItem.
        /// </summary>
        public event ListView_DblClickEventHandler ListView_DblClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                ListView_DblClickEvent = (ListView_DblClickEventHandler)System.Delegate.Combine(ListView_DblClickEvent, value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                ListView_DblClickEvent = (ListView_DblClickEventHandler)System.Delegate.Remove(ListView_DblClickEvent, value);
            }
        }

        public WindowsExplorer() : base()
        {
            onErrorEvent = null;
            ListView_DblClickEvent = null;
            // rootnode must start null so initializeTree can claim the first fixed drive it meets.
            rootnode = null;
            strPath = "";
            strfilter = "*.*";
            strFileName = "";

            // 這個呼叫由 Windows Form 設計工具所需的。
            InitializeComponent();

            // 在 InitializeComponent() 呼叫之後加入任何初始設定
            initializeTree();
        }

        private onErrorEventHandler onErrorEvent;

        private ListView_DblClickEventHandler ListView_DblClickEvent;

        private TreeNode rootnode;

        /// <summary>
        /// Holds the directory from BuildDirectory, with a trailing separator and, below a drive, a
        /// doubled separator after the drive root; Path strips that doubled separator.
        /// </summary>
        private string strPath;

        private string strfilter;

        private string strFileName;

        /// <summary>
        /// Returns the live item collection, so callers see each later refill and can change it
        /// directly.
        /// </summary>
        public ListView.ListViewItemCollection Files
        {
            get
            {
                return ListView.Items;
            }
        }

        public ListView.SelectedListViewItemCollection ListView_MultiSelected
        {
            get
            {
                return ListView.SelectedItems;
            }
        }

        public ListView.SelectedIndexCollection ListView_MultiSelectedIndices
        {
            get
            {
                return ListView.SelectedIndices;
            }
        }

        public ListViewItem ListView_Selected
        {
            get
            {
                return ListView.FocusedItem;
            }
        }

        public int ListView_SelectedIndex
        {
            get
            {
                return ListView.FocusedItem.Index;
            }
        }

        /// <summary>
        /// Passed to Directory.GetFiles as the search pattern; a new value shows only on the next
        /// node selection or population, not in the current list.
        /// </summary>
        public string Filter
        {
            get
            {
                return strfilter;
            }

            set
            {
                strfilter = value;
            }
        }

        public string Drive
        {
            get
            {
                return rootnode.Text;
            }

            // FullPath starts from rootnode's Text, so renaming it to another drive root such as
            // "D:\" and reloading makes the tree browse that drive.
            set
            {
                rootnode.Text = value;
                clearTree();
            }
        }

        public string Path
        {
            get
            {
                // Example: the folder "Windows" under "C:\" has FullPath "C:\" + "\" + "Windows",
                // so strPath is "C:\\Windows\"; Remove(2, 1) deletes the doubled separator, giving
                // "C:\Windows\". A drive root such as "C:\" has nothing doubled and is returned as
                // it is.
                if (strPath == rootnode.Text)
                {
                    return strPath;
                }
                else
                {
                    return strPath.Remove(2, 1);
                }
            }
        }

        private void initializeTree()
        {
            TreeNode n = default;
            // Each entry is a drive root string such as "C:\", which is also used as the node
            // text.
            var driveList = Environment.GetLogicalDrives();
            // Each drive type gets its own image index. Only unknown, removable, fixed, remote and
            // CD-ROM drives create a new node.
            int x = 0;
            while (x < driveList.Length)
            {
                string drive = driveList[x];
                // Reset on each pass so that a skipped drive type adds no node.
                n = null;
                int dt = GetDriveType(drive);
                switch (dt)
                {
                    case (int)dTypes.DRIVE_CDROM:
                        {
                            n = new TreeNode(drive, 5, 5);
                            break;
                        }

                    case (int)dTypes.DRIVE_FIXED:
                        {
                            n = new TreeNode(drive, 4, 4);
                            // The first fixed drive in GetLogicalDrives order becomes rootnode,
                            // and strPath matches its text, so Path returns it unchanged.
                            if (rootnode is null)
                            {
                                rootnode = n;
                                strPath = rootnode.Text;
                            }
                            break;
                        }

                    case (int)dTypes.DRIVE_UNKNOWN:
                        {
                            n = new TreeNode(drive, 9, 9);
                            break;
                        }

                    case (int)dTypes.DRIVE_REMOTE:
                        {
                            n = new TreeNode(drive, 6, 6);
                            break;
                        }

                    case (int)dTypes.DRIVE_REMOVABLE:
                        {
                            n = new TreeNode(drive, 8, 8);
                            break;
                        }
                }

                if (n is object)
                {
                    Tree.Nodes.Add(n);
                }
                x = x + 1;
            }

            // Only rootnode is loaded here; other drive nodes stay empty until selected. With no
            // fixed drive rootnode is still null, so clearTree throws and the message is only
            // written to the console.
            try
            {

                // Populate the root node with folders and files

                clearTree();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void clearTree()
        {
            rootnode.Nodes.Clear();
            PopulateNode(rootnode);
        }

        private void PopulateNode(TreeNode aNode)
        {
            Cursor = Cursors.WaitCursor;
            TreeNode n;
            int i;
            string[] dirs;
            string sPath = BuildDirectory(aNode);
            i = 0;
            // Set before any disk access, so Path names this node even if the listing fails.
            strPath = sPath;
            ListView.Clear();

            // Access errors are reported through onError
            try
            {
                // Folders are read before files, so a failing GetDirectories lists no files, while
                // a failing GetFiles keeps the folder nodes already added.
                dirs = Directory.GetDirectories(sPath);

                // Populate the subnodes with any subdirectories
                int loopTo = dirs.Length - 1;
                for (i = 0; i <= loopTo; i++)
                {
                    // The node holds only the last path segment, which is why BuildDirectory
                    // rebuilds the full path from FullPath.
                    n = new TreeNode(getDir(dirs[i]), 0, 1);
                    aNode.Nodes.Add(n);
                }

                dirs = Directory.GetFiles(sPath, strfilter);
                int loopTo1 = dirs.Length - 1;
                for (i = 0; i <= loopTo1; i++)
                {
                    ListView.Items.Add(System.IO.Path.GetFileName(dirs[i]), 2);
                }
            }
            catch (Exception ex)
            {
                if (onErrorEvent is object)
                {
                    onErrorEvent(ex);
                }
            }

            aNode.Expand();
            Cursor = Cursors.Arrow;
        }

        private string BuildDirectory(TreeNode aNode)
        {
            string strNode;
            strNode = aNode.FullPath;
            // Tests the node's own Text, not FullPath, so a drive root like "C:\" (or "/" under
            // Mono, where "/\" reads as a network path) does not get a second separator.
            // Text must not be empty, or the index throws.
            if (aNode.Text[aNode.Text.Length - 1] != System.IO.Path.DirectorySeparatorChar)
            {
                strNode = strNode + @"\";
            }

            return strNode;
        }

        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string sPath = BuildDirectory(e.Node);
            int i;
            string[] dirs;
            strPath = sPath;
            // A top-level node whose text differs from rootnode's is another drive; it becomes
            // rootnode so that Path returns its text unchanged. The non-short-circuit & evaluates
            // both sides, so rootnode must already be set.
            if (e.Node.Parent is null & e.Node.Text != rootnode.Text)
            {
                rootnode = e.Node;
                strPath = rootnode.Text;
            }

            // When the node has no children yet, PopulateNode below clears this list and fills it
            // again with the same files.
            ListView.Clear();
            try
            {
                i = Directory.GetFiles(sPath, strfilter).Length - 1;
                dirs = Directory.GetFiles(sPath, strfilter);
                for (int j = 0; j <= i; j++)
                    ListView.Items.Add(System.IO.Path.GetFileName(dirs[j]), 2);
            }
            catch (Exception ex)
            {
                if (onErrorEvent is object)
                {
                    onErrorEvent(ex);
                }
            }

            // If it's expanded or children have already been added: leave.
            if (e.Node.Nodes.Count > 0)
                return;

            // Add the subitems.
            PopulateNode(e.Node);
        }

        /// <summary>
        /// Calls the ANSI entry point with a root path such as "C:\"; the returned integer is one
        /// of the dTypes values.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetDriveTypeA", ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetDriveType(string drive);

        private string getDir(string sDir)
        {
            // A three-character path such as "C:\" is returned whole, since it has no segment
            // after the separator.
            if (sDir.Length == 3)
            {
                return sDir;
            }
            else
            {
                // InStrRev gives the 1-based position of the last backslash, which as a 0-based
                // Substring start skips it: for "C:\Windows" it returns 3, and the result is
                // "Windows".
                var i = Strings.InStrRev(sDir, @"\", -1, CompareMethod.Text);
                return sDir.Substring(i);
            }
        }

        private void ListView_DoubleClick(object sender, EventArgs e)
        {
            if (ListView_DblClickEvent is object)
            {
                // FocusedItem can be null when no item has focus, and handlers receive it as it
                // is.
                ListView_DblClickEvent(ListView.FocusedItem);
            }
        }
    }
}
