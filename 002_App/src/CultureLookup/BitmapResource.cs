/*
 * Pairs a resource key with the bitmap fetched for it once at construction. An icon is converted
 * to a bitmap and anything else gives null; ToString returns the key.
 */
namespace CultureLookup
{
	using FeatureStatusModels;
	using System.Drawing;

	internal sealed class BitmapResource
	{
		private string key;
		private Bitmap bitmap;

		public BitmapResource(string resourceKey)
		{ 
			key		= resourceKey;		
			bitmap	= ResourceCultureCollection.GetBitmap(key);
		}

		public string Key
		{
			get{return key;}
		}
		public Bitmap Value
		{
			get{return bitmap;}			
		}

		public override string ToString()
		{	return Key;}
	}// EOF
}
