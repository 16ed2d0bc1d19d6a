/*
 * Loads the bitmap for a key once, through CultureManager.GetBitmap, and keeps it; ToString
 * returns the key, which ControlFontBinder.KeyOf passes on as a picture key.
 */
using System.Drawing;

namespace App.Resources
{
	internal sealed class ResourceBitmap
	{
		private string key;

		private Bitmap bitmap;

		public string Key
		{
			get
			{
				return key;
			}
		}

		public Bitmap Value
		{
			get
			{
				return bitmap;
			}
		}

		public ResourceBitmap(string resourceKey)
		{
			key = resourceKey;
			bitmap = App.Culture.CultureManager.GetBitmap(key);
		}

		public override string ToString()
		{
			return Key;
		}
	}
}
