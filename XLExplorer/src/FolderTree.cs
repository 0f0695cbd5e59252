using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.IO;

namespace XLExplorer {
    /// <summary>
    /// Folder-only tree rooted at the system drive, with no file list.
    /// </summary>
    [DesignerGenerated()]
    public class FolderTree : UserControl {

        // UserControl 覆寫 Dispose 為清除元件清單。
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing) {
            if (disposing && components is object) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // 為 Windows Form 設計工具的必要項
        private IContainer components;

        private TreeView _Tree;

        private ImageList _ImageList1;

        private TreeView Tree {
            get {
                return _Tree;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                if (_Tree is object) {
                    _Tree.AfterSelect -= tree_AfterSelect;
                }

                _Tree = value;
                if (_Tree is object) {
                    _Tree.AfterSelect += tree_AfterSelect;
                }
            }
        }

        internal virtual ImageList ImageList1 {
            get {
                return _ImageList1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                if (_ImageList1 is object) {
                }

                _ImageList1 = value;
                if (_ImageList1 is object) {
                }
            }
        }

        // 注意: 以下為 Windows Form 設計工具所需的程序
        // 可以使用 Windows Form 設計工具進行修改。
        // 請不要使用程式碼編輯器進行修改。
        [DebuggerStepThrough()]
        private void InitializeComponent() {
            components = new Container();
            var resources = new System.Resources.ResourceManager(typeof(FolderTree));
            Tree = new TreeView();
            ImageList1 = new ImageList(components);
            SuspendLayout();
            // 
            // Tree
            // 
            this.Tree.Dock = DockStyle.Fill;
            this.Tree.ImageList = ImageList1;
            this.Tree.Name = "Tree";
            this.Tree.Size = new Size(128, 116);
            this.Tree.TabIndex = 0;
            // 
            // ImageList1
            // 
            ImageList1.ColorDepth = ColorDepth.Depth8Bit;
            ImageList1.ImageSize = new Size(16, 16);
            ImageList1.ImageStream = (ImageListStreamer)resources.GetObject("ImageList1.ImageStream");
            ImageList1.TransparentColor = Color.Transparent;
            // 
            // FolderTree
            // 
            this.Controls.Add(this.Tree);
            this.Name = "FolderTree";
            this.Size = new Size(128, 116);
            ResumeLayout(false);
        }


        private TreeNode rootnode;

        private string strPath;

        public FolderTree() : base() {
            rootnode = null;
            strPath = "";

            // 這個呼叫由 Windows Form 設計工具所需的。
            InitializeComponent();

            // 在 InitializeComponent() 呼叫之後加入任何初始設定
            rootnode = new TreeNode(System.IO.Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System) + System.IO.Path.DirectorySeparatorChar), 0, 1);
            initializeTree();
        }

        public string Drive {
            get {
                return rootnode.Text;
            }

            // Renames the root and rescans it, using the new text as the root path.
            set {
                rootnode.Text = value;
                clearTree();
            }
        }

        public string Path {
            get {
                // The root is its own path; Remove below is only for folders under it.
                if (Tree.SelectedNode == rootnode) {
                    return rootnode.Text;
                }
                else if (Tree.SelectedNode is object) {
                    // FullPath joins root "C:\" and "Windows" with another backslash, giving
                    // "C:\\Windows". Remove(2, 1) returns "C:\Windows". Unlike WindowsExplorer,
                    // there is no trailing backslash.
                    strPath = Tree.SelectedNode.FullPath;
                    return strPath.Remove(2, 1);
                }
                else {
                    // With nothing selected yet, strPath is still empty and returned as it is.
                    return strPath.Length == 0 ? strPath : strPath.Remove(2, 1);
                }
            }
        }

        private void initializeTree() {
            try {

                // Initialize the TreeView
                Tree.Nodes.Add(rootnode);

                // Populate the root node with folders and files
                clearTree();
            }
            catch (Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }

        private void clearTree() {
            rootnode.Nodes.Clear();
            PopulateNode(rootnode);
        }

        /// <summary>
        /// Only subfolders are added, named by getDir, with image 0 (1 when selected). Access
        /// errors are written to the console, and the node keeps what was added before them.
        /// </summary>
        private void PopulateNode(TreeNode aNode) {
            Cursor = Cursors.WaitCursor;
            TreeNode n;
            int i;
            string sPath = BuildDirectory(aNode);

            // Populate the subnodes with any subdirectories
            i = 0;
            try {
                int loopTo = Directory.GetDirectories(sPath).Length - 1;
                for (i = 0; i <= loopTo; i++) {
                    n = new TreeNode(getDir(Directory.GetDirectories(sPath)[i]), 0, 1);
                    aNode.Nodes.Add(n);
                }
            }
            catch (Exception ex) {
                Console.WriteLine(ex.Message);
            }

            aNode.Expand();
            Cursor = Cursors.Arrow;
        }

        private string BuildDirectory(TreeNode aNode) {
            string strNode;
            strNode = aNode.FullPath;
            // Checks the node's own Text, so a root such as "C:\" (or "/" under Mono, where "/\" reads
            // as a network path) gets no second separator.
            if (aNode.Text[aNode.Text.Length - 1] != System.IO.Path.DirectorySeparatorChar) {
                strNode = strNode + @"\";
            }

            return strNode;
        }

        /// <summary>
        /// Each node is scanned once, on its first selection. Later changes on disk are not picked
        /// up until Drive is set again.
        /// </summary>
        private void tree_AfterSelect(object sender, TreeViewEventArgs e) {

            // If it's expanded or children have already been added: leave.
            if (e.Node.Nodes.Count > 0)
                return;

            // Add the subitems.
            PopulateNode(e.Node);
        }

        private string getDir(string sDir) {
            if (sDir.Length == 3) {
                return sDir;
            }
            else {
                // InStrRev is 1-based. For "C:\Windows" it gives 3, and Substring(3) is "Windows".
                var i = Strings.InStrRev(sDir, @"\", -1, CompareMethod.Text);
                return sDir.Substring(i);
            }
        }
    }
}
