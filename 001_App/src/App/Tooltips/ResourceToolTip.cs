/*
 * Holds the resource keys for one piece of UI: its text, tooltip title and tooltip text, and
 * normal and disabled pictures, along with numbered token values. Each getter resolves its key
 * through CultureManager at the moment it is called. Tokens are added in order as <@1>, <@2> and
 * so on, and GetText, GetTitle and GetToolTipText replace them in the looked-up string. Child
 * items are kept by child key, and an optional IToolTipHost receives tooltip text through
 * ApplyToolTip.
 */
using System;
using System.Collections;
using System.Drawing;
using App.Culture;

namespace App.Tooltips
{
	internal sealed class ResourceToolTip
	{
		private string resKeyString = "";

		private string resKeyNormalPicture = "";

		private string resKeyDisabledPicture = "";

		private string resKeyToolTipTitle = "";

		private string resKeyToolTipText = "";

		private IToolTipHost toolTipObject;

		private Hashtable tokens;

		private Hashtable childResItems;

		/// <summary>
		/// The setters store null as an empty string, whereas the constructors and Initialize
		/// assign the fields directly and keep a null.
		/// </summary>
		public string ResKeyString
		{
			get
			{
				return resKeyString;
			}
			set
			{
				if (value == null)
				{
					resKeyString = "";
				}
				else
				{
					resKeyString = value;
				}
			}
		}

		public string ResKeyNormalPicture
		{
			get
			{
				return resKeyNormalPicture;
			}
			set
			{
				if (value == null)
				{
					resKeyNormalPicture = "";
				}
				else
				{
					resKeyNormalPicture = value;
				}
			}
		}

		public string ResKeyDisabledPicture
		{
			get
			{
				return resKeyDisabledPicture;
			}
			set
			{
				if (value == null)
				{
					resKeyDisabledPicture = "";
				}
				else
				{
					resKeyDisabledPicture = value;
				}
			}
		}

		public string ResKeyToolTipTitle
		{
			get
			{
				return resKeyToolTipTitle;
			}
			set
			{
				if (value == null)
				{
					resKeyToolTipTitle = "";
				}
				else
				{
					resKeyToolTipTitle = value;
				}
			}
		}

		public string ResKeyToolTipText
		{
			get
			{
				return resKeyToolTipText;
			}
			set
			{
				if (value == null)
				{
					resKeyToolTipText = "";
				}
				else
				{
					resKeyToolTipText = value;
				}
			}
		}

		public IToolTipHost ToolTipObject
		{
			get
			{
				return toolTipObject;
			}
			set
			{
				toolTipObject = value;
			}
		}

		/// <summary>
		/// Returns a fresh empty table when no child has been added, so entries added to that
		/// result are not kept; AddChild is the way to store children.
		/// </summary>
		public Hashtable ChildResItems
		{
			get
			{
				if (childResItems != null)
				{
					return childResItems;
				}
				return new Hashtable();
			}
		}

		public ResourceToolTip(string resKeyString, IToolTipHost tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture, string resKeyDisabledPicture)
		{
			Initialize(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, resKeyDisabledPicture);
		}

		public ResourceToolTip(string resKeyString, IToolTipHost tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture)
		{
			Initialize(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, "");
		}

		public ResourceToolTip(string resKeyString, IToolTipHost tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText)
		{
			Initialize(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, "", "");
		}

		public ResourceToolTip(string resKeyString, string resKeyNormalPicture)
		{
			Initialize(resKeyString, null, "", "", resKeyNormalPicture, "");
		}

		public ResourceToolTip(string resKeyString)
		{
			Initialize(resKeyString, null, "", "", "", "");
		}

		private string ResolveTokens(string resourceKey)
		{
			string text = "";
			text = CultureManager.GetString(resourceKey);
			if (text != null && tokens.Count > 0)
			{
				string token = "";
				int num = 1;
				do
				{
					token = "<@" + num + ">";
					text = text.Replace(token, System.Convert.ToString(tokens[token]));
					num++;
				}
				while (num <= tokens.Count);
			}
			return text;
		}

