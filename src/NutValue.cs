/// <summary>
/// Maps each nut type to its point value: gold gives 10, rose 5, and any other type 1.
/// </summary>
public static class NutValue
{
	public const int NormalNutValue = 1;
	public const int GoldNutValue = 10;
	public const int RoseNutValue = 5;

	public static int GetValue(NutType nutType)
	{
		switch (nutType)
		{
			case NutType.Gold: return GoldNutValue;
			case NutType.Rose: return RoseNutValue;
			default: return NormalNutValue;
		}
	}
}
