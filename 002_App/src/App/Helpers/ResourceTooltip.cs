/*
 * Holds the resource keys for one displayed item: its text, tooltip title, tooltip text, normal
 * picture and disabled picture, plus an optional tooltip provider. The keys are resolved through
 * ResourceCultureCollection each time a getter is called, so results follow the culture current at
 * that moment. Every constructor blanks the key fields and then calls the six-argument Initialize,
 * which starts a new replacement table and stores the keys exactly as passed. A null passed there
 * therefore stays null, while the property setters turn null into "". Values added with
 * AddReplacement fill the "<@n>" tokens of every resolved string, and child items live in a table
 * under caller-chosen keys.
 */
namespace App.Helpers
{
	using App.Lookup;
	using FeatureStatusModels;
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;

	internal sealed class ResourceTooltip
	{
		private string resKey;
		private string normalPictureKey;
		private string disabledPictureKey;
		private string toolTipTitleKey;
		private string toolTipTextKey;
		private IToolTipProvider toolTipObject;

		private Hashtable replacements;
		/// <summary>
		/// Stays null until the first AddChildItem call creates it.
		/// </summary>
		private Hashtable childItems;

		public ResourceTooltip(string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture, string resKeyDisabledPicture)
		{
            resKey = "";
            normalPictureKey = "";
            disabledPictureKey = "";
            toolTipTitleKey = "";
            toolTipTextKey = "";

			Initialize(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, resKeyDisabledPicture);
		}
		public ResourceTooltip(string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture)
		{
            resKey = "";
            normalPictureKey = "";
            disabledPictureKey = "";
            toolTipTitleKey = "";
            toolTipTextKey = "";

			Initialize(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, "");
		}
		public ResourceTooltip(string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText)
		{
            resKey = "";
            normalPictureKey = "";
            disabledPictureKey = "";
            toolTipTitleKey = "";
            toolTipTextKey = "";

			Initialize(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, "", "");
		}
		public ResourceTooltip(string resKeyString, string resKeyNormalPicture)
		{
            resKey = "";
            normalPictureKey = "";
            disabledPictureKey = "";
            toolTipTitleKey = "";
            toolTipTextKey = "";

			Initialize(resKeyString, null, "", "", resKeyNormalPicture, "");	
		}
		public ResourceTooltip(string resKeyString)
		{
            resKey = "";
            normalPictureKey = "";
            disabledPictureKey = "";
            toolTipTitleKey = "";
            toolTipTextKey = "";

			Initialize(resKeyString, null, "", "", "", "");	
		}

		public string ResKeyString
		{
			get
			{	return resKey;}
			set
			{
				if(value == null)
				{	resKey = "";}
				else
				{	resKey = value;}
			}
		}
		public string ResKeyNormalPicture
		{
			get
			{	return normalPictureKey;}
			set
			{
				if(value == null)
				{	normalPictureKey = "";}
				else
				{	normalPictureKey = value;}
			}
		}
		public string ResKeyDisabledPicture
		{
			get
			{	return disabledPictureKey;}
			set
			{
				if(value == null)
				{	disabledPictureKey = "";}
				else
				{	disabledPictureKey = value;}
			}
		}

		public string ResKeyToolTipTitle
		{
			get
			{	return toolTipTitleKey;}
			set
			{
				if(value == null)
				{	toolTipTitleKey = "";}
				else
				{	toolTipTitleKey = value;}
			}
		}
		public string ResKeyToolTipText
		{
			get
			{	return toolTipTextKey;}
			set
			{
				if(value == null)
				{	toolTipTextKey = "";}
				else
				{	toolTipTextKey = value;}
			}
		}

		public IToolTipProvider ToolTipObject
		{
			get
			{	return toolTipObject;}
			set
			{	toolTipObject = value;}
		}

		// Helper properties ////////////////////////////////////////////////////////

		public Hashtable ChildResItems
		{
			// Before any child exists, this hands out a new empty table on each call, so entries
			// added to it are not kept; only AddChildItem stores children.
			get
			{
				if(childItems == null)
				{	return new Hashtable();}

				return childItems;
			}
		}

