/*
 * Records the objects that have had resources applied through the IFontAware interface, so the
 * whole set can be re-applied after a culture switch. Each ApplyFont, ApplyToolTip or
 * CreateToolTip call sets the object's ADFontType and hands it a ResourceTooltip through
 * ApplyResource; if neither step throws, the object is stored in controls. The CreateToolTip
 * overloads that take FormattedString or BitmapResource turn each argument into its key through
 * GetKey and forward to the matching string overload. That overload fills omitted keys with "" and
 * passes a null tooltip provider when none is given. ResourceCultureCollection calls
 * ApplyCultureChange for registered appliers; it makes one pass calling RefreshResource on every
 * recorded object and then a second pass calling ResetResource.
 */
using App.Lookup;
using CultureLookup;
using System.Collections;

namespace App.Helpers
{
	/// <summary>
	/// Applies resources to IFontAware objects and records each once so that ApplyCultureChange
	/// can refresh them all. A control is dropped again when it is disposed.
	/// </summary>
	internal sealed class FontApplier
	{
		/// <summary>
		/// Holds the objects that accepted a resource. Contains uses Equals, so each object appears
		/// at most once, and objects that are not Components stay here for the applier's lifetime.
		/// </summary>
		private ArrayList controls;

		public FontApplier()
		{
			controls = new ArrayList();
		}

		/// <summary>
		/// Relies on FormattedString and BitmapResource returning their key from ToString, so a
		/// null argument becomes "" instead of a null key.
		/// </summary>
		private string GetKey(object resource)
		{
			if(resource != null)
			{	return resource.ToString();}
			
			return "";
		}

		/// <summary>
		/// The duplicate check also means the Disposed handler is attached only once per component.
		/// That handler removes the sender from this applier's list only; other appliers that
		/// recorded the same component keep it.
		/// </summary>
		private void AddControl(object oObject)
		{
			if(controls.Contains(oObject))
			{	return;}

			controls.Add(oObject);
			if(oObject is System.ComponentModel.Component)
			{	((System.ComponentModel.Component)oObject).Disposed += delegate(object sender, System.EventArgs e){controls.Remove(sender);};}
		}

		// RES /////////////
		public ResourceTooltip ApplyFont(object oObject)
		{	return ApplyFont(oObject, FontType.ddl_pos_control);}
		/// <summary>
		/// The result always has an empty text key and is returned even when oObject is null or the
		/// apply fails, so callers never receive null.
		/// </summary>
		public ResourceTooltip ApplyFont(object oObject, FontType fontType)
		{
			ResourceTooltip resourceTooltip = new ResourceTooltip("");

			if(oObject != null)
			{
				// An object that is not IFontAware fails the cast. The exception is swallowed and
				// the object is not recorded. If ApplyResource throws, ADFontType has already been
				// set but the object is still not recorded.
				try
				{
					((IFontAware)oObject).ADFontType = fontType;
					((IFontAware)oObject).ApplyResource(resourceTooltip);
					AddControl(oObject);
				}
				catch{}
			}
			return resourceTooltip;
		}

		// ResourceTooltip /////////////
		public ResourceTooltip ApplyToolTip(object oObject, ResourceTooltip resItem)
		{
			if(oObject == null)
			{	return resItem;}
			if(resItem == null)
			{	return resItem;}

			try
			{	
				((IFontAware)oObject).ADFontType = FontType.ddl_pos_control;
				((IFontAware)oObject).ApplyResource(resItem);
				AddControl(oObject);
			}
			catch{}

			return resItem;
		}
		
		/// <summary>
		/// The item passed in is the one returned, so a caller can keep adding replacements or
		/// children to it after it has been applied.
		/// </summary>
		public ResourceTooltip ApplyToolTip(object oObject, ResourceTooltip resItem, FontType fontType)
		{
			if(oObject == null)
			{	return resItem;}
			if(resItem == null)
			{	return resItem;}

			// Unlike the two-argument overload, ApplyResource runs before ADFontType is set.
			try
			{
				((IFontAware)oObject).ApplyResource(resItem);
				((IFontAware)oObject).ADFontType = fontType;
				AddControl(oObject);
			}
			catch{}
			return resItem;
		}

