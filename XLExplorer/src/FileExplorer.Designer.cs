using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace XLExplorer
{
    public partial class FileExplorer {

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            var resources = new System.Resources.ResourceManager(typeof(FileExplorer));

            this.TreeView = new System.Windows.Forms.TreeView();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ListView = new System.Windows.Forms.ListView();
            this.Splitter1 = new System.Windows.Forms.Splitter();
            this.SuspendLayout();
            //
            // TreeView
            //
            this.TreeView.Dock = System.Windows.Forms.DockStyle.Left;
            this.TreeView.ImageList = this.ImageList1;
            this.TreeView.Name = "TreeView";
            this.TreeView.Size = new System.Drawing.Size(140, 256);
            this.TreeView.TabIndex = 0;
            //
            // ImageList1
            //
            this.ImageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ImageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.ImageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream"));
            this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
            //
            // ListView
            //
            this.ListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListView.LargeImageList = this.ImageList1;
            this.ListView.Location = new System.Drawing.Point(140, 0);
            this.ListView.Name = "ListView";
            this.ListView.Size = new System.Drawing.Size(332, 256);
            this.ListView.SmallImageList = this.ImageList1;
            this.ListView.TabIndex = 1;
            this.ListView.View = System.Windows.Forms.View.List;
            //
            // Splitter1
            //
            this.Splitter1.Location = new System.Drawing.Point(140, 0);
            this.Splitter1.Name = "Splitter1";
            this.Splitter1.Size = new System.Drawing.Size(4, 256);
            this.Splitter1.TabIndex = 2;
            this.Splitter1.TabStop = false;
            //
            // FileExplorer
            //
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.Splitter1, this.ListView, this.TreeView });
            this.Name = "FileExplorer";
            this.Size = new System.Drawing.Size(472, 256);
            this.ResumeLayout(false);
        }

        internal virtual TreeView TreeView {
            get {
                return _TreeView;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                if (_TreeView != null) {
                    _TreeView.AfterSelect -= tree_AfterSelect;
                }
                _TreeView = value;
                if (_TreeView != null) {
                    _TreeView.AfterSelect += tree_AfterSelect;
                }
            }
        }

        internal virtual ListView ListView {
            get {
                return _ListView;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                if (_ListView != null) {
                }
                _ListView = value;
                if (_ListView != null) {
                }
            }
        }

        internal virtual Splitter Splitter1 {
            get {
                return _Splitter1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                if (_Splitter1 != null) {
                }
                _Splitter1 = value;
                if (_Splitter1 != null) {
                }
            }
        }

        internal virtual ImageList ImageList1 {
            get {
                return _ImageList1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                if (_ImageList1 != null) {
                }
                _ImageList1 = value;
                if (_ImageList1 != null) {
                }
            }
        }
        

        private TreeView _TreeView;

        private ListView _ListView;

        private Splitter _Splitter1;

        private System.Windows.Forms.ImageList _ImageList1;
    }
}