		// Private methods //////////////////////////////////////////////////////////
		private string ResolveText(string key)
		{
			// A key the resource manager does not hold gives null, which skips substitution and is
			// returned as is. If no ResourceStore has been created, the lookup throws
			// NullReferenceException.
			string value = "";
			value = ResourceCultureCollection.GetString(key);
			
			if(value != null)
			{
				if(replacements.Count > 0)
				{
					string token = "";
					// Tokens run from "<@1>" to "<@n>" with no gaps, because AddReplacement
					// numbers them by Count+1. For example, "Total <@1> of <@2>" with the
					// replacements 3 and 7 becomes "Total 3 of 7". A null replacement value gives "".
					for(int i = 1; i <= replacements.Count; ++i)
					{
						token = "<@" + i.ToString() + ">";
						// Replace changes every occurrence, so a token used twice gets the same
						// value both times.
						value=value.Replace(token, System.Convert.ToString(replacements[token]));
					}
				}
			}
			
			return value;
		}

		// Public methods //////////////////////////////////////////////////////////
		public void Initialize(string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture, string resKeyDisabledPicture)
		{
			// Re-initializing therefore drops every replacement added earlier, while childItems is
			// left as it was.
			if(replacements != null){replacements.Clear();}
			replacements = new Hashtable();

			resKey					= resKeyString;
			toolTipObject			= tooltipObject;
			toolTipTitleKey			= resKeyToolTipTitle;
			toolTipTextKey			= resKeyToolTipText;
			normalPictureKey		= resKeyNormalPicture;
			disabledPictureKey		= resKeyDisabledPicture;
		}
		public void Initialize(string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture)
		{	Initialize(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, "");}
		public void Initialize(string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText)
		{	Initialize(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, "", "");}
		public void Initialize(string resKeyString, string resKeyNormalPicture)
		{	Initialize(resKeyString, null, "", "", resKeyNormalPicture, "");}
		
		/// <summary>
		/// A key already present keeps its first child and the new item is discarded. A null key
		/// throws ArgumentNullException from the table.
		/// </summary>
		public void AddChildItem(string key, string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture, string resKeyDisabledPicture)
		{
			if(childItems == null)
			{	childItems = new Hashtable();}

			ResourceTooltip res_item = new ResourceTooltip(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, resKeyDisabledPicture);

			if(!childItems.Contains(key))
			{	childItems.Add(key, res_item);}
		}
		public void AddChildItem(string key, string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture)
		{	AddChildItem(key, resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, "");}
		public void AddChildItem(string key, string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText)
		{	AddChildItem(key, resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, "", "");}
		public void AddChildItem(string key, string resKeyString, string resKeyNormalPicture)
		{	AddChildItem(key, resKeyString, null, "", "", resKeyNormalPicture, "");}
		public void AddChildItem(string key, string resKeyString)
		{	AddChildItem(key, resKeyString, null, "", "", "", "");}

		public void AddReplacement(object value)
		{	replacements.Add("<@"+(replacements.Count+1).ToString()+">", value);}

		public void ClearReplacements()
		{
			if(replacements != null){replacements.Clear();}
			replacements = new Hashtable();
		}

		/// <summary>
		/// Each call looks the key up again and applies the replacements held at that moment.
		/// </summary>
		public string GetResourceText()
		{	return ResolveText(resKey);}
		public string GetToolTipTitle()
		{	return ResolveText(toolTipTitleKey);}
		public string GetToolTipText()
		{	return ResolveText(toolTipTextKey);}
		/// <summary>
		/// An icon resource is converted to a bitmap; a key naming any other kind of object, or
		/// nothing, gives null.
		/// </summary>
		public Bitmap GetNormalBitmap()
		{	return ResourceCultureCollection.GetBitmap(normalPictureKey);}
		/// <summary>
		/// Only icon resources are returned; a bitmap stored under the key gives null.
		/// </summary>
		public Icon GetNormalIcon()
		{	return ResourceCultureCollection.GetIcon(normalPictureKey);}
		public Bitmap GetDisabledBitmap()
		{	return ResourceCultureCollection.GetBitmap(disabledPictureKey);}
		public Icon GetDisabledIcon()
		{	return ResourceCultureCollection.GetIcon(disabledPictureKey);}

		/// <summary>
		/// Without a provider this does nothing. The two strings are passed on unchanged and are
		/// not looked up as keys.
		/// </summary>
		public void ApplyToolTip(Control control, string errorProviderString, string toolTipString)
		{
			if(toolTipObject != null)
			{	toolTipObject.SetToolTip(control, errorProviderString, toolTipString);}
		}

	}// EOF
}
