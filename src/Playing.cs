/*
 * Builds a sliding puzzle from one picture. StartAction cuts image into a grid of slices and makes
 * a tile from PuzzleSlide for each slice under PuzzleBox. It hides the tile at empty_num as the
 * hole, then Shuffle scrambles the board. image, both grid sizes, empty_num, shuffleLength and the
 * UI fields must be set first. Both methods share the blocks grid and the hole's place; Shuffle
 * permutes the grid and only then positions every tile by its place in it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Playing : MonoBehaviour {

    [Header("Value Setting")]
    public int ThemeNumber;
    public int ThemeHallNumber;
    public int PuzzleNumber;
    public int ThemeStartNumber;
    public int ThemeListTotal;
    public int NextHallnumber;
    public GameObject HallPrevPage;
    public GameObject PrevPage;
    public GameObject Playing_PreFabs;

    [Header("UI Setting")]
    public Image UI_BG;
    public Text UI_HallInformation;
    public Text UI_PaintingTitle;
    public string txt_hall_information;
    public string txt_painting_title;

    [Header("Puzzle Setting")]
    public Transform PuzzleBox;
    public GameObject PuzzleSlide;
    public Texture2D image;
    public int blocksPerLine_x;
    public int blocksPerLine_y;
    public int shuffleLength;
    public int empty_num;

    private int puzzleBox_Width = 300;
    private GameObject[,] blocks;
    private int empty_x;
    private int empty_y;

    public void StartAction() {
        UI_HallInformation.text = txt_hall_information;
        UI_PaintingTitle.text = txt_painting_title;

        Texture2D[,] slices = ImagesSlicer.GetSlices (image, blocksPerLine_x, blocksPerLine_y);
        blocks = new GameObject[blocksPerLine_x, blocksPerLine_y];

        // blocks holds the tile at each place; they start in solved order, numbered row by row.
        for (int row = 0; row < blocksPerLine_y; row++) {
            for (int col = 0; col < blocksPerLine_x; col++) {
                // The integer division happens before the float conversion: 300 / 7 gives 42.
                // Tiles are square and sized by the column count alone.
                float slideSize = puzzleBox_Width / blocksPerLine_x;

                Rect slide_rect = new Rect (0, 0, slices [col, row].width, slices [col, row].height);
                GameObject PuzzelClone = Instantiate (PuzzleSlide);
                PuzzelClone.GetComponent<Image> ().sprite = Sprite.Create (slices [col, row], slide_rect, new Vector2 (1, 1));
                PuzzelClone.GetComponent<RectTransform> ().sizeDelta = new Vector2 (slideSize, slideSize);
                PuzzelClone.transform.parent = PuzzleBox;
                // Scale is set back to 1 after the new parent is set.
                PuzzelClone.transform.localScale = Vector3.one;
                blocks [col, row] = PuzzelClone;
            }
        }

        // Places count row by row, so on a 3 by 3 board empty_num 8 gives x 2, y 2, the last
        // place.
        empty_x = empty_num % blocksPerLine_x;
        empty_y = empty_num / blocksPerLine_x;
        blocks [empty_x, empty_y].SetActive (false);

        Shuffle ();
    }

    /// <summary>
    /// Slides a random neighbour of the hole into it shuffleLength times, never undoing the move
    /// just made, so the board can be solved in at most shuffleLength moves.
    /// </summary>
    void Shuffle() {
        // -1 matches no place, so the first move may take any neighbour.
        int prev_x = -1;
        int prev_y = -1;
        int[,] directions = { { 1, 0 }, { -1, 0 }, { 0, 1 }, { 0, -1 } };

        for (int n = 0; n < shuffleLength; n++) {
            List<int[]> moves = new List<int[]> ();
            for (int d = 0; d < 4; d++) {
                int x = empty_x + directions [d, 0];
                int y = empty_y + directions [d, 1];
                // On grids of at least 2 by 2 every place has two or more neighbours. One
                // therefore remains after the previous hole is excluded, and moves is never empty.
                if (x >= 0 && x < blocksPerLine_x && y >= 0 && y < blocksPerLine_y && !(x == prev_x && y == prev_y)) {
                    moves.Add (new int[] { x, y });
                }
            }

            int[] pick = moves [UnityEngine.Random.Range (0, moves.Count)];
            GameObject moved = blocks [pick [0], pick [1]];
            // Only the array is swapped here; positions are set after all moves.
            blocks [pick [0], pick [1]] = blocks [empty_x, empty_y];
            blocks [empty_x, empty_y] = moved;
            prev_x = empty_x;
            prev_y = empty_y;
            empty_x = pick [0];
            empty_y = pick [1];
        }

        // Laid out as GameList lays out its preview: centred on the board, row 0 at the top.
        float slideSize = puzzleBox_Width / blocksPerLine_x;
        // For 3 by 3, slideSize is 100. Columns sit at x -100, 0 and 100, and rows at y 105, 5 and
        // -95; the +5 raises the board.
        for (int row = 0; row < blocksPerLine_y; row++) {
            for (int col = 0; col < blocksPerLine_x; col++) {
                blocks [col, row].GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (
                    col * slideSize - slideSize / 2f * (blocksPerLine_x - 1),
                    -row * slideSize + slideSize / 2f * (blocksPerLine_y - 1) + 5,
                    0);
            }
        }
    }
}
