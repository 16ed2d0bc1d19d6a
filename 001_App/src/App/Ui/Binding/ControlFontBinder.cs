/*
 * Applies resource items and font types to targets that implement IFontAware, and remembers those
 * targets so that later refreshes reach them. Each Bind and BindToolTip overload builds or takes a
 * ResourceToolTip, sets the target's ADFontType and calls ApplyResource. The target is added to
 * boundItems only when both calls succeed, and a target that is null or not IFontAware is skipped
 * without an error. NotifyCultureChanged and RefreshFonts walk the remembered targets, and
 * RefreshAll runs both in turn, which is how CultureManager reaches a registered binder.
 */
using System.Collections;
using App.Resources;
using App.Resources.Strings;
using App.Tooltips;

namespace App.Ui.Binding
{
	/// <summary>
	/// Remembers bound targets, each once, so that a culture or font change can be pushed to
	/// them. A control is dropped again when it is disposed.
	/// CultureManager reaches a binder only after it is passed to RegisterBinder.
	/// </summary>
	internal sealed class ControlFontBinder
	{
		/// <summary>
		/// Targets are held by strong reference, so a bound target that is not a Component stays
		/// referenced for as long as this binder is.
		/// </summary>
		private ArrayList boundItems;

		public ControlFontBinder()
		{
			boundItems = new ArrayList();
		}

		/// <summary>
		/// The Disposed handler is attached only on the first add, so a target bound several times
		/// is removed once. The handler uses this binder's list, so each bound component also keeps
		/// the binder reachable.
		/// </summary>
		private void AddBoundItem(object target)
		{
			if (boundItems.Contains(target))
			{
				return;
			}
			boundItems.Add(target);
			if (target is System.ComponentModel.Component)
			{
				((System.ComponentModel.Component)target).Disposed += delegate (object sender, System.EventArgs e)
				{
					boundItems.Remove(sender);
				};
			}
		}

		/// <summary>
		/// Relies on ToString returning the key, as ResourceString and ResourceBitmap do, so the
		/// key is passed on rather than the resolved text; null gives an empty key.
		/// </summary>
		private string KeyOf(object resource)
		{
			if (resource != null)
			{
				return resource.ToString();
			}
			return "";
		}

		public ResourceToolTip Bind(object target)
		{
			return Bind(target, FontType.ddl_pos_control);
		}

		/// <summary>
		/// Builds an item with an empty text key and sets the font type before ApplyResource. A
		/// failed cast for a target without IFontAware, or any exception from the two calls, is
		/// swallowed, and the item is still returned, unbound.
		/// </summary>
		public ResourceToolTip Bind(object target, FontType fontType)
		{
			ResourceToolTip resItem = new ResourceToolTip("");
			if (target != null)
			{
				try
				{
					((IFontAware)target).ADFontType = fontType;
					((IFontAware)target).ApplyResource(resItem);
					// Reached only if both calls succeed.
					AddBoundItem(target);
				}
				catch
				{
				}
			}
			return resItem;
		}

		/// <summary>
		/// A null target or item is returned unchanged and nothing is bound. Binding uses the
		/// default font type, ddl_pos_control.
		/// </summary>
		public ResourceToolTip Bind(object target, ResourceToolTip resItem)
		{
			if (target == null)
			{
				return resItem;
			}
			if (resItem == null)
			{
				return resItem;
			}
			try
			{
				((IFontAware)target).ADFontType = FontType.ddl_pos_control;
				((IFontAware)target).ApplyResource(resItem);
				AddBoundItem(target);
			}
			catch
			{
			}
			return resItem;
		}

		/// <summary>
		/// Sets the font type after ApplyResource, the reverse of the other Bind overloads, so
		/// ApplyResource runs while the target still has its earlier font type.
		/// </summary>
		public ResourceToolTip Bind(object target, ResourceToolTip resItem, FontType fontType)
		{
			if (target == null)
			{
				return resItem;
			}
			if (resItem == null)
			{
				return resItem;
			}
			try
			{
				((IFontAware)target).ApplyResource(resItem);
				((IFontAware)target).ADFontType = fontType;
				AddBoundItem(target);
			}
			catch
			{
			}
			return resItem;
		}

