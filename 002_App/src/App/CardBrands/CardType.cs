namespace App.CardBrands
{
	/// <summary>
	/// Numbers match CardBrand; Unknown matches no brand.
	/// </summary>
	public enum CardType
	{
		MasterCard,
		Visa,
		Unknown = -1
	}
}
