/*
 * Builds a folder tree of My Computer (desktop, documents, favourites, drives) and a network
 * branch, and keeps it in step with a path text box. OnLoad fills the tree on a background task,
 * and every node change is passed to the UI thread through InvokeAction; the start path is then
 * put in the box. Typing an existing folder sets SelectedPath, which expands and selects the
 * matching node and raises ValueChanged. Selecting a node writes its Tag path back into the box.
 * Each node's Tag holds its folder path or a marker, and expanding a node loads subfolders or
 * lists network servers and shares only when first needed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ScanToPDF;
using ScanToPDF.UI;
using ScanToPDF.Extensions;
using System.Runtime.InteropServices;
using QWhale.Common;
using Win32Interop.Shell32;
using Win32Interop.User32;
using System.Threading.Tasks;
using NativeMethods = Win32Interop.Shell32.NativeMethods;

namespace ScanToPDFUI.WinForms.Controls
{
	/// <summary>
	/// Allows to select a specific folder in the file system hierarchy
	/// </summary>
	public partial class FolderSelectionUserControl : UserControl
	{
		/// <summary>
		/// Tag marker for a node with no folder path of its own, or whose network children are
		/// still to be listed. Directory calls on it throw and are caught, and it is never copied
		/// into the path box.
		/// </summary>
		private const string STR_Unexplored = "?";
		/// <summary>
		/// Tag marker set on a network node once its networks have been listed, so expanding it
		/// again adds nothing.
		/// </summary>
		private const string STR_Ref = "*";

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FolderSelectionUserControl"/> class.
		/// </summary>
		public FolderSelectionUserControl()
		{
			InitializeComponent();

			// Only text naming an existing directory updates SelectedPath, so partial typing is
			// ignored. Exists and the setter's node search run on every keystroke, and any
			// exception is swallowed.
			this.folderPath.TextChanged += (sender, e) =>
			{
				// change the value of the SelectedPath property everytime the user changes the path
				try
				{
					if (System.IO.Directory.Exists(this.folderPath.Text))
						this.SelectedPath = this.folderPath.Text;
				}
				catch
				{
				}
			};
			this.folderTreeView.HideSelection = false;
			// On double click, an expanded node is explored again, which adds any subfolders not
			// yet loaded to it and to its children.
			this.folderTreeView.DoubleClick += (sender, e) => 
            {
                TreeNode treeNode = this.folderTreeView.SelectedNode;
                if (treeNode != null)
                {
                    if (!treeNode.IsExpanded)
                        treeNode.Collapse();
                    else
                        ExploreTreeNode(folderTreeView.SelectedNode);
                }
            };
			// Copies the selected node's Tag into the path box, which runs the TextChanged handler
			// above and so sets SelectedPath when the folder exists.
			this.folderTreeView.AfterSelect += (sender, e) => 
			{
				TreeNode treeNode = e.Node;
				if (treeNode != null)
				{
					// Network group nodes carry no folder path, so they are skipped by icon index.
					if (treeNode.ImageIndex != (int)FolderViewIconsIndexEnum.MicrosoftWindowsNetwork &&
						treeNode.ImageIndex != (int)FolderViewIconsIndexEnum.MyNetworkPlaces &&
						treeNode.ImageIndex != (int)FolderViewIconsIndexEnum.Network)
					{
						// Every node this class builds sets Tag, which this call needs.
						string fpath = treeNode.Tag.ToString();
						// Markers are filtered out, so selecting My Computer or a network
						// placeholder leaves the box unchanged.
						if (!string.IsNullOrWhiteSpace(fpath) && fpath != STR_Unexplored && fpath != STR_Ref)
						{
							this.folderPath.Text = fpath;
						}
					}
				}
			};
			this.folderTreeView.AfterExpand += this.folderTreeViewAfterExpand;
		}

		#endregion
		/// <summary>
		/// Loads the images to the folder tree.
		/// </summary>
		/// <param name="resourcer">The resourcer.</param>
		public void LoadResources(IResourcer resourcer)
		{
			// Icons are 16 by 16 pixels and are requested in enum order, so each image's position
			// matches a FolderViewIconsIndexEnum value. If loading fails, the tree shows no icons.
			Size size = new Size(16, 16);
			try
			{
				List<Image> list = resourcer.GetImageList("FolderView", typeof(FolderViewIconsIndexEnum), size);
				this.folderTreeView.ImageList = WinformsHelper.GetImageListFromListOfImages(list, size);
 			}
            catch (Exception)
			{
			}
		}

		#region UI Overrides
		/// <summary>
		/// Indexes of the icons in the folder view image list.
		/// </summary>
		private enum FolderViewIconsIndexEnum : int
		{
			/// <summary>
			/// Values are image list positions. Node ImageIndex settings and the checks in
			/// AfterSelect and folderTreeViewAfterExpand rely on this order (the literal 8 there is
			/// NetworkNode), so new icons belong at the end.
			/// </summary>
			Folder,				// 0
			OpenFolder,			// 1
			Favourites,			// 2
			Desktop,			// 3
			MyDocuments,		// 4
			MyComputer,			// 5
			RemovableDrive,		// 6
			Network,			// 7
			NetworkNode,		// 8
			MicrosoftWindowsNetwork,  //9
			Server,				// 10
			Domain,				// 11
			HDD,				// 12
			CDRom,				// 13
			NetworkDrive,		// 14
			MyNetworkPlaces,	// 15
			NetworkShare,		// 16
			Stack				// 17
		};

		/// <summary>
		/// Raises the Load event and fills the folder tree in the background.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			this.folderTreeView.Nodes.Clear();

			// The tree is built off the UI thread. LoadDataPlaces and its helpers change nodes
			// through InvokeAction, which blocks the worker until the UI thread has run each
			// change.
			Task task = new Task(() => LoadDataPlaces());

			task.ContinueWith(antecedent =>
			{
				// After a successful fill, the box gets SelectedPath if it names an existing
				// folder, otherwise the application's startup folder. Setting the text selects the
				// matching node through TextChanged.
				if (!antecedent.IsFaulted)
				{
					string spath = (string.IsNullOrEmpty(this.SelectedPath) || !Directory.Exists(this.SelectedPath)) ? System.Windows.Forms.Application.StartupPath : this.SelectedPath;

					InvokeAction( () =>
					{
						this.folderPath.Text = spath;
						// Set only after the initial path is in the box, so that first selection
						// raises no ValueChanged; every later path change does.
						this.triggerValueChangedEvent = true;
					});
				}
			});

			task.ContinueWith(antecedent =>
			{
				if(antecedent.IsFaulted)
				{
				}
			});

			task.Start();
		}
		/// <summary>
		/// Loads the data places.
		/// </summary>
		private void LoadDataPlaces()
		{
			// My Computer gets the STR_Unexplored marker, so it is never written to the path box.
			// Desktop, Documents and Favorites are filled one level deep at once.
			this.nodeMyComputer = AddSpecialFolderNode(this.folderTreeView.Nodes, Environment.SpecialFolder.MyComputer, FolderViewIconsIndexEnum.MyComputer, false, false);
			this.AddSpecialFolderNode(this.nodeMyComputer.Nodes, Environment.SpecialFolder.Desktop, FolderViewIconsIndexEnum.Desktop, true, false);
			// ShowMyDocuments, ShowMyFavorites and ShowMyNetwork are read only here. Changing them
			// after load repaints the control but leaves the tree as built.
			if (this.ShowMyDocuments)
				this.AddSpecialFolderNode(this.nodeMyComputer.Nodes, Environment.SpecialFolder.MyDocuments, FolderViewIconsIndexEnum.MyDocuments, true, false);
			if (this.ShowMyFavorites)
				this.AddSpecialFolderNode(this.nodeMyComputer.Nodes, Environment.SpecialFolder.Favorites, FolderViewIconsIndexEnum.Favourites, true, false);
			FillMyComputer();

			if (this.ShowMyNetwork)
			{
				// The network branch is three nested placeholders titled with their enum names.
				// The innermost NetworkNode (image 8) is what folderTreeViewAfterExpand looks for
				// to start listing networks when the Network node is expanded.
				TreeNode nodemyN = AddSpecialFolderNode(this.folderTreeView.Nodes, Environment.SpecialFolder.CommonOemLinks, FolderViewIconsIndexEnum.MyNetworkPlaces, false, false);
				TreeNode nodeEN = AddSpecialFolderNode(nodemyN.Nodes, Environment.SpecialFolder.CommonOemLinks, FolderViewIconsIndexEnum.Network, false, false);
				AddSpecialFolderNode(nodeEN.Nodes, Environment.SpecialFolder.CommonOemLinks, FolderViewIconsIndexEnum.NetworkNode, false, false);

				InvokeAction(() =>
					{
						nodemyN.Collapse();
						nodeEN.Collapse();
					});
			}
		}
		/// <summary>
		/// Fills my computer.
		/// </summary>
		private void FillMyComputer()
		{
			// Each drive root is added and shown, its top-level folders are listed, and the drive
			// is then expanded. Expanding raises AfterExpand, which explores one level deeper. A
			// drive that is not ready gets no children because Exists is false or the listing
			// throws.
			string[] drives = Environment.GetLogicalDrives();
			foreach (var drive in drives)
			{
				var nodeDrive = GetDriveNode(drive);
				InvokeAction(() =>
					{
						this.nodeMyComputer.Nodes.Add(nodeDrive);
						nodeDrive.EnsureVisible();
					});
				try
				{
					if (Directory.Exists(drive))
					{
						string[] dirs = Directory.GetDirectories(drive);
						foreach (var dir in dirs)
						{
							// The display name is the text after the last backslash, e.g.
							// "C:\Scans" shows as "Scans".
							string displayName = dir.Substring(dir.LastIndexOf("\\") + 1);
							int iconIndex = (int)FolderViewIconsIndexEnum.Folder;
							TreeNode dirNode = new TreeNode(displayName, iconIndex, iconIndex);
							InvokeAction( () => { dirNode.Tag = dir; nodeDrive.Nodes.Add(dirNode); });
						}
					}
				}
				catch (Exception)
				{
				}
				InvokeAction( () => nodeDrive.Expand() );
			}
		}
		/// <summary>
		/// Adds a special folder node to the folder view tree.
		/// </summary>
		/// <param name="specialFolder">The special folder to add.</param>
		/// <param name="iconIndex">Index of the icon.</param>
		/// <param name="parentNodeCollection">The parent node collection.</param>
		/// <param name="fillIt">if set to <c>true</c> [fill it].</param>
		/// <param name="ensureVisible">if set to <c>true</c> [ensure visible].</param>
		private TreeNode AddSpecialFolderNode(TreeNodeCollection parentNodeCollection, Environment.SpecialFolder specialFolder, FolderViewIconsIndexEnum iconIndex, bool fillIt, bool ensureVisible)
		{
			// Tag decides later behaviour: ordinary special folders get their real path, while My
			// Computer and the network placeholders get STR_Unexplored. CommonOemLinks serves here
			// only to pick the placeholder case.
			TreeNode node = new TreeNode();
			switch (specialFolder)
			{
				case Environment.SpecialFolder.MyComputer:
					node.Tag = STR_Unexplored;
					node.Text = GetSpecialFolderDisplayName(specialFolder);
					break;
				case Environment.SpecialFolder.CommonOemLinks:
					node.Tag = STR_Unexplored;
					// Network placeholders show their enum name, e.g. MyNetworkPlaces, not a shell
					// display name.
					node.Text = iconIndex.ToString();
					break;
				default:
					node.Tag = Environment.GetFolderPath(specialFolder);
					node.Text = GetSpecialFolderDisplayName(specialFolder);
					break;
			}
			node.ImageIndex = (int)iconIndex;
			node.SelectedImageIndex = (int)iconIndex;
			// The node is attached before filling, so the nodes FillDirectories adds go onto a
			// node already in the tree.
			InvokeAction( () => parentNodeCollection.Add(node));
			if (fillIt)
			{
				this.FillDirectories(node);
			}
			if (ensureVisible)
			{
				InvokeAction( () => node.EnsureVisible());
			}
			return node;
		}
		/// <summary>
		/// Adds the network tree node.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="path">The path.</param>
		/// <param name="iconIndex">Index of the icon.</param>
		/// <returns></returns>
		private TreeNode AddNetworkTreeNode(TreeNode parent, string path, FolderViewIconsIndexEnum iconIndex)
		{
			// Network and domain nodes take STR_Unexplored, so they never reach the path box, and
			// a directory listing on them fails and is caught.
			TreeNode node = new TreeNode();
			node.Text = path;
			node.Tag = STR_Unexplored;
			node.ImageIndex = (int)iconIndex;
			node.SelectedImageIndex = (int)iconIndex;
			InvokeAction( () => parent.Nodes.Add(node));
			return node;
		}
		/// <summary>
		/// Explores the tree node.
		/// </summary>
		/// <param name="n">The n.</param>
		private void ExploreTreeNode(TreeNode n)
		{
			try
			{
				// Fills the node and then one level below each child, so children that have
				// subfolders show an expand button before they are opened.
				FillDirectories(n);
				foreach(TreeNode node in n.Nodes)
				{
					// ImageIndex is the node's icon. When the explored node is the Desktop, its
					// children with icons 4, 5, 7 and 15 are not filled.
					if(n.ImageIndex == (int)FolderViewIconsIndexEnum.Desktop)
					{
						// Desktop directory
						if(node.ImageIndex != 4 &&					// do not expand "My documents"
							node.ImageIndex != 5 &&					// do not expand "My computer"
							node.ImageIndex != 7 &&					// do not expand "Network places"
							node.ImageIndex != 15)					// do not expand "My network places"
							FillDirectories(node);
					}
					else
						FillDirectories(node);
				}
			}
			catch
			{
				// don't do anything
			}
		}
		/// <summary>
		/// Fills the directories.
		/// </summary>
		/// <param name="parentNode">The parent node.</param>
		private void FillDirectories(TreeNode parentNode)
		{
			try
			{
				// Tag must be a folder path. A marker Tag makes GetDirectories throw, which is
				// caught and leaves the node unchanged.
				string[] dirs = Directory.GetDirectories(parentNode.Tag.ToString());
				Array.Sort(dirs);
				// A child count equal to the folder count counts as already loaded, e.g. 3
				// subfolders and 3 nodes returns at once. Otherwise every folder without a node is
				// appended after the existing children.
				if(dirs.Length == parentNode.Nodes.Count)
					// directory nodes have been already loaded into the folder view control, so do not do anything
					return;
				for(int x = 0; x < dirs.Length; x++)
				{
					string displayName = dirs[x].Substring(dirs[x].LastIndexOf("\\") + 1);
					int iconIndex = (int)FolderViewIconsIndexEnum.Folder;
					TreeNode n = new TreeNode(displayName, iconIndex, iconIndex)
					{
						Tag = dirs[x]
					};
                    InvokeAction(() => { if (GetNodeFromPath(parentNode.Nodes, (string)n.Tag) == null) parentNode.Nodes.Add(n); });
                }
			}
			catch(Exception)
			{
			}
		}
		/// <summary>
		/// Gets the drive node.
		/// </summary>
		/// <param name="drive">The drive.</param>
		/// <returns></returns>
		private TreeNode GetDriveNode(string drive)
		{
			// Tag and Text are both the drive root as given by GetLogicalDrives, e.g. "C:\". The
			// colon in Text is what makes folderTreeViewAfterExpand treat the node as a drive.
			TreeNode rootNode = new TreeNode
			{
				Tag = drive,
				Text = drive
			};
			// The native drive type is compared against System.IO.DriveType values, and any type
			// not listed falls back to the hard disk icon.
			switch(NativeMethods.GetDriveType(drive))
			{
				case(int)System.IO.DriveType.Removable:
					rootNode.ImageIndex = (int)FolderViewIconsIndexEnum.RemovableDrive;
					rootNode.SelectedImageIndex = (int)FolderViewIconsIndexEnum.RemovableDrive;
					break;
				case(int)System.IO.DriveType.Fixed:
					rootNode.ImageIndex = (int)FolderViewIconsIndexEnum.HDD;
					rootNode.SelectedImageIndex = (int)FolderViewIconsIndexEnum.HDD;
					break;
				case(int)System.IO.DriveType.CDRom:
					rootNode.ImageIndex = (int)FolderViewIconsIndexEnum.CDRom;
					rootNode.SelectedImageIndex = (int)FolderViewIconsIndexEnum.CDRom;
					break;
				case(int)System.IO.DriveType.Network:
					rootNode.ImageIndex = (int)FolderViewIconsIndexEnum.NetworkDrive;
					rootNode.SelectedImageIndex = (int)FolderViewIconsIndexEnum.NetworkDrive;
					break;
				default:
					rootNode.ImageIndex = (int)FolderViewIconsIndexEnum.HDD;
					rootNode.SelectedImageIndex = (int)FolderViewIconsIndexEnum.HDD;
					break;
			}
			return rootNode;
		}
        /// <summary>
        /// Ensures the node is available, visible and selected.
        /// </summary>
        /// <param name="value">The value.</param>
        private void EnsureNodeIsAvailableVisibleAndSelected(string value)
        {
            // Acts only once the tree has nodes and the path is rooted, so a relative path, or a
            // call before the fill has added nodes, changes nothing.
            if (this.folderTreeView.Nodes.Count > 0 && !string.IsNullOrEmpty(value) && Path.IsPathRooted(value))
            {
                DirectoryInfo temp = null;

                try
                {
                    temp = new DirectoryInfo(value);
                }
                catch { }

                if (temp != null)
                {
                    // Each parent path that has a node is expanded. Expanding raises AfterExpand,
                    // which loads the next level so the following parent can be found. The walk
                    // stops at the first path with no node.
                    foreach (string s in temp.GetAllParentPaths())
                    {
                        TreeNode tnode = GetNodeFromPath(this.folderTreeView.Nodes, s);

                        if (tnode == null)
                            break;
                        tnode.Expand();
                    }
                }

                // Looked up after the expansions, since the target node may exist only once its
                // parent has been explored.
                TreeNode node = GetNodeFromPath(this.folderTreeView.Nodes, value);
                if (node != null)
                {
                    this.folderTreeView.SelectedNode = node;
                    this.folderTreeView.SelectedNode.EnsureVisible();
                    this.folderTreeView.Focus();
                }
            }
        }
        /// <summary>
        /// Gets the node from path.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        private TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
		{
			// Depth-first search over loaded nodes only, comparing Tags case-insensitively and
			// returning the first match in tree order; a path not yet loaded gives null. A folder
			// reachable through both a special folder and a drive matches whichever copy comes
			// first.
			foreach (TreeNode node in nodes)
			{
				if (node.Tag is string && string.Compare((string)node.Tag, path, ignoreCase:true) == 0)
					return node;
				if (node.Nodes.Count > 0)
				{
					TreeNode foundNode = this.GetNodeFromPath(node.Nodes, path);
					if (foundNode != null)
						return foundNode;
				}
			}
			return null;
		}
		/// <summary>
		/// Runs the action on the UI thread.
		/// </summary>
		/// <param name="action">The action to run.</param>
		private void InvokeAction(Action action)
		{
			try
			{
				// From another thread, the action runs on the UI thread and the caller waits for
				// it. Otherwise, including when the control is disposed, it runs directly. Any
				// exception from the action or the marshalling is swallowed.
				if (this.InvokeRequired && !this.IsDisposed)
					this.Invoke(action);
				else
					action();
			}
			catch
			{
			}
		}

		#endregion


		#region Api
        /// <summary>
        /// Gets the name of the special folder display.
        /// </summary>
        /// <param name="specialFolder">The special folder.</param>
        /// <returns></returns>
        private string GetSpecialFolderDisplayName(Environment.SpecialFolder specialFolder)
		{
			String folderDisplayName = null;
			SHFILEINFO info = new SHFILEINFO();
			IntPtr pidl = IntPtr.Zero;
			try
			{
				// Environment.SpecialFolder values are the shell CSIDL numbers, so the cast passes
				// straight to SHGetFolderLocation, which returns an item ID list (PIDL) for the
				// folder.
				HResult result = NativeMethods.SHGetFolderLocation(IntPtr.Zero, (int)specialFolder, IntPtr.Zero, 0, out pidl);
				if (!result.IsFailure)
				{
					int sizeofSHFileInfo = Marshal.SizeOf(typeof(Win32Interop.Shell32.SHFILEINFO));
					// SHGFI_PIDL makes SHGetFileInfo read its first argument as that PIDL. A zero
					// result leaves the name null.
					if (NativeMethods.SHGetFileInfo(pidl, (uint)(FileAttributes.Normal), out info, (uint)sizeofSHFileInfo, (uint)(SHGetFileInfoFlags.SHGFI_DISPLAYNAME | SHGetFileInfoFlags.SHGFI_PIDL)) != 0)
						folderDisplayName = info.szDisplayName;
				}
			}
			finally
			{
				// The shell-allocated PIDL is freed with ILFree on every path, including when
				// SHGetFileInfo fails.
				if (pidl != IntPtr.Zero)
				{
					NativeMethods.ILFree(pidl);
				}
			}
			return folderDisplayName;
		}
        private async void folderTreeViewAfterExpand(object sender, TreeViewEventArgs e)
        {
            TreeNode tn = e.Node;
            // A colon at position 1 or later marks a drive node such as "C:\", which is explored
            // one more level.
            if (tn.Text.IndexOf(":", 1) > 0)
            {
                ExploreTreeNode(tn);
                return;
            }
            // A first child with image 8 (NetworkNode) marks the Network group. Its placeholder is
            // replaced by the listed networks once, guarded by the Tag markers. Any other node is
            // explored like a folder.
            if (tn.FirstNode.ImageIndex == 8)
            {
                if (tn.Tag.ToString() == STR_Unexplored)
                {
                    // The placeholder child is removed before listing. The listing runs on a
                    // worker and, being awaited in a UI event handler, resumes on the UI thread,
                    // where the nodes below are added.
                    tn.Nodes.RemoveAt(0);

                    // get all network shares
                    foreach (object x in await Task.Run<Win32Interop.Shell32.ServerEnum>(() => new Win32Interop.Shell32.ServerEnum(
                     Win32Interop.Shell32.ServerEnum.ResourceScope.RESOURCE_GLOBALNET,
                     Win32Interop.Shell32.ServerEnum.ResourceType.RESOURCETYPE_DISK,
                     Win32Interop.Shell32.ServerEnum.ResourceUsage.RESOURCEUSAGE_ALL,
                     Win32Interop.Shell32.ServerEnum.ResourceDisplayType.RESOURCEDISPLAYTYPE_NETWORK,
                                       "") ))
                    {
                        // Entries are split on '|'; one with no separator is skipped. Only the
                        // second field is checked, and each keyword search starts at its second
                        // character.
                        string[] strOutput = ((string)x).Split(new char[] { '|' });
                        if (strOutput.Length >= 2)
                        {
                            if (strOutput[1].IndexOf("NETWORK", 1) > 0)
                                this.AddNetworkTreeNode(tn, strOutput[0], FolderViewIconsIndexEnum.MicrosoftWindowsNetwork);
                            else if (strOutput[1].IndexOf("DOMAIN", 1) > 0)
                            {
                                // Domains attach to tn.LastNode, the most recently added child.
                                // AddDomains fills their servers without being awaited, so this
                                // loop carries on meanwhile.
                                TreeNode tnAdd = this.AddNetworkTreeNode(tn.LastNode, strOutput[0], FolderViewIconsIndexEnum.Domain);
                                AddDomains(tnAdd);
                            }
                        }
                    }
                    // Add a star so it won't explore again
                    tn.Tag = STR_Ref;
                }
            }
            else
                ExploreTreeNode(tn);
        }

        private async void AddDomains(TreeNode treeNode)
        {
            // The domain node's Text is passed as the container whose servers are listed.
            string pS = treeNode.Text;

            ServerEnum srv = await Task.Run<Win32Interop.Shell32.ServerEnum>(() => new Win32Interop.Shell32.ServerEnum(
                        Win32Interop.Shell32.ServerEnum.ResourceScope.RESOURCE_GLOBALNET,
                        Win32Interop.Shell32.ServerEnum.ResourceType.RESOURCETYPE_DISK,
                        Win32Interop.Shell32.ServerEnum.ResourceUsage.RESOURCEUSAGE_ALL,
                        Win32Interop.Shell32.ServerEnum.ResourceDisplayType.RESOURCEDISPLAYTYPE_SERVER,
                                      pS)
             );

            // Entries ending in "-share" are shares and are skipped here. Every other entry
            // becomes a server node whose Tag keeps the full name and whose Text drops the first
            // two characters, e.g. "\\SRV" shows as "SRV".
            foreach (string x in srv)
            {
                string strPath = "";
                if (x.Length >= 6)
                    if (string.Compare(x.Substring(x.Length - 6, 6), "-share") == 0)
                        continue;

                strPath = x;
                TreeNode nd = new TreeNode();
                nd.Tag = strPath;
                nd.Text = strPath.Substring(2);
                nd.ImageIndex = (int)FolderViewIconsIndexEnum.Server;
                nd.SelectedImageIndex = (int)FolderViewIconsIndexEnum.Server;
                // Added directly rather than through InvokeAction, since this method resumes on
                // the UI thread after its await.
                treeNode.Nodes.Add(nd);
                // Shares are matched to the server by a case-sensitive prefix of the server name
                // plus a backslash. For server "\\SRV" and entry "\\SRV\Scans-share", Tag becomes
                // "\\SRV\Scans" and Text takes 17 - 5 - 7 = 5 characters from position 6, giving
                // "Scans".
                foreach (string y in srv)
                {
                    if (y.Length > 6)
                        if (string.Compare(y.Substring(y.Length - 6, 6), "-share") == 0 && strPath.Length <= y.Length)
                            try
                            {
                                // An entry exactly as long as the server name makes this Substring
                                // throw, and the catch skips that entry.
                                if (string.Compare(y.Substring(0, strPath.Length + 1), strPath + "\\") == 0)
                                {
                                    TreeNode ndShare = new TreeNode();
                                    ndShare.Tag = y.Substring(0, y.Length - 6);
                                    ndShare.Text = y.Substring(strPath.Length + 1, y.Length - strPath.Length - 7);
                                    ndShare.ImageIndex = (int)FolderViewIconsIndexEnum.NetworkShare;
                                    ndShare.SelectedImageIndex = (int)FolderViewIconsIndexEnum.NetworkShare;
                                    nd.Nodes.Add(ndShare);
                                }
                            }
                            catch (Exception)
                            {
                            }
                }
            }
        }
        #endregion
    }
}
