using Microsoft.VisualBasic;
using System.IO;
namespace XLExplorer
{

	/// <summary>
	/// Shows the folders and files under one drive as a tree, reading a folder's contents the first
	/// time it is selected.
	/// </summary>
	public class DirTree : System.Windows.Forms.UserControl
	{
		
	    public DirTree()
		{
		    // Fields are set before InitializeComponent because building the tree reads the
		    // filter.
		    strfilter = "*.*";
		    strFileName = "";
		    strPath = "";

			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// The tree starts at the root of the system folder's drive, for example "C:\" (under
			// Mono, where the system folder is "", the root "/"). Images
			// 0 and 1 are a folder's normal and selected icons.
			rootnode = new System.Windows.Forms.TreeNode(System.IO.Path.GetPathRoot(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + System.IO.Path.DirectorySeparatorChar), 0, 1);
			initializeTree();
        }

		//UserControl overrides dispose to clean up the component list.
protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if ((components != null)) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		internal virtual System.Windows.Forms.TreeView Tree {
			get { return _Tree; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_Tree != null) {
					_Tree.AfterSelect -= tree_AfterSelect;
				}
				_Tree = value;
				if (_Tree != null) {
					_Tree.AfterSelect += tree_AfterSelect;
				}
			}
		}
		private System.Windows.Forms.TreeView _Tree;
		internal virtual System.Windows.Forms.ImageList ImageList1 {
			get { return _ImageList1; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_ImageList1 != null) {
				}
				_ImageList1 = value;
				if (_ImageList1 != null) {
				}
			}
		}
		private System.Windows.Forms.ImageList _ImageList1;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DirTree));
			this.Tree = new System.Windows.Forms.TreeView();
			this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			//
			//Tree
			//
			this.Tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Tree.ImageList = this.ImageList1;
			this.Tree.Name = "Tree";
			this.Tree.Size = new System.Drawing.Size(124, 100);
			this.Tree.TabIndex = 0;
			//
			//ImageList1
			//
			this.ImageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ImageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.ImageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream"));
			this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
			//
			//DirTree
			//
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.Tree });
			this.Name = "DirTree";
			this.Size = new System.Drawing.Size(124, 100);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Setting this renames the root and rebuilds its listing from scratch; "D:" also works
		/// because BuildDirectory adds the backslash.
		/// </summary>
		public string Drive {
			get { return rootnode.Text; }
			set
			{
				rootnode.Text = value;
				clearTree();
			}
		}
		private string strfilter;
		/// <summary>
		/// A new filter only affects folders read after it is set.
		/// </summary>
		public string Filter {
			get {
				return strfilter;
			}
			set {
				strfilter = value;
			}
		}
		private string strFileName;
		private string strPath;
		/// <summary>
		/// Node text holds the full path. Selecting a file keeps the last folder path and updates
		/// the file name as a side effect.
		/// </summary>
		public string Path {
			get {
				if (Tree.SelectedNode != null) {
					// Image index 2 marks file nodes.
					if (Tree.SelectedNode.ImageIndex == 2) {
						strFileName = Tree.SelectedNode.Text.Substring(Tree.SelectedNode.Text.LastIndexOf("\\") + 1);
					} else {
						strPath = Tree.SelectedNode.Text;
					}
				}
				return strPath;
			}
		}
		/// <summary>
		/// Returns the part after the last backslash; with nothing selected, the previous value is
		/// kept.
		/// </summary>
		public string FileName {
			get {
				if (Tree.SelectedNode != null) {
					if (Tree.SelectedNode.ImageIndex == 2) {
						strFileName = Tree.SelectedNode.Text.Substring(Tree.SelectedNode.Text.LastIndexOf("\\") + 1);
					} else {
						strFileName = string.Empty;
					}
				}
				return strFileName;
			}
		}
		private System.Windows.Forms.TreeNode rootnode;
		private void initializeTree()
		{
			try {
				Tree.Nodes.Add(rootnode);
				clearTree();
			} catch (System.Exception ex) {
				System.Console.WriteLine(ex.Message);
			}

		}

		private void tree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Skips files and folders that already have children, so an empty folder is read again
			// each time it is selected.
			if (e.Node.Nodes.Count > 0 | e.Node.ImageIndex == 2) {
				return;
			}
			PopulateNode(e.Node);
		}

private void PopulateNode(System.Windows.Forms.TreeNode aNode)
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			System.Windows.Forms.TreeNode tnodWork;
			int cnt;
			string strDirectory = BuildDirectory(aNode);
			// A folder that can't be read (no access, drive not ready) is written to the console;
			// the node keeps what was added before the error.
			try {
				for (cnt = 0; cnt <= System.IO.Directory.GetDirectories(strDirectory).Length - 1; cnt++) {
					tnodWork = new System.Windows.Forms.TreeNode(System.IO.Directory.GetDirectories(strDirectory)[cnt], 0, 1);
					aNode.Nodes.Add(tnodWork);
				}
				for (cnt = 0; cnt <= System.IO.Directory.GetFiles(strDirectory, strfilter).Length - 1; cnt++) {
					// Files use image 2 for both states, which is how Path and FileName tell them
					// apart.
					tnodWork = new System.Windows.Forms.TreeNode(System.IO.Directory.GetFiles(strDirectory, strfilter)[cnt], 2, 2);
					aNode.Nodes.Add(tnodWork);
				}
			} catch (System.Exception ex) {
				System.Console.WriteLine(ex.Message);
			}
			aNode.Expand();
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
		}

private string BuildDirectory(System.Windows.Forms.TreeNode aNode)
		{
			string strDir;

			strDir = aNode.Text;
			// Adds a trailing backslash when missing, so "C:\Windows" becomes "C:\Windows\". A root that
			// ends in the separator ("/" under Mono, where "/\" reads as a network path) gets none.
			if (aNode.Text[aNode.Text.Length - 1] != System.IO.Path.DirectorySeparatorChar) {
				strDir += @"\";
			}
			return strDir;
		}


/// <summary>
/// Drops every loaded level and reads only the root again.
/// </summary>
private void clearTree()
		{
			rootnode.Nodes.Clear();
			PopulateNode(rootnode);
		}


	}
}
