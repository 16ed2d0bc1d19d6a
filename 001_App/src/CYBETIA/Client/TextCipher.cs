using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using System.Drawing;

namespace CYBETIA.Client
{
	/// <summary>
	/// Tree node styles for the licence tree: the node's image (the second one while it is
	/// expanded), its fore colour, and for the Small style a smaller font.
	/// </summary>
	internal static class TextCipher
	{
		public static void ApplyDefaultTreeStyle(UltraTreeNode node, Image image, Image expandedImage)
		{
			ApplyTreeStyleWithColor(node, SystemColors.WindowText, image, expandedImage);
		}

		public static void ApplyTreeStyleWithColor(UltraTreeNode node, Color color, Image image, Image expandedImage)
		{
			Appearance appearance = node.Override.NodeAppearance;
			appearance.ForeColor = color;
			appearance.Image = node.IsExpanded ? expandedImage : image;
		}

		public static void ApplyTreeStyleSmall(UltraTreeNode node, Color color, Image image, Image expandedImage)
		{
			ApplyTreeStyleWithColor(node, color, image, expandedImage);
			node.Override.NodeAppearance.FontData.SizeInPoints = 7.5f;
		}
	}
}
