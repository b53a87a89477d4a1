/*
 * Holds the puzzle tables, indexed [theme][puzzle], for eight themes of three puzzles each:
 * titles, subtitles, grid sizes, shuffle counts and image names, plus per-theme star lists. One
 * instance survives scene loads, and Awake keeps the first and fills the star lists with zeros.
 * For theme 2, puzzle 2 the grid entry is { 5, 4 }: 5 columns by 4 rows, 20 places.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameInformation : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; a later copy destroys its own object.
	/// </summary>
	public static GameInformation instance;

	// Themes: 0 graduation, 1 dogs, 2 flowers, 3 cats, 4 art, 5 food, 6 rabbits, 7 polygons.
	[Header ("Theme")]
	public string[] Game_Theme_Name = { "毕业", "小狗", "花朵", "小猫", "艺术", "美食", "兔子", "多边形" };
	public string[] Game_Theme_Background = { "Blank", "Blank", "Blank", "Blank", "Blank", "Blank", "Blank", "Blank" };

	// One hall of three puzzles a theme. The pictures are missing: each names the blank placeholder.
	[Header ("Puzzle")]
	public string[][] Game_Puzzle_Title = {
		new string[] { "学士帽", "毕业典礼", "毕业合影" },
		new string[] { "柴犬", "金毛", "小柯基" },
		new string[] { "玫瑰", "郁金香", "向日葵" },
		new string[] { "橘猫", "布偶猫", "小黑猫" },
		new string[] { "油画", "水彩", "素描" },
		new string[] { "寿司", "蛋糕", "火锅" },
		new string[] { "白兔", "垂耳兔", "小灰兔" },
		new string[] { "三角形", "六边形", "晶体" }
	};
	public string[][] Game_Puzzle_SubTitle = {
		new string[] { "初级 ", "中级 ", "高级 " },
		new string[] { "初级 ", "中级 ", "高级 " },
		new string[] { "初级 ", "中级 ", "高级 " },
		new string[] { "初级 ", "中级 ", "高级 " },
		new string[] { "初级 ", "中级 ", "高级 " },
		new string[] { "初级 ", "中级 ", "高级 " },
		new string[] { "初级 ", "中级 ", "高级 " },
		new string[] { "初级 ", "中级 ", "高级 " }
	};
	// [i, 0] columns and [i, 1] rows.
	public int[][,] Game_Puzzle_X_Y_Total = {
		new int[,] { { 3, 3 }, { 4, 3 }, { 4, 4 } },
		new int[,] { { 3, 3 }, { 4, 3 }, { 4, 4 } },
		new int[,] { { 3, 3 }, { 4, 4 }, { 5, 4 } },
		new int[,] { { 3, 3 }, { 4, 4 }, { 5, 4 } },
		new int[,] { { 3, 3 }, { 4, 4 }, { 5, 4 } },
		new int[,] { { 4, 4 }, { 5, 4 }, { 5, 5 } },
		new int[,] { { 4, 4 }, { 5, 4 }, { 5, 5 } },
		new int[,] { { 4, 4 }, { 5, 4 }, { 5, 5 } }
	};
	/// <summary>
	/// Counts per theme and puzzle, rising along each row; [5][2] is 40.
	/// </summary>
	public int[][] Game_Puzzle_Shuffle_Counter = {
		new int[] { 20, 25, 30 },
		new int[] { 20, 25, 30 },
		new int[] { 25, 30, 35 },
		new int[] { 25, 30, 35 },
		new int[] { 25, 30, 35 },
		new int[] { 30, 35, 40 },
		new int[] { 30, 35, 40 },
		new int[] { 30, 35, 40 }
	};
	/// <summary>
	/// Every name here is Blank, as the backgrounds are.
	/// </summary>
	public string[][] Game_All_Puzzle_Image = {
		new string[] { "Blank", "Blank", "Blank" },
		new string[] { "Blank", "Blank", "Blank" },
		new string[] { "Blank", "Blank", "Blank" },
		new string[] { "Blank", "Blank", "Blank" },
		new string[] { "Blank", "Blank", "Blank" },
		new string[] { "Blank", "Blank", "Blank" },
		new string[] { "Blank", "Blank", "Blank" },
		new string[] { "Blank", "Blank", "Blank" }
	};
	/// <summary>
	/// Empty until Awake adds one list per theme.
	/// </summary>
	public List<List<int>> Game_Puzzle_Get_Star = new List<List<int>> ();

	// One range for each ThemeLevel.
	[Header ("Star")]
	public int[] Game_Star_Range = { 5, 8, 10 };
	public int Game_Star_Total;

	void Awake()
	{
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy(gameObject);

		// Keeps this object across later scene loads.
		DontDestroyOnLoad(gameObject);

		for (int i = 0; i < Game_Puzzle_Title.Length; i++)
		{
			// One list per title row, eight in all, with a 0 for each of the three puzzles.
			Game_Puzzle_Get_Star.Add (new List<int> { 0, 0, 0 });
		}
	}
}
