/// <summary>
/// Keeps shared state in static fields that any code reads and writes without an instance: popup
/// flags and achievement values. Being static, they outlast scene loads and start at 0 or false.
/// They last only while the program runs, unless other code saves them.
/// </summary>
public class Entity
{
	public static int IsPushAlert;

	public static bool IsSettingPop;
	public static bool IsMoreGetKeyPop;
	public static bool IsQuitPop;

	// Achievements: 0 locked, 10 unlocked.
	public static int achievement_10_stars;
	public static int achievement_20_stars;
	public static int achievement_30_stars;
	public static int achievement_50_stars;
	public static int achievement_80_stars;
	public static int achievement_100_stars;
	public static int achievement_200_stars;
	public static int achievement_400_stars;
	public static int achievement_700_stars;

	public static int achievement_graduation;
	public static int achievement_dog_friends;
	public static int achievement_flower_lover;
	public static int achievement_cat_friends;
	public static int achievement_art_lover;
	public static int achievement_food_lover;
	public static int achievement_rabbit_friends;
	public static int achievement_ploy_expert;

	public static int achievement_move_baby;
	public static int achievement_move_kid;
	public static int achievement_move_junior;
	public static int achievement_move_senior;
	public static int achievement_move_master;

	public static int achievement_keys;
	public static int achievement_collector;
	public static int achievement_master_key;

	public static int achievement_maze;
}
