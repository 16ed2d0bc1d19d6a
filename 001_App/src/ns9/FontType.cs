namespace ns9
{
	public enum FontType
	{
		const_0,
		const_1,
		const_2
	}
}