		/// <summary>
		/// A null target gets a new empty-key item that is not bound. Otherwise the item is built
		/// from the keys and bound with the given font type, and it is returned even if binding
		/// failed.
		/// </summary>
		public ResourceToolTip BindToolTip(object target, string resKeyString, IToolTipHost tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture, string resKeyDisabledPicture, FontType fontType)
		{
			if (target == null)
			{
				return new ResourceToolTip("");
			}
			ResourceToolTip resItem = new ResourceToolTip(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, resKeyDisabledPicture);
			Bind(target, resItem, fontType);
			return resItem;
		}

		/// <summary>
		/// Only the key of each ResourceString or ResourceBitmap is passed, so token values held by
		/// a ResourceString are not carried over, and the item resolves the keys again itself.
		/// </summary>
		public ResourceToolTip BindToolTip(object target, ResourceString resKeyString, IToolTipHost tooltipObject, ResourceString resKeyToolTipTitle, ResourceString resKeyToolTipText, ResourceBitmap resKeyNormalPicture, ResourceBitmap resKeyDisabledPicture, FontType fontType)
		{
			return BindToolTip(target, KeyOf(resKeyString), tooltipObject, KeyOf(resKeyToolTipTitle), KeyOf(resKeyToolTipText), KeyOf(resKeyNormalPicture), KeyOf(resKeyDisabledPicture), fontType);
		}

		/// <summary>
		/// Without a font type, binding goes through Bind(target, resItem), which sets
		/// ddl_pos_control.
		/// </summary>
		public ResourceToolTip BindToolTip(object target, string resKeyString, IToolTipHost tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture, string resKeyDisabledPicture)
		{
			if (target == null)
			{
				return new ResourceToolTip("");
			}
			ResourceToolTip resItem = new ResourceToolTip(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, resKeyDisabledPicture);
			Bind(target, resItem);
			return resItem;
		}

		public ResourceToolTip BindToolTip(object target, ResourceString resKeyString, IToolTipHost tooltipObject, ResourceString resKeyToolTipTitle, ResourceString resKeyToolTipText, ResourceBitmap resKeyNormalPicture, ResourceBitmap resKeyDisabledPicture)
		{
			return BindToolTip(target, KeyOf(resKeyString), tooltipObject, KeyOf(resKeyToolTipTitle), KeyOf(resKeyToolTipText), KeyOf(resKeyNormalPicture), KeyOf(resKeyDisabledPicture));
		}

		/// <summary>
		/// Same as the full overload, with the disabled picture key left empty.
		/// </summary>
		public ResourceToolTip BindToolTip(object target, string resKeyString, IToolTipHost tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture, FontType fontType)
		{
			if (target == null)
			{
				return new ResourceToolTip("");
			}
			ResourceToolTip resItem = new ResourceToolTip(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, "");
			Bind(target, resItem, fontType);
			return resItem;
		}

		public ResourceToolTip BindToolTip(object target, ResourceString resKeyString, IToolTipHost tooltipObject, ResourceString resKeyToolTipTitle, ResourceString resKeyToolTipText, ResourceBitmap resKeyNormalPicture, FontType fontType)
		{
			return BindToolTip(target, KeyOf(resKeyString), tooltipObject, KeyOf(resKeyToolTipTitle), KeyOf(resKeyToolTipText), KeyOf(resKeyNormalPicture), "", fontType);
		}

		public ResourceToolTip BindToolTip(object target, string resKeyString, IToolTipHost tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, string resKeyNormalPicture)
		{
			if (target == null)
			{
				return new ResourceToolTip("");
			}
			ResourceToolTip resItem = new ResourceToolTip(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, resKeyNormalPicture, "");
			Bind(target, resItem);
			return resItem;
		}

