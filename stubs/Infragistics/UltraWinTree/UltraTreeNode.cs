// Stand-in for the Infragistics WinForms library, written for this project.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// A TreeNode with a Key (its Name), child UltraTreeNodes, an Override.NodeAppearance applied
	/// to its colours, font and image, and a Visible flag that takes it out of the tree.
	/// </summary>
	public class UltraTreeNode : TreeNode
	{
		TreeNodeCollection hiddenFrom;
		int hiddenAt;
		object shownImage;

		/// <summary>A node shows its text on one row: line breaks in it show as spaces.</summary>
		public UltraTreeNode(string key, string text) : base(text?.Replace("\r\n", " ").Replace('\n', ' '))
		{
			Name = key;
			Nodes = new TreeNodesCollection(base.Nodes, null);
			Override = new Override(this);
		}

		public string Key { get => Name; set => Name = value; }

		public new TreeNodesCollection Nodes { get; }

		public Override Override { get; }

		/// <summary>A hidden node is removed from its collection and put back at the same place when shown.</summary>
		public bool Visible
		{
			get => hiddenFrom == null;
			set
			{
				if (value == Visible)
					return;
				if (value)
				{
					hiddenFrom.Insert(Math.Min(hiddenAt, hiddenFrom.Count), this);
					hiddenFrom = null;
				}
				else
				{
					hiddenFrom = Parent?.Nodes ?? TreeView?.Nodes;
					if (hiddenFrom != null)
					{
						hiddenAt = Index;
						Remove();
					}
				}
			}
		}

		internal void Apply()
		{
			if (!(TreeView is UltraTree tree))
				return;
			Appearance appearance = Override.NodeAppearance;
			ForeColor = appearance.ForeColor;
			BackColor = appearance.BackColor;
			NodeFont = appearance.FontData.Resolve(tree.Font);
			if (appearance.Image != shownImage)
			{
				shownImage = appearance.Image;
				ImageKey = SelectedImageKey = tree.AddImage(shownImage as Image);
			}
		}
	}

	public class Override
	{
		readonly AppearanceHolder nodeAppearance;

		internal Override(UltraTreeNode node)
		{
			nodeAppearance = new AppearanceHolder(a => node.Apply());
		}

		public Appearance NodeAppearance { get => nodeAppearance.Value; set => nodeAppearance.Value = value; }
	}

	public class TreeNodesCollection
	{
		readonly TreeNodeCollection nodes;
		readonly UltraTree tree;

		/// <param name="tree">The tree, for its root collection only.</param>
		internal TreeNodesCollection(TreeNodeCollection nodes, UltraTree tree)
		{
			this.nodes = nodes;
			this.tree = tree;
		}

		public UltraTreeNode Add(string key, string text)
		{
			UltraTreeNode node = new UltraTreeNode(key, text);
			nodes.Add(node);
			return node;
		}

		public void Clear()
		{
			bool hadSelection = tree?.SelectedNodes.Count > 0;
			nodes.Clear();
			tree?.OnNodesCleared(hadSelection);
		}
	}
}