		// String ////////////
		public ResourceTooltip CreateToolTip(object oObject, string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture, string resKeyDisabledPicture, FontType fontType)
		{
			// A null target gets a fresh empty item that is neither applied nor recorded.
			// Otherwise the built item is returned whether or not applying it succeeded.
			if(oObject == null)
			{	return new ResourceTooltip("");}

			ResourceTooltip resItem = new ResourceTooltip(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, resKeyDisabledPicture);
			ApplyToolTip(oObject, resItem, fontType);
			return resItem;
		}

		// API ///////////////
		public ResourceTooltip CreateToolTip(object oObject, FormattedString resKeyString, IToolTipProvider tooltipObject, FormattedString resKeyToolTipTitle, FormattedString resKeyToolTipText, BitmapResource resKeyNormalPicture, BitmapResource resKeyDisabledPicture, FontType fontType)
		{	return CreateToolTip(oObject, GetKey(resKeyString), tooltipObject, GetKey(resKeyToolTipTitle), GetKey(resKeyToolTipText), GetKey(resKeyNormalPicture), GetKey(resKeyDisabledPicture), fontType);}

		public ResourceTooltip CreateToolTip(object oObject, string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture, string resKeyDisabledPicture)
		{
			if(oObject == null)
			{	return new ResourceTooltip("");}

			ResourceTooltip resItem = new ResourceTooltip(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, resKeyDisabledPicture);
			ApplyToolTip(oObject, resItem);
			return resItem;
		}

		// API ///////////////
		public ResourceTooltip CreateToolTip(object oObject, FormattedString resKeyString, IToolTipProvider tooltipObject, FormattedString resKeyToolTipTitle, FormattedString resKeyToolTipText, BitmapResource resKeyNormalPicture, BitmapResource resKeyDisabledPicture)
		{	return CreateToolTip(oObject, GetKey(resKeyString), tooltipObject, GetKey(resKeyToolTipTitle), GetKey(resKeyToolTipText), GetKey(resKeyNormalPicture), GetKey(resKeyDisabledPicture));}

		/// <summary>
		/// The overloads from here on take fewer keys, and each missing picture, title or text key
		/// is passed as "". The disabled picture is the first key to be dropped.
		/// </summary>
		public ResourceTooltip CreateToolTip(object oObject, string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture, FontType fontType)
		{
			if(oObject == null)
			{	return new ResourceTooltip("");}

			ResourceTooltip resItem = new ResourceTooltip(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, "");
			ApplyToolTip(oObject, resItem, fontType);
			return resItem;
		}

		// API ///////////////
		public ResourceTooltip CreateToolTip(object oObject, FormattedString resKeyString, IToolTipProvider tooltipObject, FormattedString resKeyToolTipTitle, FormattedString resKeyToolTipText, BitmapResource resKeyNormalPicture, FontType fontType)
		{	return CreateToolTip(oObject, GetKey(resKeyString), tooltipObject, GetKey(resKeyToolTipTitle), GetKey(resKeyToolTipText), GetKey(resKeyNormalPicture), "", fontType);}

		public ResourceTooltip CreateToolTip(object oObject, string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture)
		{
			if(oObject == null)
			{	return new ResourceTooltip("");}

			ResourceTooltip resItem = new ResourceTooltip(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, "");
			ApplyToolTip(oObject, resItem);
			return resItem;
		}

		// API ///////////////
		public ResourceTooltip CreateToolTip( object oObject, FormattedString resKeyString, IToolTipProvider tooltipObject, FormattedString resKeyToolTipTitle, FormattedString resKeyToolTipText, BitmapResource resKeyNormalPicture)
		{	return CreateToolTip(oObject, GetKey(resKeyString), tooltipObject, GetKey(resKeyToolTipTitle), GetKey(resKeyToolTipText), GetKey(resKeyNormalPicture), "");}
		
