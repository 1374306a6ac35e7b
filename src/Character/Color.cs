namespace Character
{
	/// <summary>
	/// A hero's team colour (emblems and the tint of scene effects). NONE is 0: no colour, drawn white.
	/// </summary>
	public enum Color
	{
		NONE,
		RED,
		BLUE,
	}
}
