namespace App.CardBrands
{
	public enum CardBrand
	{
		MasterCard,
		Visa,
		AmericanExpress,
		Discover,
		CarteBlanche,
		DinersClub,
		EnRoute,
		Jcb,
		Other,
		GiftCard
	}
}
