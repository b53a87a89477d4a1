/*
 * Builds a horizontally paged list of the puzzles in one theme hall, snaps the list to the nearest
 * page, and opens a puzzle's play screen or returns to the previous page with fade and scale
 * tweens. Awake sets a difficulty level from ThemeNumber, then StartAction creates one page per
 * puzzle from the GameInformation tables, cuts each image into preview pieces and records where
 * the content must sit for each page to be centred. Update then finds the page nearest the content
 * and eases the content toward it whenever no drag or fast fling is in progress. Drag, button and
 * Escape handlers update the shared scroll flags and the selected page index that this snapping
 * reads. A transition flag blocks Escape while either page-change coroutine is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// One list page per theme hall. The inspector fields must hold their final values by the time
/// Awake runs, because the whole list is built there.
/// </summary>
public class GameList : MonoBehaviour {

    [Header("Value Setting")]
    public int ThemeNumber;
    public int ThemeHallNumber;
    /// <summary>
    /// The puzzle indices shown are ThemeStartNumber up to ThemeStartNumber + ThemeListTotal - 1.
    /// For example, 4 and 3 give puzzles 4, 5 and 6.
    /// </summary>
    public int ThemeStartNumber;
    public int ThemeListTotal;
    public string ThemeHallName;
    public int ThemeLevel;
    
    [Header("UI Setting")]
    public Image UI_BG;
    public Text UI_HallName;
    public Sprite UI_RetryImg;
    public GameObject PrevPage;

    [Header("Slider Setting")]
    public ScrollRect Slider_scrollrect;
    public Transform Slider_Content;
    public GameObject Slider_PreFabs;
    public GameObject PrevButton;
    public GameObject NextButton;

    [Header("Language Setting")]
    public Font NanumFont;

    /// <summary>
    /// Horizontal gap, in local units, added between neighbouring pages when they are laid out.
    /// </summary>
    private int Slider_panOffset = 100;
    private float Slider_snapSpeed = 9f;
    private float Slider_scaleOffest = 2f;
    private float Slider_scaleSpeed = 10f;

    /// <summary>
    /// Content anchored positions that centre each page. Each is the negative of that page's local
    /// position.
    /// </summary>
    private Vector2[] Slider_pansPos;
    private Vector2[] Slider_pansScale;
    private RectTransform Slider_contentRect;
    /// <summary>
    /// Pages in display order. Slot i matches Slider_pansPos[i], and the puzzle index each page
    /// shows is kept in its "Idx" text.
    /// </summary>
    private List<GameObject> Slider_instPans = new List<GameObject>();
    private Vector2 Slider_contentVector;
    private int Slider_selectedPanID;
    private int Slider_selectedPanID_flag;
    private bool Slider_isScrolling;
    /// <summary>
    /// Starts true so the first settle after building updates the arrow buttons. beginDrag sets it
    /// true again after each drag.
    /// </summary>
    private bool Slider_isMessage = true;

    [Header("Puzzle Setting")]
    public GameObject PuzzleSlide;
    public GameObject Playing_PreFabs;

    /// <summary>
    /// Width, in UI units, shared by all preview pieces of one puzzle. Piece width is this divided
    /// by the column count.
    /// </summary>
    private int puzzleBox_Width = 300;

    /// <summary>
    /// Stays false until StartAction has filled Slider_contentRect and Slider_pansPos, so Update
    /// never snaps before they exist.
    /// </summary>
    private bool isAble = false;
    /// <summary>
    /// Suppresses the page sound on the very first settle, then stays true.
    /// </summary>
    private bool OpenFlag = false;

    /// <summary>
    /// True while OpenPlayRoom or CloseThisPage is running. Update ignores Escape until it clears.
    /// </summary>
    private bool scene_change_flag = false;

    private GameObject Ad3;

    void Awake () {
        // Looked up by path under "Canvas". OnClickStart later shows or hides it depending on
        // GlobalValue.UITpyeAppear.
        Ad3 = GameObject.Find("Canvas").transform.Find("MoreBtn/moreGame").gameObject;

        // Themes 0–1 map to level 0, themes 2–4 to level 1 and themes 5–7 to level 2. Any other
        // ThemeNumber keeps the inspector value of ThemeLevel, which then indexes Game_Star_Range.
        if( ThemeNumber >= 0 && ThemeNumber < 2) { ThemeLevel = 0;
        } else if (ThemeNumber >= 2 && ThemeNumber < 5) { ThemeLevel = 1;
        } else if (ThemeNumber >= 5 && ThemeNumber < 8) { ThemeLevel = 2; }

        // The list is built here rather than in Start, so it exists before the first Update.
        StartAction();
    }

    void Start () {
        
    }
	
	void Update () {
        if (Input.GetKeyUp (KeyCode.Escape)) {
            // Ignores Escape while this page is still fading in or out.
            if(GetComponent<CanvasGroup>().alpha < 1) { return; }
            if (scene_change_flag) { return; }
            // If the settings popup is open, Escape closes it instead of leaving the page.
            if (Entity.IsSettingPop) { Global.instance.OnClick_ClosePopSetting (); return; }
            OnClickBack ();
        }

        if (isAble == false) { return; }
        // Content positions decrease from page 0 toward the last page. So x >= the first position
        // means the content is at or past the left end, and x <= the last position means it is at
        // or past the right end. Inertia is turned off there unless a drag is in progress.
        if(Slider_contentRect.anchoredPosition.x >= Slider_pansPos [0].x && !Slider_isScrolling || Slider_contentRect.anchoredPosition.x <= Slider_pansPos [Slider_pansPos.Length - 1].x && !Slider_isScrolling) { Slider_scrollrect.inertia = false; }
        float nearest = float.MaxValue;
        // Linear search for the page whose centring position is closest to the current content x.
        // Ties keep the lower index because the comparison is strict.
        for(int i=0; i<ThemeListTotal; i++) {
            float distance = Mathf.Abs (Slider_contentRect.anchoredPosition.x - Slider_pansPos [i].x);
            if(distance < nearest) {
                nearest = distance;
                Slider_selectedPanID = i;
            }
        }

        // Only horizontal speed matters here. 400 units per second is the threshold between
        // letting a fling run and starting to snap.
        float scrollVelocity = Mathf.Abs (Slider_scrollrect.velocity.x);

        // Once a fling slows below the threshold, inertia is cut so the snap below does not fight
        // leftover ScrollRect motion.
        if(scrollVelocity < 400 && !Slider_isScrolling) { Slider_scrollrect.inertia = false; }
        // No snapping while dragging or while still moving fast.
        if(Slider_isScrolling || scrollVelocity > 400) { return; }
        // Each frame moves only a fraction of the remaining distance toward the nearest page. With
        // a fixed timestep of 0.02, t is 9 × 0.02 = 0.18, so the content eases in over several
        // frames instead of jumping.
        Slider_contentVector.x = Mathf.SmoothStep (Slider_contentRect.anchoredPosition.x, Slider_pansPos [Slider_selectedPanID].x, Slider_snapSpeed * Time.fixedDeltaTime);
        Slider_contentRect.anchoredPosition = Slider_contentVector;

        if(Slider_isMessage == true) {
            // Plays the page sound on every settle after a drag, except the first settle after the
            // list opens.
            if (OpenFlag) { EffectSound.instance.SystemSound (0); } else { OpenFlag = true; }
            Btn_Able (Slider_selectedPanID);
            Slider_isMessage = false;
        }
	}
    
    /// <summary>
    /// Builds every page. For each puzzle it fills the labels, star rows and earned-star state,
    /// wires the click, and builds a preview grid. After that it lays the pages out left to right
    /// and records their centring positions.
    /// </summary>
    public void StartAction() {
        UI_BG.sprite = Resources.Load<Sprite>(GameInformation.instance.Game_Theme_Background[ThemeNumber]);
        UI_HallName.text = GameInformation.instance.Game_Theme_Name [ThemeNumber] + " : " + ThemeHallName + " 大厅";
        if (Application.systemLanguage == SystemLanguage.Korean) {
            UI_HallName.font = NanumFont;
        }
        
        // Here i is the puzzle index into the theme's tables, not the page slot. The page slot is
        // i - ThemeStartNumber.
        for (int i = ThemeStartNumber; i < ThemeStartNumber + ThemeListTotal; i++) {
            GameObject PanClone = Instantiate (Slider_PreFabs);
            PanClone.transform.parent = Slider_Content;
            PanClone.transform.localPosition = Vector3.zero;
            PanClone.transform.localScale = Vector3.one;

            // Stores the puzzle index on the page so ReLoad and moveNext(int) can map a puzzle
            // index back to its slot.
            PanClone.transform.Find("Idx").GetComponent<Text>().text = i.ToString();

            Text PanClone_Title = PanClone.transform.Find ("TextTitle").GetComponent<Text> ();
            Text PanClone_SubTitle = PanClone.transform.Find ("TextSubTitle").GetComponent<Text>();

            if (Application.systemLanguage == SystemLanguage.Korean) {
                PanClone_Title.font = NanumFont;
                PanClone_SubTitle.font = NanumFont;
            }
            
            PanClone_Title.text = "[ " + GameInformation.instance.Game_Puzzle_Title [ThemeNumber] [i] + " ]";
            PanClone_SubTitle.text = GameInformation.instance.Game_Puzzle_SubTitle [ThemeNumber] [i] + ""
                                     + GameInformation.instance.Game_Puzzle_X_Y_Total [ThemeNumber] [i, 0] + " X " + GameInformation.instance.Game_Puzzle_X_Y_Total [ThemeNumber] [i, 1] + " 拼图";

            int shuffle_num = GameInformation.instance.Game_Puzzle_Shuffle_Counter [ThemeNumber] [i];
            // Star bands are shown from the base shuffle count S and the level's range R. For S =
            // 20 and R = 5, Situ3 reads "20 ~ 25", Situ2 reads "26 ~ 31" and Situ1 reads "31 ~".
            PanClone.transform.Find ("MoveBox").Find ("Situ3").GetComponent<Text> ().text = shuffle_num + " ~ " + (shuffle_num + GameInformation.instance.Game_Star_Range [ThemeLevel]);
            PanClone.transform.Find ("MoveBox").Find ("Situ2").GetComponent<Text> ().text = (shuffle_num + GameInformation.instance.Game_Star_Range [ThemeLevel] + 1) + " ~ " + (shuffle_num + GameInformation.instance.Game_Star_Range [ThemeLevel] * 2 + 1);
            PanClone.transform.Find ("MoveBox").Find ("Situ1").GetComponent<Text> ().text = (shuffle_num + GameInformation.instance.Game_Star_Range [ThemeLevel] * 2 + 1) + " ~ ";

            // Any earned star marks the puzzle as played. The start button switches to the retry
            // sprite and one StarBox child is shown per star, so StarBox needs at least that many
            // children.
            if (GameInformation.instance.Game_Puzzle_Get_Star [ThemeNumber] [i] > 0) {
                PanClone.transform.Find ("Bright").gameObject.SetActive (true);
                PanClone.transform.Find ("Fixed").gameObject.SetActive (true);

                PanClone.transform.Find ("BtnStart").gameObject.SetActive (true);
                PanClone.transform.Find ("BtnStart").GetComponent<Image> ().sprite = UI_RetryImg;

                PanClone.transform.Find ("StarBox").gameObject.SetActive (true);

                for (int j = 0; j < GameInformation.instance.Game_Puzzle_Get_Star [ThemeNumber] [i]; j++) {
                    PanClone.transform.Find ("StarBox").GetChild (j).gameObject.SetActive (true);
                }
            }

            // Copies i because a C# for-loop variable is shared by all iterations. Without the
            // copy, every click would use the value i has after the loop ends.
            int btn_index = i;

            var entry = new UnityEngine.EventSystems.EventTrigger.Entry ();
            entry.eventID = UnityEngine.EventSystems.EventTriggerType.PointerClick;
            entry.callback.AddListener ((data) => { OnClickStart (btn_index); });

            // The same entry is added to both the start button and the picture frame, so a click
            // on either one opens the same puzzle.
            PanClone.transform.Find ("BtnStart").GetComponent<UnityEngine.EventSystems.EventTrigger> ().triggers.Add (entry);
            PanClone.transform.Find ("PictureFrame").GetComponent<UnityEngine.EventSystems.EventTrigger> ().triggers.Add (entry);

            Texture2D image = Resources.Load<Texture2D> (GameInformation.instance.Game_All_Puzzle_Image [ThemeNumber] [i]);
            int split_x = GameInformation.instance.Game_Puzzle_X_Y_Total [ThemeNumber] [i, 0];
            int split_y = GameInformation.instance.Game_Puzzle_X_Y_Total [ThemeNumber] [i, 1];

            // Indexed as slices[col, row]. The loops below go row by row, so list order is
            // row-major.
            Texture2D[,] slices = ImagesSlicer.GetSlices (image, split_x, split_y);
            List<GameObject> PuzzelCloneList = new List<GameObject> ();
            List<Vector3> random_pos = new List<Vector3> ();

            for (int row = 0; row < split_y; row++) {
                for (int col = 0; col < split_x; col++) {
                    // This is integer division before the conversion to float, so 300 / 3 gives
                    // 100 and 300 / 7 gives 42. Pieces are square.
                    float slideSize_width = puzzleBox_Width / split_x;
                    float slideSize_height = slideSize_width;

                    Rect slide_rect = new Rect (0, 0, slices [col, row].width, slices [col, row].height);
                    GameObject PuzzelClone = Instantiate (PuzzleSlide);
                    // The pivot (1, 1) is the top-right corner of the slice.
                    PuzzelClone.GetComponent<Image> ().sprite = Sprite.Create (slices [col, row], slide_rect, new Vector2 (1, 1));
                    PuzzelClone.GetComponent<RectTransform> ().sizeDelta = new Vector2 (slideSize_width, slideSize_height);
                    PuzzelCloneList.Add (PuzzelClone);

                    PuzzelClone.transform.parent = PanClone.transform.Find ("PictureFrame").Find ("SlideBox").transform;
                    PuzzelClone.transform.localScale = Vector3.one;
                    // Centres the grid on the frame. For 3 × 3 pieces of width 100, x values are
                    // -100, 0 and 100, and y values are 105, 5 and -95, including the +5 shift
                    // upward.
                    PuzzelClone.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (
                        col * slideSize_width - slideSize_width / 2f * (split_x - 1),
                        -row * slideSize_height + slideSize_height / 2f * (split_y - 1) + 5,
                        0);
                    random_pos.Add (PuzzelClone.GetComponent<RectTransform> ().anchoredPosition3D);
                }
            }

            // Unplayed puzzles show their pieces scrambled. The list of solved positions is
            // permuted and handed out in the original piece order, so every slot is still used
            // exactly once.
            if (GameInformation.instance.Game_Puzzle_Get_Star [ThemeNumber] [i] == 0) {
                ShuffleGenericList (random_pos);
                for (int q = 0; q < PuzzelCloneList.Count; q++) {
                    PuzzelCloneList [q].GetComponent<RectTransform> ().anchoredPosition3D = random_pos [q];
                }
            }

            Slider_instPans.Add(PanClone);
        }
        

        // Page 0 keeps local x = 0 and its default position of (0, 0), so only later pages need
        // computing.
        Slider_contentRect = Slider_Content.GetComponent<RectTransform> ();
        Slider_pansPos = new Vector2 [ThemeListTotal];
        Slider_pansScale = new Vector2 [ThemeListTotal];

        for (int i = 0; i < ThemeListTotal; i++) {
            if (i != 0) {
                // Each page sits one page width plus the offset to the right of the previous one.
                // With 600-wide pages, x values are 0, 700 and 1400.
                Slider_instPans [i].transform.localPosition = new Vector2 (Slider_instPans [(i - 1)].transform.localPosition.x + Slider_instPans [i].GetComponent<RectTransform> ().sizeDelta.x + Slider_panOffset, Slider_instPans [i].transform.localPosition.y);
                // Negating gives the content positions 0, -700 and -1400, which centre each page
                // at the content origin.
                Slider_pansPos [i] = -Slider_instPans [i].transform.localPosition;
            }
        }

        isAble = true;
    }
    
    /// <summary>
    /// Rebuilds the page for one puzzle index from current GameInformation values, so that updated
    /// stars and scramble state appear. The new page then replaces the old one in the same slot,
    /// sibling order and position.
    /// </summary>
    public void ReLoad(int index) {

        GameObject ListOrigin = null;
        int ListNum = 0;
        // Scans every page and keeps the last one whose "Idx" matches. ListNum stays 0 when there
        // is no match.
        for (int i = 0; i < Slider_instPans.Count; i++) {
            if( System.Convert.ToInt32 (Slider_instPans[i].transform.Find ("Idx").GetComponent<Text> ().text) == index ) {
                ListOrigin = Slider_instPans [i];
                ListNum = i;
            }
        }

        GameObject PanClone = Instantiate (Slider_PreFabs);
        PanClone.transform.parent = Slider_Content;
        PanClone.transform.localPosition = Vector3.zero;
        PanClone.transform.localScale = Vector3.one;

        PanClone.transform.Find ("TextTitle").GetComponent<Text> ().text = "[ " + GameInformation.instance.Game_Puzzle_Title [ThemeNumber] [index] + " ]";
        PanClone.transform.Find ("TextSubTitle").GetComponent<Text> ().text = GameInformation.instance.Game_Puzzle_SubTitle [ThemeNumber] [index] + ""
                                     + GameInformation.instance.Game_Puzzle_X_Y_Total [ThemeNumber] [index, 0] + " X " + GameInformation.instance.Game_Puzzle_X_Y_Total [ThemeNumber] [index, 1] + " 拼图";
        PanClone.transform.Find ("Idx").GetComponent<Text> ().text = index.ToString();

        int shuffle_num = GameInformation.instance.Game_Puzzle_Shuffle_Counter [ThemeNumber] [index];
        PanClone.transform.Find ("MoveBox").Find ("Situ3").GetComponent<Text> ().text = shuffle_num + " ~ " + (shuffle_num + GameInformation.instance.Game_Star_Range [ThemeLevel]);
        PanClone.transform.Find ("MoveBox").Find ("Situ2").GetComponent<Text> ().text = (shuffle_num + GameInformation.instance.Game_Star_Range [ThemeLevel] + 1) + " ~ " + (shuffle_num + GameInformation.instance.Game_Star_Range [ThemeLevel] * 2 + 1);
        PanClone.transform.Find ("MoveBox").Find ("Situ1").GetComponent<Text> ().text = (shuffle_num + GameInformation.instance.Game_Star_Range [ThemeLevel] * 2 + 1) + " ~ ";

        if (GameInformation.instance.Game_Puzzle_Get_Star [ThemeNumber] [index] > 0) {
            PanClone.transform.Find ("Bright").gameObject.SetActive (true);
            PanClone.transform.Find ("Fixed").gameObject.SetActive (true);

            PanClone.transform.Find ("BtnStart").gameObject.SetActive (true);
            PanClone.transform.Find ("BtnStart").GetComponent<Image> ().sprite = UI_RetryImg;

            PanClone.transform.Find ("StarBox").gameObject.SetActive (true);

            for (int j = 0; j < GameInformation.instance.Game_Puzzle_Get_Star [ThemeNumber] [index]; j++) {
                PanClone.transform.Find ("StarBox").GetChild (j).gameObject.SetActive (true);
            }
        }

        var entry = new UnityEngine.EventSystems.EventTrigger.Entry ();
        entry.eventID = UnityEngine.EventSystems.EventTriggerType.PointerClick;
        entry.callback.AddListener ((data) => { OnClickStart (index); });

        PanClone.transform.Find ("BtnStart").GetComponent<UnityEngine.EventSystems.EventTrigger> ().triggers.Add (entry);
        PanClone.transform.Find ("PictureFrame").GetComponent<UnityEngine.EventSystems.EventTrigger> ().triggers.Add (entry);

        Texture2D image = Resources.Load<Texture2D> (GameInformation.instance.Game_All_Puzzle_Image [ThemeNumber] [index]);
        int split_x = GameInformation.instance.Game_Puzzle_X_Y_Total [ThemeNumber] [index, 0];
        int split_y = GameInformation.instance.Game_Puzzle_X_Y_Total [ThemeNumber] [index, 1];

        Texture2D[,] slices = ImagesSlicer.GetSlices (image, split_x, split_y);
        List<GameObject> PuzzelCloneList = new List<GameObject> ();
        List<Vector3> random_pos = new List<Vector3> ();

        for (int row = 0; row < split_y; row++) {
            for (int col = 0; col < split_x; col++) {
                float slideSize_width = puzzleBox_Width / split_x;
                float slideSize_height = slideSize_width;

                Rect slide_rect = new Rect (0, 0, slices [col, row].width, slices [col, row].height);
                GameObject PuzzelClone = Instantiate (PuzzleSlide);
                PuzzelClone.GetComponent<Image> ().sprite = Sprite.Create (slices [col, row], slide_rect, new Vector2 (1, 1));
                PuzzelClone.GetComponent<RectTransform> ().sizeDelta = new Vector2 (slideSize_width, slideSize_height);
                PuzzelCloneList.Add (PuzzelClone);

                PuzzelClone.transform.parent = PanClone.transform.Find ("PictureFrame").Find ("SlideBox").transform;
                PuzzelClone.transform.localScale = Vector3.one;
                PuzzelClone.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (
                    col * slideSize_width - slideSize_width / 2f * (split_x - 1),
                    -row * slideSize_height + slideSize_height / 2f * (split_y - 1) + 5,
                    0);
                random_pos.Add (PuzzelClone.GetComponent<RectTransform> ().anchoredPosition3D);
            }
        }

        if (GameInformation.instance.Game_Puzzle_Get_Star [ThemeNumber] [index] == 0) {
            ShuffleGenericList (random_pos);
            for (int q = 0; q < PuzzelCloneList.Count; q++) {
                PuzzelCloneList [q].GetComponent<RectTransform> ().anchoredPosition3D = random_pos [q];
            }
        }

        // The list slot is swapped before the old object is destroyed, so later slot lookups see
        // the new page.
        Slider_instPans [ListNum] = PanClone;

        // Keeping the sibling index preserves draw and layout order among the pages.
        PanClone.transform.SetSiblingIndex (ListOrigin.transform.GetSiblingIndex());
        Slider_instPans [ListNum].transform.localPosition = ListOrigin.transform.localPosition;
        // The position is copied from the old page, so this recomputation yields the same value
        // already stored unless the old page had moved.
        Slider_pansPos [ListNum] = -Slider_instPans [ListNum].transform.localPosition;

        // Destroy takes effect at the end of the frame, after the new page has already taken its
        // place.
        Destroy (ListOrigin);

    }

    /// <summary>
    /// Overload taking a puzzle index, not a slot. It maps the index to a slot through the "Idx"
    /// texts, then tweens there over one second and updates the arrows.
    /// </summary>
    public void moveNext(int index) {
        int ListNum = 0;
        for (int i = 0; i < Slider_instPans.Count; i++) {
            if (System.Convert.ToInt32 (Slider_instPans [i].transform.Find ("Idx").GetComponent<Text> ().text) == index) {
                ListNum = i;
            }
        }
        moveTo (ListNum);
        Btn_Able (ListNum);
    }

    /// <summary>
    /// Both moveTo variants tween the content's anchored position with DOTween. moveTo takes 1
    /// second and moveTo2 takes 0.5 seconds. Both use a slot index into Slider_pansPos.
    /// </summary>
    public void moveTo(int num) {
        Slider_contentRect.DOAnchorPos (Slider_pansPos [num], 1f);
    }

    public void moveTo2(int num)
    {
        Slider_contentRect.DOAnchorPos(Slider_pansPos[num], 0.5f);
    }

    /// <summary>
    /// Expects a page slot. With one page both arrows are hidden. Slot 0 hides Prev. Any slot at or
    /// past the last hides Next.
    /// </summary>
    public void Btn_Able(int index) {
        if(Slider_instPans.Count == 1) {
            PrevButton.SetActive (false);
            NextButton.SetActive (false);
        } else if( index == 0) {
            PrevButton.SetActive (false);
            NextButton.SetActive (true);
        } else if (index >= Slider_instPans.Count - 1) {
            PrevButton.SetActive (true);
            NextButton.SetActive (false);
        } else {
            PrevButton.SetActive (true);
            NextButton.SetActive (true);
        }
    }

    /// <summary>
    /// Setting this true also re-enables inertia. Setting it false leaves inertia to the checks in
    /// Update.
    /// </summary>
    public void Scrolling(bool scroll) {
        Slider_isScrolling = scroll;
        if (scroll == true) {
            Slider_scrollrect.inertia = true;
        }
    }

    /// <summary>
    /// Uses the slot Update last judged nearest. The sound plays even when already on the first
    /// page.
    /// </summary>
    public void movePrev() {
        EffectSound.instance.SystemSound (0);
        if ( Slider_selectedPanID > 0 ) {
            moveTo2 (Slider_selectedPanID - 1);
            Btn_Able (Slider_selectedPanID - 1);
        }
    }

    public void moveNext() {
        EffectSound.instance.SystemSound (0);
        if (Slider_selectedPanID < Slider_instPans.Count - 1) {
            moveTo2 (Slider_selectedPanID + 1);
            Btn_Able (Slider_selectedPanID + 1);
        }
    }

    /// <summary>
    /// Paired with endDrag through drag events. While the flag is set, Update only tracks the
    /// nearest page and does not snap.
    /// </summary>
    public void beginDrag() {
        Slider_isScrolling = true;
        Slider_isMessage = true;
        Slider_scrollrect.inertia = true;
    }

    public void endDrag() {
        Slider_isScrolling = false;
    }

    /// <summary>
    /// In-place Fisher–Yates shuffle. Lists of 0 or 1 items are left unchanged.
    /// </summary>
    public void ShuffleGenericList<T>(List<T> list) {
        System.Random rng = new System.Random ();
        int n = list.Count;
        while (n > 1) {
            n--;
            // k is drawn from 0..n inclusive, so an item may stay in place.
            int k = rng.Next (n + 1);
            T value = list [k];
            list [k] = list [n];
            list [n] = value;
        }
    }

    /// <summary>
    /// Starts the page transition first, then calls three Service methods on the main camera's
    /// component. After those calls, a UITpyeAppear of 1 shows Ad3, 2 hides it, and any other value
    /// leaves it unchanged.
    /// </summary>
    public void OnClickStart(int index) {

        StartCoroutine (OpenPlayRoom (index));

        Camera.main.GetComponent<Service> ().CallVideoAppeared ();
        Camera.main.GetComponent<Service> ().CallCommentAppeared ();
        Camera.main.GetComponent<Service> ().CallUIType ();

        if (GlobalValue.UITpyeAppear == 1) { 
            Ad3.SetActive(true);
        }
        else if (GlobalValue.UITpyeAppear == 2) {
            Ad3.SetActive(false);
        }

    }

    /// <summary>
    /// Creates and configures the play screen, cross-fades to it, starts it once the fade is done,
    /// and then hides this list. The list is deactivated rather than destroyed, because the play
    /// screen receives it as PrevPage.
    /// </summary>
    IEnumerator OpenPlayRoom(int index) {
        scene_change_flag = true;

        EffectSound.instance.SystemSound (0);
        EffectSound.instance.GameSound (UnityEngine.Random.Range (1, 5));

        GameObject _PlayObj = Instantiate (Playing_PreFabs);
        _PlayObj.name = "GamePlay";
        // Parented under Canvas/GameRoom, which must exist at that path.
        _PlayObj.transform.parent = (GameObject.Find ("Canvas")).transform.Find ("GameRoom");
        _PlayObj.transform.localPosition = Vector3.zero;
        _PlayObj.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);

        Playing _PlayScript = _PlayObj.GetComponent<Playing> ();
        // The play screen is given its own prefab.
        _PlayScript.Playing_PreFabs = Playing_PreFabs;

        /* script value setting */
        _PlayScript.ThemeNumber = ThemeNumber;
        _PlayScript.ThemeHallNumber = ThemeHallNumber;
        _PlayScript.PuzzleNumber = index;
        _PlayScript.ThemeStartNumber = ThemeStartNumber;
        _PlayScript.ThemeListTotal = ThemeListTotal;
        // HallPrevPage passes on this list's own back target, while PrevPage below is this list.
        _PlayScript.HallPrevPage = PrevPage;
        _PlayScript.NextHallnumber = 1000;
        _PlayScript.UI_BG.sprite = Resources.Load<Sprite> (GameInformation.instance.Game_Theme_Background [ThemeNumber]);
        _PlayScript.image = Resources.Load<Texture2D> (GameInformation.instance.Game_All_Puzzle_Image [ThemeNumber] [index]);
        _PlayScript.blocksPerLine_x = GameInformation.instance.Game_Puzzle_X_Y_Total [ThemeNumber] [index, 0];
        _PlayScript.blocksPerLine_y = GameInformation.instance.Game_Puzzle_X_Y_Total [ThemeNumber] [index, 1];
        _PlayScript.shuffleLength = GameInformation.instance.Game_Puzzle_Shuffle_Counter [ThemeNumber] [index];
        _PlayScript.txt_hall_information = GameInformation.instance.Game_Theme_Name [ThemeNumber] + " : " + Global.instance.HallName (ThemeHallNumber) + " 大厅";
        _PlayScript.txt_painting_title = "[ " + GameInformation.instance.Game_Puzzle_Title [ThemeNumber] [index] + " ]";
        // Random.Range with int arguments excludes the upper bound, so a 3 × 3 puzzle gets a value
        // from 0 to 8, one per piece.
        _PlayScript.empty_num = UnityEngine.Random.Range(0, (_PlayScript.blocksPerLine_x * _PlayScript.blocksPerLine_y) );
        _PlayScript.PrevPage = this.gameObject;

        // This page fades out and grows to 1.3 while the play screen, already at 1.3 scale, fades
        // in and shrinks to 1.
        GetComponent<CanvasGroup> ().DOFade (0, .5f);
        transform.DOScale (new Vector3 (1.3f, 1.3f, 1.3f), 0.5f);

        // A 0.2 second overlap before the play screen appears and begins its own fade.
        yield return new WaitForSeconds (.2f);

        _PlayObj.SetActive (true);
        _PlayObj.GetComponent<CanvasGroup> ().DOFade (1f, .5f);
        _PlayObj.transform.DOScale (Vector3.one, 0.5f);

        /* StartAction */
        yield return new WaitForSeconds (.5f);
        // Called only after the play screen's 0.5 second fade has finished, then Escape is allowed
        // again.
        _PlayScript.StartAction();
        scene_change_flag = false;
        /* End */

        this.gameObject.SetActive (false);
    }

    /// <summary>
    /// Looks up the "Global" object by name on every call.
    /// </summary>
    public void OnClickSetting() {
        GameObject.Find ("Global").GetComponent<Global> ().OnClick_OpenPopSetting ();
    }

    /// <summary>
    /// Started by method name, so renaming CloseThisPage would break this call without a compile
    /// error.
    /// </summary>
    public void OnClickBack() {
        StartCoroutine ("CloseThisPage");
    }

    /// <summary>
    /// The reverse of OpenPlayRoom, but it ends by destroying this list instead of deactivating it.
    /// </summary>
    IEnumerator CloseThisPage() {
        scene_change_flag = true;

        EffectSound.instance.SystemSound (0);
        EffectSound.instance.SystemSound (4);

        // PrevPage is reset to invisible and 1.3 scale before activation, so it shows nothing
        // until its fade-in begins.
        PrevPage.GetComponent<CanvasGroup> ().alpha = 0f;
        PrevPage.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
        PrevPage.SetActive (true);
        GetComponent<CanvasGroup> ().DOFade (0, .5f);
        transform.DOScale (new Vector3 (1.3f, 1.3f, 1.3f), 0.5f);

        // The same 0.2 second overlap as OpenPlayRoom, after which the previous page fades in and
        // shrinks to 1.
        yield return new WaitForSeconds (.2f);


        PrevPage.GetComponent<CanvasGroup> ().DOFade (1f, .5f);
        PrevPage.transform.DOScale (Vector3.one, 0.5f);

        // Waits for the 0.5 second tweens to finish before clearing the flag and destroying this
        // page.
        yield return new WaitForSeconds (.5f);
        scene_change_flag = false;

        Destroy (this.gameObject);
    }
}
