using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.IO;
namespace XLExplorer
{
    [DesignerGenerated()]
    public partial class FileExplorer : UserControl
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
        private TreeNode rootnode;

        private string strfilter;

        private string strFileName;

        private string strPath;

        public FileExplorer() : base()
        {
            rootnode = null;
            strfilter = "*.*";
            strFileName = "";
            strPath = "";

            // 這個呼叫由 Windows Form 設計工具所需的。
            InitializeComponent();

            // 在 InitializeComponent() 呼叫之後加入任何初始設定
            rootnode = new TreeNode(System.IO.Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.System) + System.IO.Path.DirectorySeparatorChar), 0, 1);
            // rootnode must exist before this call, which adds it to the tree. It is the root of
            // the drive holding the system folder, e.g. "C:\" ("/" under Mono).
            initializeTree();
        }

        public string Drive
        {
            get
            {
                return rootnode.Text;
            }

            set
            {
                rootnode.Text = value;
                clearTree();
            }
        }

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

        /// <summary>
        /// Reading has side effects. A selected file node (image 2) only updates strFileName and
        /// leaves strPath on the last folder read. A folder node's Text is already its full path.
        /// Before any folder is selected, this returns "".
        /// </summary>
        public string Path
        {
            get
            {
                if (TreeView.SelectedNode is object)
                {
                    if (TreeView.SelectedNode.ImageIndex == 2)
                    {
                        strFileName = TreeView.SelectedNode.Text.Substring(TreeView.SelectedNode.Text.LastIndexOf(@"\") + 1);
                    }
                    else
                    {
                        strPath = TreeView.SelectedNode.Text;
                    }
                }

                return strPath;
            }
        }

        public string FileName
        {
            get
            {
                if (TreeView.SelectedNode is object)
                {
                    if (TreeView.SelectedNode.ImageIndex == 2)
                    {
                        strFileName = TreeView.SelectedNode.Text.Substring(TreeView.SelectedNode.Text.LastIndexOf(@"\") + 1);
                    }
                    else
                    {
                        strFileName = string.Empty;
                    }
                }

                return strFileName;
            }
        }

        private void initializeTree()
        {
            try
            {

                // Initialize the TreeView
                TreeView.Nodes.Add(rootnode);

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

        /// <summary>
        /// Node Text holds full paths, not names, which is why BuildDirectory uses Text. Files
        /// become child nodes with image 2 as well as list items. Access errors are written to
        /// the console, and the node keeps what was added before them.
        /// </summary>
        private void PopulateNode(TreeNode aNode)
        {
            Cursor = Cursors.WaitCursor;
            TreeNode n;
            int i;
            string sPath = BuildDirectory(aNode);

            // Populate the subnodes with any subdirectories
            i = 0;
            ListView.Items.Clear();
            try
            {
                int loopTo = Directory.GetDirectories(sPath).Length - 1;
                for (i = 0; i <= loopTo; i++)
                {
                    n = new TreeNode(Directory.GetDirectories(sPath)[i], 0, 1);
                    aNode.Nodes.Add(n);
                }

                int loopTo1 = Directory.GetFiles(sPath, strfilter).Length - 1;
                for (i = 0; i <= loopTo1; i++)
                {
                    n = new TreeNode(Directory.GetFiles(sPath, strfilter)[i], 2, 2);
                    ListView.Items.Add(System.IO.Path.GetFileName(n.Text), 2);
                    aNode.Nodes.Add(n);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            aNode.Expand();
            Cursor = Cursors.Arrow;
        }

        private string BuildDirectory(TreeNode aNode)
        {
            string strNode;
            // Uses Text rather than FullPath because each node's Text is already a full path;
            // FullPath would repeat the parent part. A root ending in the separator ("/" under
            // Mono, where "/\" reads as a network path) gets no backslash.
            strNode = aNode.Text;
            if (aNode.Text[aNode.Text.Length - 1] != System.IO.Path.DirectorySeparatorChar)
            {
                strNode = strNode + @"\";
            }

            return strNode;
        }

        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // If it's expanded or children have already been added: leave.
            if (e.Node.Nodes.Count > 0)
            {
                // A node that already has children is not rescanned. The list is rebuilt from its
                // file children (image 2).
                ListView.Items.Clear();
                int loopTo = e.Node.Nodes.Count - 1;
                for (int ia = 0; ia <= loopTo; ia++)
                {
                    if (e.Node.Nodes[ia].ImageIndex == 2)
                        ListView.Items.Add(System.IO.Path.GetFileName(e.Node.Nodes[ia].Text), 2);
                }

                return;
            }

            // File nodes are never populated.
            if (e.Node.ImageIndex != 2)
            {
                // Add the subitems.
                PopulateNode(e.Node);
            }
        }
    }
}
