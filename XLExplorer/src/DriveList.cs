/*
 * Lists the machine's logical drives in a details list view, one row per drive, with the drive
 * root in the first column and a type text in the second. Each drive's kind comes from the Windows
 * GetDriveType function and picks both the icon and the text. Drives of no-root-dir or RAM-disk
 * type are left out. Changing the selection raises DriveChanged, and handlers then read GetDrive
 * and GetDType to learn the chosen drive.
 */
using Microsoft.VisualBasic;
namespace XLExplorer
{

	public class DriveList : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Binds to the ANSI variant of the kernel function; it takes a root path such as "C:\" and
		/// returns one of the codes in dTypes.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("KERNEL32.DLL", EntryPoint = "GetDriveTypeA", ExactSpelling = true, SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
		public static extern int GetDriveType(string drive);
		/// <summary>
		/// Values mirror the numeric codes GetDriveType returns, so the switch in populateDrives
		/// can compare against them.
		/// </summary>
		private enum dTypes : int
		{
			DRIVE_UNKNOWN = 0,
			DRIVE_NO_ROOT_DIR = 1,
			DRIVE_REMOVABLE = 2,
			DRIVE_FIXED = 3,
			DRIVE_REMOTE = 4,
			DRIVE_CDROM = 5,
			DRIVE_RAMDISK = 6
		}

		/// <summary>
		/// Raised with no arguments; listeners must query this control for the new drive.
		/// </summary>
		public delegate void DriveChangedEventHandler();
		public event DriveChangedEventHandler DriveChanged;


		

public DriveList()
		{

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Add any initialization after the InitializeComponent() call
			populateDrives();

		}

		//UserControl overrides dispose to clean up the component list.
protected override void Dispose(bool disposing)
		{
			// Disposing components also disposes ImageList1, since it was created with that
			// container.
			if (disposing) {
				if ((components != null)) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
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
		internal virtual System.Windows.Forms.ColumnHeader Drive {
			get { return _Drive; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_Drive != null) {
				}
				_Drive = value;
				if (_Drive != null) {
				}
			}
		}
		private System.Windows.Forms.ColumnHeader _Drive;
		internal virtual System.Windows.Forms.ColumnHeader Type {
			get { return _Type; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_Type != null) {
				}
				_Type = value;
				if (_Type != null) {
				}
			}
		}
		private System.Windows.Forms.ColumnHeader _Type;
		protected virtual System.Windows.Forms.ListView ListView1 {
			get { return _ListView1; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				// Hooking the handler in the setter keeps DriveChanged tied to whichever list view
				// is assigned, and unhooks the old one.
				if (_ListView1 != null) {
					_ListView1.SelectedIndexChanged -= ListView1_SelectedIndexChanged;
				}
				_ListView1 = value;
				if (_ListView1 != null) {
					_ListView1.SelectedIndexChanged += ListView1_SelectedIndexChanged;
				}
			}
		}
		private System.Windows.Forms.ListView _ListView1;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DriveList));
			this.ListView1 = new System.Windows.Forms.ListView();
			this.Drive = new System.Windows.Forms.ColumnHeader();
			this.Type = new System.Windows.Forms.ColumnHeader();
			this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			//
			//ListView1
			//
			this.ListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.Drive,
				this.Type
			});
			this.ListView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ListView1.FullRowSelect = true;
			this.ListView1.Location = new System.Drawing.Point(0, 0);
			this.ListView1.Name = "ListView1";
			this.ListView1.Size = new System.Drawing.Size(208, 108);
			this.ListView1.SmallImageList = this.ImageList1;
			this.ListView1.TabIndex = 1;
			this.ListView1.View = System.Windows.Forms.View.Details;
			//
			//Drive
			//
			this.Drive.Text = "Drive";
			//
			//Type
			//
			this.Type.Text = "Type";
			this.Type.Width = 124;
			//
			//ImageList1
			//
			this.ImageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.ImageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream"));
			this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
			//
			//DriveList
			//
			this.Controls.Add(this.ListView1);
			this.Name = "DriveList";
			this.Size = new System.Drawing.Size(208, 108);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Reads the first selected row; when nothing is selected, SelectedItems[0] throws and the
		/// second listed row (index 1) is used instead.
		/// </summary>
		public string GetDrive {
			get {
				System.Windows.Forms.ListViewItem l;
				try {
					l = ListView1.SelectedItems[0];
				} catch {
					l = ListView1.Items[1];
				}
				return l.Text;
			}
		}
		public string GetDType {
			get {
				System.Windows.Forms.ListViewItem l;
				try {
					l = ListView1.SelectedItems[0];
				} catch {
					l = ListView1.Items[1];
				}
				// SubItems[1] holds the type text added in populateDrives, such as "Fixed Drive".
				return l.SubItems[1].Text;
			}
		}
private void populateDrives()
		{
			System.Windows.Forms.ListViewItem Item = default(System.Windows.Forms.ListViewItem);

			string[] sDrives = System.Environment.GetLogicalDrives();
			//Pass each drive to the GetDriveType API
			//Returns constant (see dTypes above) that represents the drive type
		    foreach (string sDrive in sDrives) {
		        Item = null;
		        // The int result is widened to long, and each case's int constant is compared as a
		        // long.
		        long driveType = GetDriveType(sDrive);
		        switch (driveType) {
		            case (int) dTypes.DRIVE_UNKNOWN:
		                // The second argument is an index into ImageList1; for example, a fixed
		                // drive "C:\" gets image 1 and the text "Fixed Drive".
		                Item = new System.Windows.Forms.ListViewItem(sDrive, 6);
		                Item.SubItems.Add("Unknown Drive");
		                break;
		            // This case and the RAM-disk case leave Item null, so those drives are not
		            // listed; a code outside 0 to 6 matches no case either.
		            case (int) dTypes.DRIVE_NO_ROOT_DIR:
		                break;
		            case (int) dTypes.DRIVE_REMOVABLE:
		                Item = new System.Windows.Forms.ListViewItem(sDrive, 5);
		                Item.SubItems.Add("Removable Drive");
		                break;
		            case (int) dTypes.DRIVE_FIXED:
		                Item = new System.Windows.Forms.ListViewItem(sDrive, 1);
		                Item.SubItems.Add("Fixed Drive");
		                break;
		            case (int) dTypes.DRIVE_REMOTE:
		                Item = new System.Windows.Forms.ListViewItem(sDrive, 3);
		                Item.SubItems.Add("Remote Drive");
		                break;
		            case (int) dTypes.DRIVE_CDROM:
		                Item = new System.Windows.Forms.ListViewItem(sDrive, 2);
		                Item.SubItems.Add("CD-Rom");
		                break;
		            case (int) dTypes.DRIVE_RAMDISK:
		                break;
		        }
		        if (Item != null) {
		            ListView1.Items.Add(Item);
		        }
		    }
		}

		private void ListView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		    // With no subscriber the null-conditional call does nothing.
		    DriveChanged?.Invoke();
		}


	}
}
