// Stand-in for the Infragistics WinForms library, written for this project.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	public enum UltraTreeDisplayStyle { Standard, WindowsVista }

	/// <summary>
	/// A single-selection TreeView of UltraTreeNodes. SelectedNodes holds the selected node, if
	/// any, and AfterSelect is raised when it changes, including when Nodes.Clear() drops it.
	/// </summary>
	public class UltraTree : TreeView, ISupportInitialize
	{
		UltraTreeDisplayStyle displayStyle;
		DefaultableBoolean useFlatMode;
		ImageList images;

		public UltraTree()
		{
			HideSelection = false;
			Nodes = new TreeNodesCollection(base.Nodes, this);
			SelectedNodes = new SelectedNodesCollection(this);
		}

		public new event AfterNodeSelectEventHandler AfterSelect;

		public new TreeNodesCollection Nodes { get; }

		public SelectedNodesCollection SelectedNodes { get; }

		public UltraTreeDisplayStyle DisplayStyle
		{
			get => displayStyle;
			set
			{
				displayStyle = value;
				ShowLines = value != UltraTreeDisplayStyle.WindowsVista;
				FullRowSelect = !ShowLines;
			}
		}

		public DefaultableBoolean UseFlatMode
		{
			get => useFlatMode;
			set { useFlatMode = value; BorderStyle = value == DefaultableBoolean.True ? BorderStyle.FixedSingle : BorderStyle.Fixed3D; }
		}

		public void BeginInit() { }

		public void EndInit() { }

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			AfterSelect?.Invoke(this, new SelectEventArgs(SelectedNodes));
		}

		internal void OnNodesCleared(bool hadSelection)
		{
			// No node uses the images any more.
			if (images != null)
			{
				ImageList = null;
				images.Dispose();
				images = null;
			}
			if (hadSelection)
				AfterSelect?.Invoke(this, new SelectEventArgs(SelectedNodes));
		}

		/// <summary>Adds <paramref name="image"/> to the tree's ImageList and returns its key ("" for none).</summary>
		internal string AddImage(Image image)
		{
			if (image == null)
				return "";
			if (images == null)
			{
				images = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = image.Size };
				// Index 0 stays blank: the TreeView shows it for nodes without an image.
				images.Images.Add(new Bitmap(image.Width, image.Height));
				ImageList = images;
			}
			string key = "image" + images.Images.Count;
			images.Images.Add(key, image);
			return key;
		}
	}

	public class SelectedNodesCollection
	{
		readonly TreeView tree;

		internal SelectedNodesCollection(TreeView tree)
		{
			this.tree = tree;
		}

		public int Count => tree.SelectedNode?.TreeView == tree ? 1 : 0;

		public UltraTreeNode this[int index] =>
			index >= 0 && index < Count ? (UltraTreeNode)tree.SelectedNode : throw new ArgumentOutOfRangeException(nameof(index));
	}

	public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

	public class SelectEventArgs : EventArgs
	{
		public SelectEventArgs(SelectedNodesCollection newSelections)
		{
			NewSelections = newSelections;
		}

		public SelectedNodesCollection NewSelections { get; }
	}
}
