namespace BrivaRix.HiPlay.View.Data
{
	/// <summary>
	/// The screen edge that a banner takes.
	/// </summary>
	public enum BannerUISite
	{
		Top,
		Down
	}
}