		public void Initialize(string key, IToolTipHost host, string titleKey, string textKey, string normalPictureKey, string disabledPictureKey)
		{
			if (tokens != null)
			{
				tokens.Clear();
			}
			tokens = new Hashtable();
			resKeyString = key;
			toolTipObject = host;
			resKeyToolTipTitle = titleKey;
			resKeyToolTipText = textKey;
			resKeyNormalPicture = normalPictureKey;
			resKeyDisabledPicture = disabledPictureKey;
		}

		public void Initialize(string key, IToolTipHost host, string titleKey, string textKey, string normalPictureKey)
		{
			Initialize(key, host, titleKey, textKey, normalPictureKey, "");
		}

		public void Initialize(string key, IToolTipHost host, string titleKey, string textKey)
		{
			Initialize(key, host, titleKey, textKey, "", "");
		}

		public void Initialize(string key, string normalPictureKey)
		{
			Initialize(key, null, "", "", normalPictureKey, "");
		}

		/// <summary>
		/// The child is built before the duplicate check. When childKey already exists, the new
		/// child is discarded and the first one is kept.
		/// </summary>
		public void AddChild(string childKey, string key, IToolTipHost host, string titleKey, string textKey, string normalPictureKey, string disabledPictureKey)
		{
			if (childResItems == null)
			{
				childResItems = new Hashtable();
			}
			ResourceToolTip value = new ResourceToolTip(key, host, titleKey, textKey, normalPictureKey, disabledPictureKey);
			if (!childResItems.Contains(childKey))
			{
				childResItems.Add(childKey, value);
			}
		}

		public void AddChild(string childKey, string key, IToolTipHost host, string titleKey, string textKey, string normalPictureKey)
		{
			AddChild(childKey, key, host, titleKey, textKey, normalPictureKey, "");
		}

		public void AddChild(string childKey, string key, IToolTipHost host, string titleKey, string textKey)
		{
			AddChild(childKey, key, host, titleKey, textKey, "", "");
		}

		public void AddChild(string childKey, string key, string normalPictureKey)
		{
			AddChild(childKey, key, null, "", "", normalPictureKey, "");
		}

		public void AddChild(string childKey, string key)
		{
			AddChild(childKey, key, null, "", "", "", "");
		}

		public void AddToken(object value)
		{
			tokens.Add("<@" + (tokens.Count + 1) + ">", value);
		}

		public void ClearTokens()
		{
			if (tokens != null)
			{
				tokens.Clear();
			}
			tokens = new Hashtable();
		}

		public string GetText()
		{
			return ResolveTokens(resKeyString);
		}

		public string GetTitle()
		{
			return ResolveTokens(resKeyToolTipTitle);
		}

		public string GetToolTipText()
		{
			return ResolveTokens(resKeyToolTipText);
		}

		/// <summary>
		/// The picture lookups run on each call and give null when the resource is missing or has
		/// an unusable type.
		/// </summary>
		public Bitmap GetNormalBitmap()
		{
			return CultureManager.GetBitmap(resKeyNormalPicture);
		}

		public Icon GetNormalIcon()
		{
			return CultureManager.GetIcon(resKeyNormalPicture);
		}

		public Bitmap GetDisabledBitmap()
		{
			return CultureManager.GetBitmap(resKeyDisabledPicture);
		}

		public Icon GetDisabledIcon()
		{
			return CultureManager.GetIcon(resKeyDisabledPicture);
		}

		/// <summary>
		/// The title and text are passed on as given, not resolved from this item's keys. Without a
		/// host, nothing happens.
		/// </summary>
		public void ApplyToolTip(System.Windows.Forms.Control control, string title, string text)
		{
			if (toolTipObject != null)
			{
				toolTipObject.SetToolTip(control, title, text);
			}
		}
	}
}
