/*
 * A dialog for picking a WSDL library from the configuration service, a payload namespace and the
 * operations a policy covers. On load it fills the library list, and each library choice rebuilds
 * the operations tree and the namespace list from the service. Checking or unchecking a node with
 * children cascades to its subtree, and an uncheck also clears parents that no longer have a
 * checked child. OK checks the library, the namespace and at least one checked leaf, then gathers
 * the leaf IDs, so callers can read OperationIDs, Namespace and WSDLLibrary once the result is OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using DorlaZa.Server.Partner.Isa.Admin.XWallConfigService;
using DorlaZa.Server.Partner.Isa.Admin.Util;

namespace DorlaZa.Server.Partner.Isa.Admin.Wsdl.Publishing
{
	public class SelectLibrary : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private UtilityLibrary.Wizards.LineFrame lineFrame1;
		private System.Windows.Forms.ComboBox library;
		private System.Windows.Forms.ComboBox existingNamespace;
		private System.Windows.Forms.TextBox newNamespace;
		private System.Windows.Forms.TreeView operations;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.RadioButton reUseNamespace;
		private System.Windows.Forms.RadioButton useNewNamespace;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Kept in the same sorted order as the library combo items, so a combo index also indexes
		/// this array.
		/// </summary>
		private IsaWsdlLibraryItem[] wsdlLibraryItems = null;
		/// <summary>
		/// Stays null until OK passes validation, then holds the IDs of checked leaf operations in
		/// tree order.
		/// </summary>
		private int[] operationIDs = null;

		public SelectLibrary()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Starts with the new-namespace option checked and wires library selection, tree checks,
		/// both buttons and Load to the handlers below.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.library = new System.Windows.Forms.ComboBox();
			this.reUseNamespace = new System.Windows.Forms.RadioButton();
			this.useNewNamespace = new System.Windows.Forms.RadioButton();
			this.existingNamespace = new System.Windows.Forms.ComboBox();
			this.newNamespace = new System.Windows.Forms.TextBox();
			this.operations = new System.Windows.Forms.TreeView();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.lineFrame1 = new UtilityLibrary.Wizards.LineFrame();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "&WSDL Library:";
			// 
			// library
			// 
			this.library.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.library.Location = new System.Drawing.Point(96, 8);
			this.library.Name = "library";
			this.library.Size = new System.Drawing.Size(244, 21);
			this.library.TabIndex = 2;
			this.library.SelectedIndexChanged += new System.EventHandler(this.library_SelectedIndexChanged);
			// 
			// reUseNamespace
			// 
			this.reUseNamespace.Location = new System.Drawing.Point(8, 42);
			this.reUseNamespace.Name = "reUseNamespace";
			this.reUseNamespace.Size = new System.Drawing.Size(128, 16);
			this.reUseNamespace.TabIndex = 3;
			this.reUseNamespace.Text = "&Reuse namespace:";
			// 
			// useNewNamespace
			// 
			this.useNewNamespace.Checked = true;
			this.useNewNamespace.Location = new System.Drawing.Point(8, 74);
			this.useNewNamespace.Name = "useNewNamespace";
			this.useNewNamespace.Size = new System.Drawing.Size(128, 16);
			this.useNewNamespace.TabIndex = 5;
			this.useNewNamespace.TabStop = true;
			this.useNewNamespace.Text = "&New namespace:";
			// 
			// existingNamespace
			// 
			this.existingNamespace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.existingNamespace.ItemHeight = 13;
			this.existingNamespace.Location = new System.Drawing.Point(140, 40);
			this.existingNamespace.Name = "existingNamespace";
			this.existingNamespace.Size = new System.Drawing.Size(200, 21);
			this.existingNamespace.TabIndex = 4;
			// 
			// newNamespace
			// 
			this.newNamespace.Location = new System.Drawing.Point(140, 72);
			this.newNamespace.Name = "newNamespace";
			this.newNamespace.Size = new System.Drawing.Size(200, 20);
			this.newNamespace.TabIndex = 6;
			this.newNamespace.Text = "";
			// 
			// operations
			// 
			this.operations.CheckBoxes = true;
			this.operations.ImageIndex = -1;
			this.operations.Location = new System.Drawing.Point(8, 20);
			this.operations.Name = "operations";
			this.operations.SelectedImageIndex = -1;
			this.operations.Size = new System.Drawing.Size(320, 216);
			this.operations.TabIndex = 6;
			this.operations.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.operations_AfterCheck);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.operations);
			this.groupBox1.Location = new System.Drawing.Point(8, 104);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(332, 244);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Select Operations for WSDL Policy";
			// 
			// okBtn
			// 
			this.okBtn.Location = new System.Drawing.Point(176, 368);
			this.okBtn.Name = "okBtn";
			this.okBtn.TabIndex = 8;
			this.okBtn.Text = "OK";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(264, 368);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.TabIndex = 9;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// lineFrame1
			// 
			this.lineFrame1.Location = new System.Drawing.Point(0, 356);
			this.lineFrame1.Name = "lineFrame1";
			this.lineFrame1.Size = new System.Drawing.Size(348, 4);
			this.lineFrame1.TabIndex = 10;
			this.lineFrame1.TabStop = false;
			this.lineFrame1.Text = "lineFrame1";
			// 
			// SelectLibrary
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(346, 398);
			this.Controls.Add(this.lineFrame1);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.newNamespace);
			this.Controls.Add(this.existingNamespace);
			this.Controls.Add(this.useNewNamespace);
			this.Controls.Add(this.reUseNamespace);
			this.Controls.Add(this.library);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectLibrary";
			this.ShowInTaskbar = false;
			this.Text = "Select WSDL Library";
			this.Load += new System.EventHandler(this.SelectLibrary_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public int[] OperationIDs { get { return operationIDs; } }
		/// <summary>
		/// The value is not trimmed here, because okBtn_Click trims it. Reuse mode with no existing
		/// namespace selected yields an empty string, which validation rejects.
		/// </summary>
		public string Namespace
		{
			get
			{
				if(reUseNamespace.Checked)
				{
					if(existingNamespace.SelectedIndex != -1)
					{
						return existingNamespace.SelectedItem.ToString();
					}
					else
					{
						return string.Empty;
					}
				}
				else
				{
					return newNamespace.Text;
				}
			}
		}

		public IsaWsdlLibraryItem WSDLLibrary
		{
			get
			{
				if(library.SelectedIndex != -1)
				{
					return wsdlLibraryItems[library.SelectedIndex];
				}
				else
				{
					return null;
				}
			}
		}

		private void okBtn_Click(object sender, System.EventArgs e)
		{
			// Form validation
			if(library.SelectedIndex == -1)
			{
				Utility.Warn(this, "Select a WSDL Library to associate with this policy.");
				library.Focus();
				return;
			}

			string payloadNamespace = Namespace.Trim();
			if(payloadNamespace == string.Empty)
			{
				Utility.Warn(this, "The namespace is empty or invalid. Please provide a valid namespace.");
				newNamespace.Focus();
				return;
			}
			else // update the UI so that it matches the contents of the namespace field;
			{
				newNamespace.Text = payloadNamespace;
			}

			// Only leaves count here, so a checked node whose leaves are all unchecked does not
			// pass this check.
			bool atleastOneLeaf = false;
			foreach(TreeNode node in operations.Nodes)
			{
				if(IsAnyLeafChecked(node))
				{
					atleastOneLeaf = true;
					break;
				}
			}
			if(!atleastOneLeaf)
			{
				Utility.Warn(this, "Select some operations to associate with this policy.");
				operations.Focus();
				return;
			}

			ArrayList operationIds = new ArrayList();
			foreach(TreeNode itreenode in operations.Nodes )
			{
				GetCheckedOperationIds(itreenode, operationIds);
			}

			// ToArray(typeof(int)) needs every collected Tag to hold an int, or it throws.
			operationIDs = (int[])operationIds.ToArray(typeof(int));

			DialogResult = DialogResult.OK;
			Close();
		}

		private void SelectLibrary_Load(object sender, System.EventArgs e)
		{
			library.Items.Clear();

			wsdlLibraryItems = Utility.XWConfig.getWsdlLibraries();
			ArrayList libraryList = new ArrayList(wsdlLibraryItems);
			// The sorted copy replaces the array, so combo item i and wsdlLibraryItems[i] name the
			// same library.
			libraryList.Sort(new WsdlLibraryItemComparer());
			wsdlLibraryItems = (IsaWsdlLibraryItem[])libraryList.ToArray(typeof(IsaWsdlLibraryItem));

			IsaWsdlLibraryItem libItem = null;
			for(int i = 0; i < wsdlLibraryItems.Length; i++)
			{
				libItem = wsdlLibraryItems[i];
				library.Items.Insert(i, libItem.name);
			}
			// No library starts selected, so the OK check forces the user to choose one.
			library.SelectedIndex = -1;
		}

		private void library_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int libraryId = this.wsdlLibraryItems[library.SelectedIndex].ID;
			IsaWsdlLibraryTree[] libraryTrees = Utility.XWConfig.getLibraryTree(libraryId);

			// clear the child nodes
			operations.Nodes.Clear();

			TreeNode nodeToAdd;
			// Roots are tagged here and deeper nodes inside BuildSubTree, so every node carries
			// its service ID, including a childless root, which counts as a leaf.
			foreach(IsaWsdlLibraryTree libRoot in libraryTrees)
			{
				nodeToAdd = BuildSubTree(libRoot);
				nodeToAdd.Tag = libRoot.ID;
				operations.Nodes.Add(nodeToAdd);
			}

			operations.ExpandAll();

			if(operations.Nodes.Count > 0)
			{
				operations.SelectedNode = operations.Nodes[0];
			}

			// load the existing namespaces in the combo box
			existingNamespace.Items.Clear();
			string[] namespaces = Utility.XWConfig.getLibraryNamespaces(libraryId);
			for(int i = 0; i < namespaces.Length; i++)
			{
				existingNamespace.Items.Add(namespaces[i]);
			}

			// Setting one radio button unchecks the other because both sit directly on the form.
			// When namespaces exist, the dialog defaults to reusing the first one, and otherwise
			// to a new namespace.
			if(existingNamespace.Items.Count > 0)
			{
				existingNamespace.SelectedIndex = 0;
				reUseNamespace.Checked = true;
			}
			else
			{
				existingNamespace.SelectedIndex = -1;
				useNewNamespace.Checked = true;
			}
		}

		/// <summary>
		/// Works recursively: a node without children becomes a leaf, and otherwise each child
		/// subtree is built and tagged with its ID before the parent is made. For example, a node
		/// with two operations yields one node holding two tagged leaf nodes.
		/// </summary>
		private TreeNode BuildSubTree(IsaWsdlLibraryTree libRoot)
		{
			if(libRoot.children == null || libRoot.children.Length == 0)
			{
				// we have reached the end of recursion, just create this node and return;
				return new TreeNode(libRoot.name);
			}
			else
			{
				int count = 0;
				TreeNode[] children = new TreeNode[libRoot.children.Length];
				foreach(IsaWsdlLibraryTree childLibRoot in libRoot.children)
				{
					children[count] = BuildSubTree(childLibRoot);
					children[count].Tag = childLibRoot.ID;
					count++;
				}

				return new TreeNode(libRoot.name, children);
			}
		}

		private void operations_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Checked changes made from code raise AfterCheck with action Unknown, so the cascades
			// below do not trigger this handler again. Checking a leaf never cascades, and only
			// nodes with children push their state down, with an uncheck also walking upward.
			if(e.Action != System.Windows.Forms.TreeViewAction.Unknown)
			{
				if(e.Node.Nodes.Count > 0)
				{
					/* Calls the CheckAllChildNodes method, passing in the current 
   Checked value of the TreeNode whose checked state changed. */ 
					this.CheckAllChildNodes(e.Node, e.Node.Checked );
					if(!e.Node.Checked)
					{
						UncheckAllParentNodes(e.Node);
					}
				}
			} 		
		}

		private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked) 
		{
			foreach(TreeNode node in treeNode.Nodes)
			{
				node.Checked = nodeChecked;
				if(node.Nodes.Count > 0) 
				{ 
					// If the current node has child nodes, call the CheckAllChildsNodes method recursively.
					this.CheckAllChildNodes(node, nodeChecked);
				}
			}
		}

		/// <summary>
		/// Stops at a null, leaf or root node. Example: parent P has children A and B, and after A
		/// is unchecked, P stays checked while B is checked; otherwise P is unchecked and the same
		/// test repeats for P's parent.
		/// </summary>
		private void UncheckAllParentNodes(TreeNode treeNode)
		{
			if(treeNode == null)
			{
				return;
			}
			if(treeNode.Nodes.Count == 0) // implies this is a leaf and has no direct children
			{
				return;
			}
			if(treeNode.Parent == null)
			{
				// implies this is the root
				return;
			}

			// count the children of this parent, if it has more than one child then we need to
			// see if any of the other child is checked or not, only in that case should we 
			// uncheck the parent
			if(treeNode.Parent.Nodes.Count > 1)
			{
				foreach(TreeNode node in treeNode.Parent.Nodes)
				{
					if(node.Checked)
					{
						return;
					}
				}
			}

			treeNode.Parent.Checked = false;
			UncheckAllParentNodes(treeNode.Parent);
		}

		private bool IsAnyLeafChecked(TreeNode treeNode)
		{
			if(treeNode == null)
			{
				return false;
			}
			if(treeNode.Nodes.Count == 0) // implies this is a leaf and has no direct children
			{
				return treeNode.Checked;
			}

			foreach(TreeNode node in treeNode.Nodes)
			{
				if(IsAnyLeafChecked(node))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Walks the tree depth-first, appends the Tag of each checked leaf and ignores the checked
		/// state of inner nodes.
		/// </summary>
		private void GetCheckedOperationIds(TreeNode treeNode, ArrayList operationIds)
		{
			if(treeNode == null)
			{
				return;
			}
			if(treeNode.Nodes.Count == 0) // implies this is a leaf and has no direct children
			{
				if(treeNode.Checked)
				{
					operationIds.Add(treeNode.Tag);
				}
				return;
			}

			foreach(TreeNode node in treeNode.Nodes)
			{
				GetCheckedOperationIds(node, operationIds);
			}

			return;
		}

		/// <summary>
		/// The button's DialogResult of Cancel stays the form's result after closing.
		/// </summary>
		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
