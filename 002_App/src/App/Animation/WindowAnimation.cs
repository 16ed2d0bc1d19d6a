namespace App.Animation
{
	public enum WindowAnimation
	{
		None,
		RollLeftToRight,
		SlideLeftToRight,
		RollRightToLeft,
		SlideRightToLeft,
		RollTopToBottom,
		SlideTopToBottom,
		RollBottomToTop,
		SlideBottomToTop,
		Center,
		Blend
	}
}
