/// <summary>
/// Holds five achievement ID strings as public constants; being const, each value is compiled
/// directly into any code that uses it.
/// </summary>
public static class AchivementConstant {

	public const string achievement_platinum = "ACHIEVEMENT_ID_PLATINUM";
	public const string achievement_intermediate ="ACHIEVEMENT_ID_INTERMEDIATE";
	public const string achievement_champion ="ACHIEVEMENT_ID_CHAMPION";
	
	public const string achievement_beginner = "ACHIEVEMENT_ID_BEGINNER";
	public const string achievement_pro = "ACHIEVEMENT_ID_PRO";
}