		public ResourceToolTip BindToolTip(object target, ResourceString resKeyString, IToolTipHost tooltipObject, ResourceString resKeyToolTipTitle, ResourceString resKeyToolTipText, ResourceBitmap resKeyNormalPicture)
		{
			return BindToolTip(target, KeyOf(resKeyString), tooltipObject, KeyOf(resKeyToolTipTitle), KeyOf(resKeyToolTipText), KeyOf(resKeyNormalPicture), "");
		}

		/// <summary>
		/// Leaves both picture keys empty, so only the text, tooltip title and tooltip text keys
		/// are set.
		/// </summary>
		public ResourceToolTip BindToolTip(object target, string resKeyString, IToolTipHost tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText, FontType fontType)
		{
			if (target == null)
			{
				return new ResourceToolTip("");
			}
			ResourceToolTip resItem = new ResourceToolTip(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, "", "");
			Bind(target, resItem, fontType);
			return resItem;
		}

		public ResourceToolTip BindToolTip(object target, ResourceString resKeyString, IToolTipHost tooltipObject, ResourceString resKeyToolTipTitle, ResourceString resKeyToolTipText, FontType fontType)
		{
			return BindToolTip(target, KeyOf(resKeyString), tooltipObject, KeyOf(resKeyToolTipTitle), KeyOf(resKeyToolTipText), "", "", fontType);
		}

		public ResourceToolTip BindToolTip(object target, string resKeyString, IToolTipHost tooltipObject, string resKeyToolTipTitle, string resKeyToolTipText)
		{
			if (target == null)
			{
				return new ResourceToolTip("");
			}
			ResourceToolTip resItem = new ResourceToolTip(resKeyString, tooltipObject, resKeyToolTipTitle, resKeyToolTipText, "", "");
			Bind(target, resItem);
			return resItem;
		}

		public ResourceToolTip BindToolTip(object target, ResourceString resKeyString, IToolTipHost tooltipObject, ResourceString resKeyToolTipTitle, ResourceString resKeyToolTipText)
		{
			return BindToolTip(target, KeyOf(resKeyString), tooltipObject, KeyOf(resKeyToolTipTitle), KeyOf(resKeyToolTipText), "", "");
		}

		/// <summary>
		/// Text-only binding, with no tooltip host, title, tooltip text or pictures.
		/// </summary>
		public ResourceToolTip BindToolTip(object target, string resKeyString, FontType fontType)
		{
			if (target == null)
			{
				return new ResourceToolTip("");
			}
			ResourceToolTip resItem = new ResourceToolTip(resKeyString, null, "", "", "", "");
			Bind(target, resItem, fontType);
			return resItem;
		}

		public ResourceToolTip BindToolTip(object target, ResourceString resKeyString, FontType fontType)
		{
			return BindToolTip(target, KeyOf(resKeyString), null, "", "", "", "", fontType);
		}

		public ResourceToolTip BindToolTip(object target, string resKeyString)
		{
			if (target == null)
			{
				return new ResourceToolTip("");
			}
			ResourceToolTip resItem = new ResourceToolTip(resKeyString, null, "", "", "", "");
			Bind(target, resItem);
			return resItem;
		}

		public ResourceToolTip BindToolTip(object target, ResourceString resKeyString)
		{
			return BindToolTip(target, KeyOf(resKeyString));
		}

		/// <summary>
		/// Calls RefreshResource on each remembered IFontAware target. An exception from one target
		/// is swallowed, so the rest are still refreshed.
		/// </summary>
		public void NotifyCultureChanged()
		{
			foreach (object item in boundItems)
			{
				try
				{
					if (item != null && item is IFontAware)
					{
						((IFontAware)item).RefreshResource();
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Calls ResetResource on each remembered target, with the same per-target exception
		/// handling as NotifyCultureChanged.
		/// </summary>
		public void RefreshFonts()
		{
			foreach (object item in boundItems)
			{
				try
				{
					if (item != null && item is IFontAware)
					{
						((IFontAware)item).ResetResource();
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// For every target, the resource refresh runs before the font reset.
		/// </summary>
		public void RefreshAll()
		{
			NotifyCultureChanged();
			RefreshFonts();
		}
	}
}