		public ResourceTooltip CreateToolTip(object oObject, string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, FontType fontType)
		{
			if(oObject == null)
			{	return new ResourceTooltip("");}

			ResourceTooltip resItem = new ResourceTooltip(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, "", "");
			ApplyToolTip(oObject, resItem, fontType);
			return resItem;
		}

		// API ///////////////
		public ResourceTooltip CreateToolTip(object oObject, FormattedString resKeyString, IToolTipProvider tooltipObject, FormattedString resKeyToolTipTitle, FormattedString resKeyToolTipText, FontType fontType)
		{	return CreateToolTip(oObject, GetKey(resKeyString), tooltipObject, GetKey(resKeyToolTipTitle), GetKey(resKeyToolTipText), "", "", fontType);}

		public ResourceTooltip CreateToolTip(object oObject, string resKeyString, IToolTipProvider tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText)
		{
			if(oObject == null)
			{	return new ResourceTooltip("");}

			ResourceTooltip resItem = new ResourceTooltip(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, "", "");
			ApplyToolTip(oObject, resItem);
			return resItem;
		}

		// API ///////////////
		public ResourceTooltip CreateToolTip(object oObject, FormattedString resKeyString, IToolTipProvider tooltipObject, FormattedString resKeyToolTipTitle, FormattedString resKeyToolTipText)
		{	return CreateToolTip(oObject, GetKey(resKeyString), tooltipObject, GetKey(resKeyToolTipTitle), GetKey(resKeyToolTipText), "", "");}
		
		/// <summary>
		/// With a null provider, ResourceTooltip.ApplyToolTip on the resulting item does nothing,
		/// so only the text key takes effect.
		/// </summary>
		public ResourceTooltip CreateToolTip(object oObject, string resKeyString, FontType fontType)
		{
			if(oObject == null)
			{	return new ResourceTooltip("");}

			ResourceTooltip resItem = new ResourceTooltip(resKeyString, null, "", "", "", "");
			ApplyToolTip(oObject, resItem, fontType);
			return resItem;
		}

		// API ///////////////
		public ResourceTooltip CreateToolTip(object oObject, FormattedString resKey, FontType fontType)
		{	return CreateToolTip(oObject, GetKey(resKey), null, "", "", "", "", fontType);}
		/// <summary>
		/// Same as the fontType variant above, but applied through the two-argument ApplyToolTip,
		/// so ADFontType is set before ApplyResource runs.
		/// </summary>
		public ResourceTooltip CreateToolTip(object oObject, string resKeyString)
		{
			if(oObject == null)
			{	return new ResourceTooltip("");}

			ResourceTooltip resItem = new ResourceTooltip(resKeyString, null, "", "", "", "");
			ApplyToolTip(oObject, resItem);
			return resItem;
		}

		// API ///////////////
		public ResourceTooltip CreateToolTip(object oObject, FormattedString resKey)
		{	return CreateToolTip(oObject, GetKey(resKey));}

		//Refresh

		public void RefreshControls()
		{
			// Entries that are null or not IFontAware are skipped. Each call's exception is
			// discarded, so one failing control does not stop the rest.
			foreach(object o in controls)
			{
				try{if(o != null && o is IFontAware){((IFontAware)o).RefreshResource();}} 
				catch(System.Exception ex)	{}
			}
		}

		public void ResetControls()
		{
			foreach(object o in controls)
			{
				try{if(o != null && o is IFontAware){((IFontAware)o).ResetResource();}} 
				catch(System.Exception ex)	{}
			}
		}

		/// <summary>
		/// Every refresh finishes before any reset starts; swapping these two calls changes the
		/// order in which each control sees them.
		/// </summary>
		public void ApplyCultureChange()
		{
			RefreshControls();
			ResetControls();
		}
	}// EOF
}
