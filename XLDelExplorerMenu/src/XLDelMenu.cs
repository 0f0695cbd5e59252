/*
 * Adds entries to the Explorer context menu that pass the selected items to an external
 * XLDelete.exe program. The constructor builds three items. The file and folder items share
 * menuItem_Click, and the drive item uses driveItem_Click. The COM register and unregister
 * functions add or remove the type mappings with one flag mask, and unregistering also uninstalls
 * the type. Each click handler builds a command-line string, gets the folder from GetPath, then
 * starts the program, showing the same error box if the folder is null or the start fails.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MiniTools.UI.Explorer;

namespace XLDelExplorerMenu {
  /// <summary>
  /// This Guid is the COM class identifier that registration records for this extension.
  /// </summary>
  [Guid("d1898065-c17b-41a9-8361-6cfa1eeb9cf2")]
  public class XLDelMenu : MtExplorerContextMenu {
    
    /// <summary>
    /// Each item sets its own ItemTypes, so files, folders and drives each get a separate entry.
    /// </summary>
    public XLDelMenu() : base()
    {
      this.MenuItems.Add(this.NewFileItem());
      this.MenuItems.Add(this.NewFolderItem());
      this.MenuItems.Add(this.NewDriveItem());
    }
				
    #region Registration

    [ComRegisterFunction()]
    public static void RegisterMappings(System.Type type)
    {
      ComponentName = "XLDelMenu";
      // The flag mask matches the one in UnregisterMappings, so removal undoes exactly what
      // registration added; change both together.
      AddMappings(type,	MtExplorerItemTypes.IsAnyContainer | 
        MtExplorerItemTypes.IsFile |	MtExplorerItemTypes.IsNonSpecial  |
        MtExplorerItemTypes.IsReadOnly | MtExplorerItemTypes.IsWritable |
        MtExplorerItemTypes.HideExtensionOn | MtExplorerItemTypes.HideExtensionOff |
        MtExplorerItemTypes.HasIcon);
    }

    [ComUnregisterFunction()]
    public static void UnregisterMappings(System.Type type)
    {
      RemoveMappings(type, MtExplorerItemTypes.IsAnyContainer | 
        MtExplorerItemTypes.IsFile |	MtExplorerItemTypes.IsNonSpecial  |
        MtExplorerItemTypes.IsReadOnly | MtExplorerItemTypes.IsWritable |
        MtExplorerItemTypes.HideExtensionOn | MtExplorerItemTypes.HideExtensionOff |
        MtExplorerItemTypes.HasIcon);
      // Uninstall runs only after the mappings are removed.
      Uninstall(type);
    }
				 
    #endregion

    #region IContextMenu implementation

    private MtExplorerMenuItem NewFileItem()
    {
      MtExplorerMenuItem ret = new MtExplorerMenuItem("Remove with XL Delete");
      ret.Click += new MtClickEventHandler(menuItem_Click);
      ret.HelpText = "Securely delete with XL Delete.";
      ret.AddExtension("*");
      ret.ShowForMultipleItems = true;
      ret.ForeColor = Color.Red;
      // Only this flag differs from the folder item, along with the help text.
      ret.ItemTypes = MtExplorerItemTypes.IsFile;
      return ret;
    }

    private MtExplorerMenuItem NewFolderItem()
    {
      MtExplorerMenuItem ret = new MtExplorerMenuItem("Remove with XL Delete");
      ret.HelpText = "Securely delete (including all files and subfolders) with XL Delete.";
      ret.Click += new MtClickEventHandler(menuItem_Click);
      ret.AddExtension("*"); 
      ret.ShowForMultipleItems = true;
      ret.ForeColor = Color.Red;
      ret.ItemTypes = MtExplorerItemTypes.IsFolder;
      return ret;
    }

    private MtExplorerMenuItem NewDriveItem()
    {
      MtExplorerMenuItem ret = new MtExplorerMenuItem("Wipe the free space.");
      ret.HelpText = "Securely wipe the drive's free space with XL Delete.";
      ret.Click += new MtClickEventHandler(driveItem_Click);
      ret.AddExtension("*"); 
      // The drive handler reads only the first selected item, so this item is limited to a single
      // selection.
      ret.ShowForMultipleItems = false;
      ret.ItemTypes = MtExplorerItemTypes.IsDrive;
      return ret;
    }

    #endregion
        
    #region EventHandlers

    // Invoke if menu item is clicked
    // You can read the selected items out of the event parameters.
    private void menuItem_Click(MtExplorerMenuItem menuItem, MtClickEventArgs e) 
    {
      string sPath;
      StringBuilder sb = new StringBuilder();
      
      MtExplorerSelectedItems list = ((MtExplorerMenuEventArgs) e).SelectedItems;
      int len = list.Count;

      // An empty selection does nothing, with no message and no process.
      if(len > 0)
      {
        // Each path is quoted and followed by a space, so paths with spaces stay single arguments.
        // For example, C:\a b.txt and D:\c give "C:\a b.txt" "D:\c " with one trailing space.
        for(int i = 0; i < len; i++)
        {
          sb.Append("\"");
          sb.Append(list[i]);
          sb.Append("\" ");
        }

        sPath = GetPath();

        if(sPath == null)
        {
          MessageBox.Show("Could not find the XL Delete path.  Please run the repair feature.", "Corrupt Settings Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        try
        {
          // Any exception from starting the program is caught and shown as the same missing-path
          // message.
          Process.Start(sPath + "\\XLDelete.exe", sb.ToString());
        }
        catch
        {
          MessageBox.Show("Could not find the XL Delete path.  Please run the repair feature.", "Corrupt Settings Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    private void driveItem_Click(MtExplorerMenuItem menuItem, MtClickEventArgs e) 
    {
      string sPath;
      StringBuilder sb = new StringBuilder();
      
      MtExplorerSelectedItems list = ((MtExplorerMenuEventArgs) e).SelectedItems;
      int len = list.Count;

      if(len > 0)
      {
        // The wipe flag goes before the first selected item, which is not quoted. For example, C:\
        // gives -w C:\.
        sb.Append("-w ");
        sb.Append(list[0]);

        sPath = GetPath();

        if(sPath == null)
        {
          MessageBox.Show("Could not find the XL Delete path.  Please run the repair feature.", "Corrupt Settings Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        try
        {
          Process.Start(sPath + "\\XLDelete.exe", sb.ToString());
        }
        catch
        {
          MessageBox.Show("Could not find the XL Delete path.  Please run the repair feature.", "Corrupt Settings Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    private string GetPath()
    {
      try
      {
        // The tool is looked for beside this extension's own file, whichever program hosts it.
        // A null return means the folder could not be worked out, and both click handlers show the
        // repair message then.
        return System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      }
      catch
      {
        // Any exception while reading the assembly location becomes null, which the callers treat
        // as a missing install folder.
        return null;
      }
    }

    #endregion
  }
}
