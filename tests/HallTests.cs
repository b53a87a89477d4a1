/*
 * Tests the hall page's GameList: the cards it builds under Content, the carousel that settles on
 * a card, the path from a card click into the game room, Escape handling, reloading one card and
 * list shuffling. Helpers read texts and tile positions by hierarchy path. Solved computes where
 * each tile sits in a finished puzzle, so card previews and the game room's board can be compared
 * with it, either in child order or as a set sorted by x then y.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HallTests : World
{
    const string Content = "Canvas/HallPage/Slider/Content";

    static string Text(string path) { return Find(path).GetComponent<Text>().text; }
    static GameList Hall() { return Find("Canvas/HallPage").GetComponent<GameList>(); }
    static float ContentX() { return Find(Content).transform.localPosition.x; }

    /// <summary>
    /// Gives the children's local positions in child order; activeOnly drops inactive children,
    /// which is how the visible tiles of a board are counted.
    /// </summary>
    static List<Vector3> Tiles(string path, bool activeOnly = false)
    {
        Transform box = Find(path).transform;
        List<Vector3> places = new List<Vector3>();
        for (int i = 0; i < box.childCount; i++)
            if (!activeOnly || box.GetChild(i).gameObject.activeSelf) places.Add(box.GetChild(i).localPosition);
        return places;
    }

    static List<Vector3> Solved(int columns, int rows)
    {
        // 300 / columns is integer division before widening to float: 3 columns give 100, 4 give
        // 75, and 7 would give 42 rather than 42.86.
        float size = 300 / columns;
        List<Vector3> places = new List<Vector3>();
        for (int row = 0; row < rows; row++)
            for (int col = 0; col < columns; col++)
                places.Add(new Vector3(col * size - size / 2f * (columns - 1), -row * size + size / 2f * (rows - 1) + 5, 0));
        return places;
    }

    [Fact]
    public void CardsShowEachPuzzleOfTheHall()
    {
        LoadPlaying();
        // The first load creates GameInformation so a star can be set; the second load builds the
        // cards from that star and the changed system language.
        GameInformation.instance.Game_Puzzle_Get_Star[0][1] = 2;
        Application.systemLanguage = SystemLanguage.Korean;
        LoadPlaying();

        Assert.Equal(3, Find(Content).transform.childCount);
        Assert.Equal("毕业 : A 大厅", Text("Canvas/HallPage/HallName"));
        Assert.Equal("[ 学士帽 ]", Text(Content + "/0/TextTitle"));
        Assert.Equal("初级 3 X 3 拼图", Text(Content + "/0/TextSubTitle"));
        Assert.Equal(new[] { "20 ~ 25", "26 ~ 31", "31 ~ " }, new[] { Text(Content + "/0/MoveBox/Situ3"), Text(Content + "/0/MoveBox/Situ2"), Text(Content + "/0/MoveBox/Situ1") });
        Assert.Equal("NanumGothic", Find(Content + "/0/TextTitle").GetComponent<Text>().font.name);
        Assert.Equal("NanumGothic", Find("Canvas/HallPage/HallName").GetComponent<Text>().font.name);

        // Card 0 has no stars, so Bright is off and its preview is shuffled: the positions differ
        // from the solved order but form the same set once both are sorted by x then y.
        Assert.False(Child(Content + "/0", "Bright").activeSelf);
        Assert.NotEqual(Solved(3, 3), Tiles(Content + "/0/PictureFrame/SlideBox"));
        Assert.Equal(Solved(3, 3).OrderBy(p => p.x).ThenBy(p => p.y), Tiles(Content + "/0/PictureFrame/SlideBox").OrderBy(p => p.x).ThenBy(p => p.y));

        // Card 1 was given 2 stars. Bright and Fixed show, the first two of three stars are
        // active, the start button uses the Retry sprite and the 4 by 3 preview is in solved
        // order.
        Assert.True(Child(Content + "/1", "Bright").activeSelf && Child(Content + "/1", "Fixed").activeSelf);
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => Find(Content + "/1/StarBox").transform.GetChild(i).gameObject.activeSelf));
        Assert.Equal("Retry", Find(Content + "/1/BtnStart").GetComponent<Image>().sprite.name);
        Assert.Equal(Solved(4, 3), Tiles(Content + "/1/PictureFrame/SlideBox"));
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(2, 1)]
    [InlineData(4, 1)]
    [InlineData(5, 2)]
    public void ThemeLevelFollowsTheThemeNumber(int theme, int level)
    {
        // GameObject.Find matches the plain name "HallPage". The theme maps 1 to level 0, 2 and 4
        // to level 1, and 5 to level 2.
        LoadPlaying(() => GameObject.Find("HallPage").GetComponent<GameList>().ThemeNumber = theme);
        Assert.Equal(level, Hall().ThemeLevel);
    }

    [Fact]
    public void CarouselSettlesOnCardsAndMovesByOne()
    {
        LoadPlaying();
        Run("wait 0.1");
        // PrevButton is hidden on the first card, so it is reached with Transform.Find, which also
        // finds inactive children.
        Assert.False(Find("Canvas/HallPage").transform.Find("PrevButton").gameObject.activeSelf);
        Assert.True(Find("Canvas/HallPage/NextButton").activeSelf);

        Run("drag -400");
        Run("wait 2");
        // A 400 drag to the left settles the content at -700, one card step, with both buttons
        // shown and a system sound played.
        Assert.Equal(-700f, ContentX(), 0);
        Assert.True(Find("Canvas/HallPage/PrevButton").activeSelf && Find("Canvas/HallPage/NextButton").activeSelf);
        Assert.Contains("sound: system 0", output.ToString());

        Hall().moveNext();
        Run("wait 1");
        // Cards sit 700 apart. Next reaches -1400 at the last of the three cards and hides
        // NextButton, prev returns to -700, and moveNext(99) ends at 0, the first card.
        Assert.Equal(-1400f, ContentX(), 0);
        Assert.False(Find("Canvas/HallPage").transform.Find("NextButton").gameObject.activeSelf);
        Hall().movePrev();
        Run("wait 1");
        Assert.Equal(-700f, ContentX(), 0);
        Hall().moveNext(99);
        Run("wait 1.5");
        Assert.Equal(0f, ContentX(), 0);
    }

    [Theory]
    [InlineData("0/BtnStart", 3, 3, 20)]
    [InlineData("1/PictureFrame", 4, 3, 25)]
    public void ClickingACardOpensItsPuzzle(string part, int columns, int rows, int shuffleLength)
    {
        LoadPlaying();
        // With UIType 2 the more-games child stays hidden after the click too.
        Camera.main.GetComponent<Service>().UIType = 2;
        Run("wait 0.1");
        Run("click " + Content + "/" + part);
        Assert.False(Find("Canvas/MoreBtn").transform.Find("moreGame").gameObject.activeSelf);
        Run("wait 0.1");
        // An Escape pressed 0.1 s after the click leaves the theme page hidden.
        Run("key Escape");
        Run("wait 0.1");
        Assert.False(Child("Canvas", "ThemePage").activeSelf);
        Run("wait 0.6");

        Assert.False(Child("Canvas", "HallPage").activeSelf);
        Assert.Equal("毕业 : A 大厅", Text("Canvas/GameRoom/GamePlay/HallInformation"));
        // One cell is left empty, so a 3 by 3 board shows 8 tiles and a 4 by 3 board shows 11.
        Assert.Equal(columns * rows - 1, Tiles("Canvas/GameRoom/GamePlay/PuzzleBox", true).Count);
        List<Vector3> places = Tiles("Canvas/GameRoom/GamePlay/PuzzleBox"), solved = Solved(columns, rows);
        Assert.Equal(solved.OrderBy(p => p.x).ThenBy(p => p.y), places.OrderBy(p => p.x).ThenBy(p => p.y));
        float size = 300 / columns, distance = 0;
        // Each tile adds its distance, in cells, from the slot with the same child index; for
        // example, a 3 by 3 tile at (0, 105) whose slot is (-100, 105) adds 1. The total must be
        // at least 1, so the board is not solved, and at most shuffleLength.
        for (int i = 0; i < places.Count; i++) distance += (Math.Abs(places[i].x - solved[i].x) + Math.Abs(places[i].y - solved[i].y)) / size;
        Assert.InRange(distance, 1, shuffleLength);
    }

    [Fact]
    public void BackShowsTheThemePageOrClosesTheSettings()
    {
        LoadPlaying();
        Run("call Global OnClick_OpenPopSetting");
        // With the settings open, Escape closes them and stays on the hall page.
        Run("key Escape");
        Run("wait 0.1");
        Assert.False(Entity.IsSettingPop);
        Assert.False(Child("Canvas", "ThemePage").activeSelf);

        GameObject hall = Find("Canvas/HallPage");
        Run("key Escape");
        Run("wait 0.1");
        Assert.True(Find("Canvas/ThemePage").activeSelf);
        // Assert.True(hall) uses Object's bool conversion: the hall page still exists 0.1 s after
        // Escape and is destroyed by 0.8 s, when it converts to false.
        Assert.True(hall);
        Run("wait 0.7");
        Assert.False(hall);
    }

    [Fact]
    public void ReloadedCardKeepsItsPlaceAndOpensFromItsPicture()
    {
        LoadPlaying();
        Run("wait 0.1");
        GameInformation.instance.Game_Puzzle_Get_Star[0][1] = 3;
        // ReLoad(1) rebuilds card 1 with its new 3 stars while keeping the card count, its Idx
        // text and its x of 700.
        Hall().ReLoad(1);
        Run("wait 0.1");

        Assert.Equal(3, Find(Content).transform.childCount);
        Assert.Equal("1", Text(Content + "/1/Idx"));
        Assert.Equal(700f, Find(Content + "/1").transform.localPosition.x);
        Assert.Equal(3, Enumerable.Range(0, 3).Count(i => Find(Content + "/1/StarBox/" + i).activeSelf));
        // Clicking the picture, not only the start button, opens the puzzle.
        Run("click " + Content + "/1/PictureFrame");
        Run("wait 0.8");
        Assert.Equal("[ 毕业典礼 ]", Text("Canvas/GameRoom/GamePlay/PaintingTitle"));
    }

    [Fact]
    public void ShuffleKeepsTheItems()
    {
        LoadPlaying();
        List<int> items = Enumerable.Range(0, 20).ToList(), one = new List<int> { 7 }, none = new List<int>();
        // The shuffled list must keep the same 20 items, and lists of one item or none come back
        // unchanged.
        Hall().ShuffleGenericList(items);
        Hall().ShuffleGenericList(one);
        Hall().ShuffleGenericList(none);
        Assert.Equal(Enumerable.Range(0, 20), items.OrderBy(i => i));
        Assert.Equal(new[] { 7 }, one);
        Assert.Empty(none);
    }
}
