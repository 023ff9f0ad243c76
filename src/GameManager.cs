/*
 * Drives a room-by-room puzzle game inside one Unity scene. It keeps the current room number, a
 * state value per room, a five-slot inventory and one story counter, and redraws the background,
 * tap triggers and navigation buttons from them. Start loads this state from PlayerPrefs through
 * the PlayerPrefsX helpers, creates a first save when none exists, and draws the first room;
 * Update then recomputes the left, right and back targets every frame. Gimmick handlers move
 * StageProgress forward only when it holds the exact value they expect, change SceneState and call
 * RefreshSceneImage, which also saves. Game clear runs a coroutine that fades a white overlay and
 * shows ranking codes built by IDScript.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using TMPro;
using SocialConnector;

/// <summary>
/// Looks up its EventDatabase, IDScript and HintDatabaseScript companions with GetComponent at each
/// call, so those components must sit on the same GameObject. All game state is held in this one
/// instance and reaches disk only through SaveData, except for the ranking flag.
/// </summary>
public class GameManager : MonoBehaviour
{
    #region Debug(テスト機能などの有効化を行うスイッチ)

    //デバッグのON/OFF(ONでテスト機能が利用可能になる)
    [SerializeField]
    private bool debugMode = true;

    //ランキング機能を有効にするか(開発用として)
    [SerializeField]
    private bool RankingEvent = true;

    #endregion

    #region SerializeField(それぞれのGameObjectのアタッチ用変数などSerializeFieldをつけるもの)

    //メインの背景
    [SerializeField]
    private GameObject mainImage;

    //三つの基本ボタン
    [SerializeField]
    private GameObject rightButton;
    /// <summary>
    /// The three navigation buttons are switched on or off every frame by the matching
    /// *ButtonDirection method. A button is hidden in any room its switch has no case for.
    /// </summary>
    [SerializeField]
    private GameObject leftButton;
    /// <summary>
    /// Shown only in rooms 5 to 37; rooms 1 to 4 are reached with the left and right buttons
    /// instead.
    /// </summary>
    [SerializeField]
    private GameObject backButton;

    //下部アイテムボタンとそれぞれの背景
    [SerializeField]
    private GameObject[] itemButton = new GameObject[5];
    /// <summary>
    /// Slot i shows itemImage[ItemHave[i]], so an empty slot (item 0) shows whatever sprite sits at
    /// index 0 of itemImage.
    /// </summary>
    [SerializeField]
    private GameObject[] itemButtonImage = new GameObject[5];

    //ＵＩ周りのCanvas
    [SerializeField]
    private GameObject itemCanvas;
    /// <summary>
    /// Closed with the other overlays in ResetOtherCanvas; nothing in this class activates it
    /// directly.
    /// </summary>
    [SerializeField]
    private GameObject HintQuestionCanvas;
    /// <summary>
    /// PushHintButton shows this instead of the hint while CanPassAd is false.
    /// </summary>
    [SerializeField]
    private GameObject HintAdCanvas;
    /// <summary>
    /// OpenHint fills HintText for the current StageProgress and HintNum before showing this
    /// canvas.
    /// </summary>
    [SerializeField]
    private GameObject HintCanvas;
    [SerializeField]
    private GameObject SettingCanvas;
    /// <summary>
    /// OpenHelpCanvas shows this on top of any overlay already open.
    /// </summary>
    [SerializeField]
    private GameObject HelpCanvas;
    /// <summary>
    /// OpenRankingCanvas opens this and Ranking closes it again after sharing.
    /// </summary>
    [SerializeField]
    private GameObject rankingCanvas;
    /// <summary>
    /// The clear coroutine shows this only when RankingEvent is on, after writing the ID and
    /// passphrase into RankingID and RankingWatchWord.
    /// </summary>
    [SerializeField]
    private GameObject rankingEntryCanvas;
    /// <summary>
    /// Hidden when the clear coroutine starts and shown again once the overlay has faded fully in.
    /// </summary>
    [SerializeField]
    private GameObject clearCanvas;

    //アイテムの巨大ウィンドウ
    [SerializeField]
    private GameObject itemBigImage;

    //部屋ごとのCanvas
    [SerializeField]
    private GameObject[] sceneCanvas = new GameObject[33];

    //アイテムを入手できるトリガー
    [SerializeField]
    private GameObject[] itemGetTrriger = new GameObject[18];

    //アイテムで変化するギミックのトリガー
    [SerializeField]
    private GameObject[] ItemGimmickByItemTrriger = new GameObject[5];

    //アイテムギミックのトリガー
    [SerializeField]
    private GameObject[] ItemGimmickTrriger = new GameObject[4];

    //特定ギミックのトリガー
    [SerializeField]
    private GameObject[] SpecialGimmickTrriger = new GameObject[4];

    //特定ギミック２のトリガー
    [SerializeField]
    private GameObject PCImageObject;
    /// <summary>
    /// Its sprite is reset from PhoneImage[PhoneDisplayState] on every RefreshSceneImage.
    /// </summary>
    [SerializeField]
    private GameObject PhoneImageObject;
    /// <summary>
    /// Active only while item 7 is open in the large item view. Its ShakeScript is reset on every
    /// room redraw.
    /// </summary>
    [SerializeField]
    private GameObject ShakeSensor;
    /// <summary>
    /// Covers the second hint whenever CanReadHintScond is false. OtherCanvas updates it each time
    /// an overlay opens.
    /// </summary>
    [SerializeField]
    private GameObject Hint2Barrier;
    /// <summary>
    /// OpenHint hides this and then shows it only for hint 2 at StageProgress 14 or 19.
    /// </summary>
    [SerializeField]
    private GameObject TwitterButtonForHint;
    /// <summary>
    /// A white Image whose alpha GameClearCoroutine moves from 0 to 1 and back.
    /// </summary>
    [SerializeField]
    private GameObject fadeInFadeOut;
    /// <summary>
    /// Both its text and its font size come from HintDatabaseScript, looked up by StageProgress and
    /// HintNum.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI HintText;
    /// <summary>
    /// Filled only at the end of the clear sequence, together with RankingWatchWord.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI RankingID;
    [SerializeField]
    private TextMeshProUGUI RankingWatchWord;

    //扉を開けるトリガー
    [SerializeField]
    private GameObject[] OpenDoorTrriger = new GameObject[4];

    //リストを作成
    [SerializeField]
    private List<ValueList> sceneListList = new List<ValueList>();  //部屋ごとの差分のリスト

    /// <summary>
    /// One list per number lock, in the same order as KeyNumber01 to KeyNumber06. CheckKeyNumber
    /// hides a lock's buttons once that lock is solved.
    /// </summary>
    [SerializeField]
    private List<GameObjectList> KeyButtonListList = new List<GameObjectList>();    //保管庫の数字キーのリスト

    /// <summary>
    /// ReflectKeyNumber writes the digits into these every frame, so list k needs at least as many
    /// entries as the matching KeyNumber array has digits (3, 4, 3, 4, 3, 3).
    /// </summary>
    [SerializeField]
    private List<TextMeshProUGUIList> KeyTextListList = new List<TextMeshProUGUIList>();    //保管庫の数値表示のリスト

    //Imageを作成
    [SerializeField]
    private Sprite[] itemImage = new Sprite[18];      //アイテムのドット絵 

    /// <summary>
    /// RefreshItemButton uses index 1 for the selected slot and index 0 for every other slot.
    /// </summary>
    [SerializeField]
    private Sprite[] itemSquareImage = new Sprite[2];      //アイテムボタンの背景の丸みを帯びた四角形

    /// <summary>
    /// Indexed by PCDisplayState, which this class sets to 0, 1 or 2.
    /// </summary>
    [SerializeField]
    private Sprite[] PCImage = new Sprite[3];      //PCの見た目の変更

    /// <summary>
    /// Indexed by PhoneDisplayState, which goes from 0 to 1 when lock 4 is solved.
    /// </summary>
    [SerializeField]
    private Sprite[] PhoneImage = new Sprite[2];      //スマホの見た目の変更
    #endregion

    #region SoundSetting(SE・BGMの保持と管理)

    /// <summary>
    /// SoundButtonMaskMove moves the first mask onto element 1 when CanBGM is true and onto element
    /// 0 when it is false. The second mask does the same with elements 3 and 2 for CanSE.
    /// </summary>
    [SerializeField]
    private GameObject[] soundButton = new GameObject[4];    //サウンド設定のボタン(BGMのオンオフとSEのオンオフ)

    [SerializeField]
    private GameObject[] soundMask = new GameObject[2]; //サウンド設定のマスク画像(現在どのボタンが押されている状態なのかを黒幕で表したもの）

    [SerializeField]
    private AudioClip BGM;  //BGM

    [SerializeField]
    private AudioClip SE01; //ボタン音

    [SerializeField]
    private AudioClip SE02; //他ボタン音

    [SerializeField]
    private AudioClip SE03;   //アイテム入手時音

    /// <summary>
    /// Enabled or disabled every frame to follow CanBGM, so music stops by turning the component
    /// off rather than by pausing it.
    /// </summary>
    [SerializeField]
    private AudioSource BGMSource;    //BGMのソース

    /// <summary>
    /// All three sound effects are played on this source with PlayOneShot, and only while CanSE is
    /// true.
    /// </summary>
    [SerializeField]
    private AudioSource SESource; //SEのソース

    /// <summary>
    /// Loaded in Start and changed by SoundControll and by the final gimmick. It is stored only
    /// through SaveData, so a toggle reaches disk at the next room redraw or at BackTitle.
    /// </summary>
    private bool CanBGM;  //BGMをつけるか

    private bool CanSE;   //SEをつけるか

    #endregion

    #region ForSProcess(Sprocess用変数や定数)

    /// <summary>
    /// Start checks only for the ITEM_HAVE key when it decides whether a save exists at all.
    /// </summary>
    private readonly string ITEM_HAVE = "ItemHave";

    /// <summary>
    /// Each key below is read once in Start. All of them except ALREADY_JOIN_RANKING are written
    /// together in SaveData.
    /// </summary>
    private readonly string SCENE_STATE = "SceneState";

    private readonly string CAN_DOOR_OPEN = "CanDoorOpen";

    private readonly string CLEAR_KEY_NUMBER = "ClearKeyNumber";

    private readonly string PC_STATE = "PCState";

    private readonly string PHONE_STATE = "PhoneState";

    private readonly string CAN_BGM = "CanBGM";

    private readonly string CAN_SE = "CanSE";

    private readonly string STAGE_PROGRESS = "StageProgress";

    private readonly string CAN_READ_HINT_SECOND = "CanReadHintSecond";

    /// <summary>
    /// Only Ranking writes this key, flushing it on its own.
    /// </summary>
    private readonly string ALREADY_JOIN_RANKING = "AlradyJoinRankig";

    private readonly string CAN_PASS_AD = "CanPassAd";

    private readonly string ID_SAVE_DATA = "IdSaveData";

    #endregion

    #region ShareAndLink(共有テキストとリンク先)

    /// <summary>
    /// Ranking appends the iOS and Android store links to this text, each on its own line, before
    /// sharing it.
    /// </summary>
    private const string TweetText = "【期間限定】謎解きランキングイベントに挑戦！\n謎解き・脱出ゲーム『SNS』のイベントに参加しました！ #SNS脱出 #脱出ゲーム #謎解き";

    /// <summary>
    /// Opened with Application.OpenURL by ToTwitter.
    /// </summary>
    private const string AccountURL = "https://social.example/puzzle-account";

    private const string AndroidAppURL = "http://apps.example/puzzle_and";

    private const string IOSAppURL = "http://apps.example/puzzle_ios";

    /// <summary>
    /// Opened with Application.OpenURL by RankingEntryForm.
    /// </summary>
    private const string RankingFrom = "https://forms.example/ranking-entry";

    #endregion

    #region Other

    /// <summary>
    /// GameClearCoroutine overwrites this with IDScript.MakeOpenID(IDSaveData). PushIdCopy copies
    /// whatever value it holds at that moment.
    /// </summary>
    private int OpenID = 100000000;

    /// <summary>
    /// GameClearCoroutine overwrites this with IDScript.MakeOpenWatchWord(IDSaveData) before
    /// PushWordCopy normally uses it.
    /// </summary>
    private string OpenWatchWord = "*********";

    //数値変化ボタンの数値を保持
    private int[] KeyNumber01 = new int[3] { 0, 0, 0 };
    /// <summary>
    /// Each array holds the current dial digits of one lock. PushNumberKey steps a digit from 0 to
    /// 9 and wraps it back to 0, and ResetKeyNumber either zeroes the array or fills it with the
    /// solution.
    /// </summary>
    private int[] KeyNumber02 = new int[4] { 0, 0, 0, 0 };
    private int[] KeyNumber03 = new int[3] { 0, 0, 0 };
    private int[] KeyNumber04 = new int[4] { 0, 0, 0, 0 };
    private int[] KeyNumber05 = new int[3] { 0, 0, 0 };
    private int[] KeyNumber06 = new int[3] { 0, 0, 0 };

    //数値変化パネルのクリア時数値
    private int[] Key01 = new int[3] { 1, 9, 2 };
    /// <summary>
    /// Solutions compared digit by digit in CheckKeyNumber. For a solved lock, ResetKeyNumber
    /// copies them into the matching KeyNumber array so the lock keeps showing its answer.
    /// </summary>
    private int[] Key02 = new int[4] { 2, 4, 5, 9 };
    private int[] Key03 = new int[3] { 4, 3, 5 };
    private int[] Key04 = new int[4] { 7, 6, 4, 9 };
    private int[] Key05 = new int[3] { 3, 9, 4 };
    private int[] Key06 = new int[3] { 2, 2, 5 };

    #endregion

    #region RightButton

    /// <summary>
    /// Rewritten every frame by RightButtonDirection. It keeps its last value in rooms where the
    /// button is hidden.
    /// </summary>
    private int RightButtonToScene = 0; //右ボタンが押された時に行く部屋の設定（int型配列の値にてRefreshSceneImageでの部屋画像の切り替え位置を指定すれば、他の画像とかも増やして部屋から部屋にバトンタッチを目指せるです）

    #endregion

    #region LeftButton

    /// <summary>
    /// Rewritten every frame by LeftButtonDirection, with the same behaviour in rooms without a
    /// case.
    /// </summary>
    private int LeftButtonToScene = 0;  //左ボタンが押された時に行く部屋の設定

    #endregion

    #region BackButton

    /// <summary>
    /// Rewritten every frame by BackButtonDirection.
    /// </summary>
    private int BackButtonToScene = 0;  //戻るボタンが押された時に行く部屋の設定

    #endregion

    #region RoomStateAndProcessState

    /// <summary>
    /// Indexes sceneListList, SceneState and sceneCanvas together, so every room reachable by
    /// navigation or PushTransitionButton needs an entry in all three.
    /// </summary>
    private int nowScene = 1;   //現在のシーンの設定（初期状態を１にしておかないと戻るボタンが初めから使えないので注意）

    private int StageNum = 0;   //アイテム数の管理の為の変数

    private int TrueItemNum = 0;    //現在利用中アイテムの管理の為の変数

    /// <summary>
    /// Counts apple taps during one room visit. RefreshSceneImage zeroes it through
    /// ResetSpecialNum, so all five taps must happen without a redraw in between.
    /// </summary>
    private int AppleTouch = 0;   //リンゴギミック用変数

    /// <summary>
    /// Counts treasure taps during one room visit; six are needed, and any redraw resets the count.
    /// </summary>
    private int TresureTouch = 0;   //財宝ギミック用変数

    /// <summary>
    /// Counts PC taps during one room visit; from the thirtieth tap on, each tap starts event 19.
    /// </summary>
    private int PCTouch = 0;        //PCギミック用変数

    /// <summary>
    /// Also decides which PC tap triggers SpecialGimmickTrrigerState shows: state 1 shows three of
    /// them, and state 2 shows a single different one.
    /// </summary>
    private int PCDisplayState = 0; //PCの電源状態を管理（０が電源オフ、１が電源オン＋ロック状態、２がロックも解除し、PCで検索するとヒントが見れる）

    private int PhoneDisplayState = 0 ;   //PCの電源状態と同じ要領で使用

    /// <summary>
    /// A single linear counter. Each gimmick checks for one exact value and moves it one step on:
    /// lock 1 needs 0 and sets 1, and the apple needs 2 and sets 3. A gimmick done at the wrong
    /// stage changes nothing.
    /// </summary>
    private int StageProgress = 0;  //ゲームを初めて何日目まで進んだかを保持する変数

    /// <summary>
    /// Set from the argument of PushHintButton and passed with StageProgress to HintDatabaseScript.
    /// OpenHint treats 1 as the first hint, and reading it unlocks the second hint.
    /// </summary>
    private int HintNum = 0;        //Ｑボタンを押す際に現在の部屋がどれかを判定する為の変数

    /// <summary>
    /// Set true when hint 1 is read and set back to false by every StageProgress step, so the
    /// second hint has to be earned again at each stage.
    /// </summary>
    private bool CanReadHintScond;  //ヒント２番を読むことができるか

    /// <summary>
    /// When true, OpenRankingCanvas(true) returns without opening anything;
    /// OpenRankingCanvas(false) ignores this flag.
    /// </summary>
    private bool AlreadyJoinRanking;    //ランキングに参加済みか

    /// <summary>
    /// When true, PushHintButton skips HintAdCanvas and opens the hint directly. Within this class
    /// it is only loaded and saved.
    /// </summary>
    private bool CanPassAd;     //ヒント購入の広告を飛ばせるか

    #endregion

    #region ItemRelated(アイテムと入手状態に関して使用する変数)

    /// <summary>
    /// Holds a variant index per room. The background drawn is
    /// sceneListList[room].ListInList[SceneState[room]], and the trigger methods read single
    /// entries. For example, room 20 moves through 0, 1, 2, 3 and 4 as items are used and taken.
    /// </summary>
    private int[] SceneState = new int[33]; //アイテムが入手されたかなどを確認するためのフラグを保持する配列

    /// <summary>
    /// The item number held in each slot, where 0 means empty. CheckEmptyItemBox looks for the
    /// first 0, and ConsumeItem writes 0 back.
    /// </summary>
    private int[] ItemHave = new int[5];  //アイテム名を代入する配列

    /// <summary>
    /// At most one element is true at a time. A first tap on a filled slot selects that slot and
    /// clears the others; a second tap opens the large view and clears the selection.
    /// </summary>
    private bool[] ItemButtonState = new bool[5];    //アイテムをタップしたかどうかのフラグを保持する配列

    /// <summary>
    /// Element i switches OpenDoorTrriger[i] on at each redraw. Lock 1 sets element 0, gimmick 8
    /// sets element 1, gimmick 7 sets element 2, and ClearBGMGimmick sets element 3.
    /// </summary>
    private bool[] CanDoorOpen = new bool[4];   //扉を開ける為のスイッチ

    /// <summary>
    /// Solved flags for the six locks. They keep a lock from being solved again, and they make
    /// Start and ResetKeyNumber show the lock in its solved state.
    /// </summary>
    private bool[] ClearKeyNumber = new bool[6];    //数値変動キーをクリアしたかどうかを判定するフラグを保持する配列

    /// <summary>
    /// Made by IDScript.MakeID on a first launch and later passed to MakeOpenID and
    /// MakeOpenWatchWord at game clear.
    /// </summary>
    private int[] IDSaveData = new int[9];//ID番号のための変数

    #endregion

    #region SaveDataStateCode

    /// <summary>
    /// Loads every stored value first and creates a save only when none exists, then draws. This
    /// order lets the first RefreshSceneImage already see the starting item and the first-launch
    /// event.
    /// </summary>
    void Start()
    {
        #region ItemDatas

        //アイテムやそれぞれのオブジェクトの入手済み判定のフラグの保持に使われる変数をセーブデータから引っ張ってくる
        ItemHave = PlayerPrefsX.GetIntArray(ITEM_HAVE, 0, 5);

        SceneState = PlayerPrefsX.GetIntArray(SCENE_STATE, 0, 38);

        CanDoorOpen = PlayerPrefsX.GetBoolArray(CAN_DOOR_OPEN, false, 5);

        ClearKeyNumber = PlayerPrefsX.GetBoolArray(CLEAR_KEY_NUMBER, false, 6);

        #endregion

        #region ForSProcess

        //pc・携帯のロック状態をセーブデータから引っ張ってくる
        PCDisplayState = PlayerPrefs.GetInt(PC_STATE, 0);

        PhoneDisplayState = PlayerPrefs.GetInt(PHONE_STATE, 0);

        //サウンドのオンオフ情報をセーブデータから引っ張ってくる
        CanBGM = PlayerPrefsX.GetBool(CAN_BGM, true);

        // Both sound switches default to on when no setting has been stored yet.
        CanSE = PlayerPrefsX.GetBool(CAN_SE, true);

        //現在のゲームのストーリー進行地点をセーブデータから引っ張ってくる
        StageProgress = PlayerPrefs.GetInt(STAGE_PROGRESS, 0);

        //現在ヒント２番が読むことのできるかをセーブデータから引っ張ってくる
        CanReadHintScond = PlayerPrefsX.GetBool(CAN_READ_HINT_SECOND, false);

        //現在ヒント購入の広告を飛ばせるかをセーブデータから引っ張ってくる
        CanPassAd = PlayerPrefsX.GetBool(CAN_PASS_AD, false);

        AlreadyJoinRanking = PlayerPrefsX.GetBool(ALREADY_JOIN_RANKING, false);
        #endregion

        #region Other

        IDSaveData = PlayerPrefsX.GetIntArray(ID_SAVE_DATA, 0, 9);

       #endregion

        #region ActiveCode

        //セーブデータが無いなら作成
        if (!PlayerPrefs.HasKey(ITEM_HAVE))
        {
            // A missing ITEM_HAVE key is treated as a first launch: event 0 starts, a fresh ID is
            // generated, and slot 0 receives item 15 before the first save.
            GetComponent<EventDatabase>().EventStart(0, true);

            //ID設定
            IDSaveData = GetComponent<IDScript>().MakeID();

            //スタート時アイテム配置
            ItemHave[0] = 15;

            // Writing the save here makes HasKey succeed on later launches, so this branch runs
            // only until PlayerPrefs are cleared.
            SaveData();
        }

        //部屋の状態を１に戻す
        nowScene = 1;

        // Neither the room, the hint number nor the slot selection is saved, so a relaunch always
        // starts in room 1 with no hint chosen and no slot selected.
        HintNum = 0;

        ItemButtonState = new bool[5];

        //サウンドの状態を当てる
        SoundControll("BGM", CanBGM);

        // SoundControll only stores the flags; BGMSource and the mask positions catch up on the
        // next Update through SoundButtonMaskMove.
        SoundControll("SE", CanSE);
        #endregion

        #region Load

        //初めにImageを当てる
        RefreshSceneImage();

        //アイテム画像も当てる
        RefreshItemImage();

        //最初に他のキャンバスオブジェクトを全て非表示状態にしておく
        ResetOtherCanvas();

        //アイテムの使用ギミックをオフにしておく
        ItemGimmickByItemTriggerState(0);

        //数字キーの状態をリセット
        ResetKeyNumber();

        //数字が合った際の初期化処理
        if (ClearKeyNumber[0])
        {
            // ClearKeyNumber is saved but the objects' active state is not, so solved locks are
            // hidden again after loading. Locks 1 and 3 hide their buttons here, while locks 2, 4,
            // 5 and 6 hide their digit texts.
            for (int i = 0; i < 3; i++)
            {
                KeyButtonListList[0].ListInList[i].SetActive(false);
            }
        }

        if (ClearKeyNumber[1])
        {
            KeyTextListList[1].ListInList[0].gameObject.SetActive(false);
            KeyTextListList[1].ListInList[1].gameObject.SetActive(false);
            KeyTextListList[1].ListInList[2].gameObject.SetActive(false);
            KeyTextListList[1].ListInList[3].gameObject.SetActive(false);

        }

        if (ClearKeyNumber[2])
        {
            for (int i = 0; i < 3; i++)
            {
                KeyButtonListList[2].ListInList[i].SetActive(false);
            }
        }

        if (ClearKeyNumber[3])
        {
            KeyTextListList[3].ListInList[0].gameObject.SetActive(false);
            KeyTextListList[3].ListInList[1].gameObject.SetActive(false);
            KeyTextListList[3].ListInList[2].gameObject.SetActive(false);
            KeyTextListList[3].ListInList[3].gameObject.SetActive(false);

        }

        if (ClearKeyNumber[4])
        {
            KeyTextListList[4].ListInList[0].gameObject.SetActive(false);
            KeyTextListList[4].ListInList[1].gameObject.SetActive(false);
            KeyTextListList[4].ListInList[2].gameObject.SetActive(false);

        }

        if (ClearKeyNumber[5])
        {
            KeyTextListList[5].ListInList[0].gameObject.SetActive(false);
            KeyTextListList[5].ListInList[1].gameObject.SetActive(false);
            KeyTextListList[5].ListInList[2].gameObject.SetActive(false);

        }

        #endregion

    }
    #endregion

    #region Update(常に監視する処理をおこなう)

    //ゲーム中で常に処理しておくべき関数
    void Update()
    {

        //三つのボタンのどこに移動するかのボタンの致し方を指定
        RightButtonDirection(nowScene);
        // Running the three direction methods every frame keeps each button's target in step with
        // nowScene, so the navigation methods only have to change nowScene.
        LeftButtonDirection(nowScene);
        BackButtonDirection(nowScene);

        //数字キーの数値の法則で見やすくする
        ReflectKeyNumber();

        //サウンドボタンのマスク画像を動かす
        SoundButtonMaskMove();
    }

    #endregion

    #region SceneChanger(部屋の変更と部屋ごとの変化を受け取るもの)

    //シーンの画像差し替え処理
    private void RefreshSceneImage()
    {
        #region TriggerSwitcher

        //オブジェクトが画面に表示するかしないかを判定する関数達
        ItemGetTriggerState();

        // Triggers are recomputed from SceneState and PCDisplayState on each redraw. A gimmick
        // that changes SceneState must call RefreshSceneImage before the change shows.
        ItemGimmickTriggerState();

        SpecialGimmickTrrigerState();

        #endregion

        #region KeyReset

        //数値キーの状態をリセット
        ResetKeyNumber();

        //特殊挙動の累積値をリセット
        ResetSpecialNum();

        #endregion

        //扉を置く部屋のフラグ判定
        for (int i = 0; i < 4; i++)
        {
            // Door triggers follow CanDoorOpen for indices 0 to 3 only.
            OpenDoorTrriger[i].SetActive(CanDoorOpen[i]);
        }

        //PCの判定
        PCImageObject.GetComponent<Image>().sprite = PCImage[PCDisplayState];

        //スマホの判定
        PhoneImageObject.GetComponent<Image>().sprite = PhoneImage[PhoneDisplayState];

        //現在のシーンとフラグの状態で背景を差し替える
        mainImage.GetComponent<Image>().sprite = sceneListList[nowScene].ListInList[SceneState[nowScene]];

        //他のCanvasがあれば非表示状態にする
        for (int i = 0; i < sceneCanvas.Length; i++)
        {
            // Every room canvas is hidden before the current one is shown, so only one room's
            // triggers can be tapped. nowScene must be below sceneCanvas.Length.
            sceneCanvas[i].SetActive(false);
        }

        //現在シーンのCanvasを表示状態にする
        sceneCanvas[nowScene].SetActive(true);

        // The shake detector is reset together with the tap counters. Because the method ends with
        // SaveData, every room change and every gimmick that redraws is written to PlayerPrefs at
        // once.
        ShakeSensor.GetComponent<ShakeScript>().ShakeReset();

        //セーブする
        SaveData();
    }

    #endregion

    #region HelpSection(様々な表示を行う内容)

    //ヘルプ表示の設定
    public void OpenHelpCanvas()
    {
        HelpCanvas.SetActive(true);
    }
    
    //ランキング表示の設定
    public void OpenRankingCanvas(bool checkJoin)
    {
        // With checkJoin true, a player who has already shared is not prompted again. With
        // RankingEvent false the canvas never opens, whatever the argument.
        if (checkJoin  && AlreadyJoinRanking)
        {
            return;
        }

        if (RankingEvent)
        {
            rankingCanvas.SetActive(true);
        }
    }
    #endregion

    #region ItemUseGimmick(一部のアイテムをクリックした際の使用判定を行う処理群)

    //特定地点到着トリガー
    public void ClearBGMGimmick()
    {
        // Acts only at StageProgress 7, which lock 2 sets. It moves the stage to 8, starts event
        // 10, switches rooms 2, 24, 26 and 30 to variant 2 and room 27 to variant 1, and opens
        // door 3.
        if (StageProgress == 7)
        {
            StageProgress = 8;

            CanReadHintScond = false;

            GetComponent<EventDatabase>().EventStart(10, false);

            SceneState[2] = 2;
            SceneState[24] = 2;
            SceneState[26] = 2;
            SceneState[27] = 1;
            SceneState[30] = 2;
            CanDoorOpen[3] = true;

            // The redraw shows the new variants and the door and also saves the new stage.
            RefreshSceneImage();
        }
    }
    #endregion

    #region SoundControlSection(サウンド機能に関する内容)

    //音の設定処理
    public void SoundControll(string type,bool state) 
    {
        // Type strings other than "BGM" and "SE" are ignored. Nothing is saved here.
        switch (type)
        {
            case "BGM":
                CanBGM = state;
                break;
            case "SE":
                CanSE = state;
                break;
        }
    }

    //BGMの処理結果を返す
    public bool ReturnBGM()
    {
        return CanBGM;
    }

    //SEの処理結果を返す
    public bool ReturnSE()
    {
        return CanSE;
    }

    //サウンド設定ボタンのマスク画像の移動処理
    private void SoundButtonMaskMove()
    {
        // Runs every frame from Update and again from OtherCanvas, so the masks and BGMSource
        // always match the two flags.
        if (CanBGM)
        {
            soundMask[0].transform.position = soundButton[1].transform.position;
            BGMSource.enabled = true;
        }
        else
        {
            soundMask[0].transform.position = soundButton[0].transform.position;
            BGMSource.enabled = false;
        }

        // The SE mask is only visual; each effect method checks CanSE itself every time it is
        // called.
        if (CanSE)
        {
            soundMask[1].transform.position = soundButton[3].transform.position;
        }
        else
        {
            soundMask[1].transform.position = soundButton[2].transform.position;
        }
    }
    #endregion

    #region SpecialGimmicSection(特殊ギミックに関する内容)

    //特定地点到着トリガー
    public void ClearPCGimmick()
    {
        // Only works at StageProgress 19, which lock 6 sets. Through SpecialGimmickTrrigerState,
        // PCDisplayState 2 swaps the PC sprite, hides the three state-1 PC triggers and shows
        // SpecialGimmickTrriger[6].
        if (StageProgress == 19)
        {
            StageProgress = 20;

            CanReadHintScond = false;

            PCDisplayState = 2;

            RefreshSceneImage();
        }
    }

    #endregion

    #region FakeBarrierTricks

    /// <summary>
    /// OpenHint takes no parameter and reads HintNum instead, so this assignment has to happen
    /// before OpenHint runs, whether that call comes from here or later.
    /// </summary>
    public void PushHintButton(int Num)
    {
        PushButtonSE01();

        HintNum = Num;

        ResetOtherCanvas();  

        if (CanPassAd)
        {
            OpenHint();
        }
        else
        {
            HintAdCanvas.SetActive(true);
        }
    }

    /// <summary>
    /// Text and font size are both looked up by (StageProgress, HintNum). For example,
    /// StageProgress 14 with HintNum 2 also shows the share button.
    /// </summary>
    public void OpenHint(){

        // The share button is hidden first so that it does not stay visible from an earlier hint.
        TwitterButtonForHint.SetActive(false);

        if (StageProgress == 14 && HintNum == 2)
        {
            TwitterButtonForHint.SetActive(true);
        }

        if (StageProgress == 19 && HintNum == 2)
        {
            TwitterButtonForHint.SetActive(true);
        }

        HintText.SetText(GetComponent<HintDatabaseScript>().HintDatabaseHint(StageProgress, HintNum));
        HintText.fontSize = GetComponent<HintDatabaseScript>().HintDatabaseFont(StageProgress, HintNum);

        // HintAdCanvas and every other overlay are closed before HintCanvas opens.
        ResetOtherCanvas();
        HintCanvas.SetActive(true);

        // Reading hint 1 unlocks hint 2 for the current stage. The flag is saved at once because
        // no room redraw follows.
        if (HintNum == 1)
        {
            CanReadHintScond = true;
            SaveData();
        }


        Debug.Log(HintNum);
    }
    #endregion

    #region ItemControl

    //アイテム画像の更新処理
    private void RefreshItemImage()
    {
        // Every slot is redrawn, empty ones included, so each item number stored in ItemHave must
        // be a valid index into itemImage.
        for (int i = 0; i < 5; i++)
        {
            itemButtonImage[i].GetComponent<Image>().sprite = itemImage[ItemHave[i]];
        }
    }

    //アイテムボックスが空かどうかをチェックし空のアイテムボックスの番号を返す
    public int? CheckEmptyItemBox()
    {
        // Returns the lowest empty slot, or null when all five are full. For example, ItemHave
        // {15, 3, 0, 0, 0} gives 2.
        int result;

        for (int i = 0; i < 5; i++)
        {
            result = ItemHave[i];
            if (result == 0)
            {
                return i;
            }
        }

        return null;
    }

    //アイテム入手処理
    public void GetItem(int ItemNum)
    {
        // The pickup sound plays and the overlays close even when the method then returns without
        // granting anything.
        ItemGetSE();

        ResetOtherCanvas();

        // Item 5 is only accepted at StageProgress 4. It moves the stage to 5 and removes item 3
        // before the free-slot search, which frees a slot for item 5.
        if (ItemNum == 5 )
        {
            if (StageProgress != 4)
            {
                return;
            }

            StageProgress = 5;
            CanReadHintScond = false;

            ConsumeItem(3);

        }
        
        // Item 7 resets room 25's state to 0 both here, when a slot is free for it, and again in
        // ChangeStateByItem.
        if (ItemNum == 7 && CheckEmptyItemBox() != null)
        {
            SceneState[25] = 0;

            RefreshSceneImage();
        }

        // Item 4 needs StageProgress 9. It moves the stage to 10, starts event 11 and consumes
        // item 7, again before the free-slot search.
        if (ItemNum == 4)
        {
            if (StageProgress != 9)
            {
                return;
            }

            StageProgress = 10;
            CanReadHintScond = false;

            GetComponent<EventDatabase>().EventStart(11, false);

            ConsumeItem(7);
        }

        // The new item is placed only when a slot is free; otherwise it stays where it was.
        int? emptyBox = CheckEmptyItemBox();

        if (emptyBox == null)
        {
            return;
        }

        // Both item displays are redrawn only after the slot and the room state have changed, and
        // the final RefreshSceneImage saves them.
        ItemHave[(int)emptyBox] = ItemNum;

        ChangeStateByItem(ItemNum);

        RefreshItemImage();

        RefreshSceneImage();
    }

    //ギミックが変化するアイテムの処理関数
    private void ChangeStateByItem(int ItemNum)
    {
        // Marks where an item came from so that its pickup trigger hides on the next redraw. For
        // example, item 1 sets room 7 to 1, which turns itemGetTrriger[0] off. Item numbers
        // without a case change nothing.
        switch (ItemNum)
        {
            case 1:
                SceneState[7] = 1;
                break;

            case 2:
                SceneState[20] = 2;
                break;

            case 6:
                SceneState[21] = 1;
                break;

            case 7:
                SceneState[25] = 0;
                break;

            case 8:
                SceneState[11] = 1;
                break;

            case 10:
                SceneState[10] = 1;
                break;

            case 11:
                SceneState[20] = 4;
                break;

            case 12:
                SceneState[37] = 1;
                break;

            case 13:
                SceneState[28] = 2;
                break;
        }
    }
    #endregion

    #region ButtonType

    //右ボタンのタップ時変化の為の処理
    public void PushRightButton()
    {
        nowScene = RightButtonToScene;
        RefreshSceneImage();
    }

    //左ボタンのタップ時変化の為の処理
    public void PushLeftButton()
    {
        nowScene = LeftButtonToScene;
        RefreshSceneImage();
    }

    //戻るボタンのタップ時変化の為の処理
    public void PushBackButton()
    {
        nowScene = BackButtonToScene;
        RefreshSceneImage();
    }

    //トリガーの引数による特殊機能
    public void PushTransitionButton(int ToScene)
    {
        // Lets in-room triggers jump to any room number. The new room also decides which
        // navigation buttons appear on the next Update.
        nowScene = ToScene;
        RefreshSceneImage();
    }


    //アイテムボタンのタップ管理処理
    public void PushItemButton(int ButtonNum)
    {

        // The tap sound plays even for an empty slot. An empty slot changes no selection and only
        // redraws the slot backgrounds.
        PushButtonSE01();

        //アイテムがあるかどうか
        if (ItemHave[ButtonNum] != 0)
        {
            
            // Second tap on the selected slot: show the item large, turn the shake sensor on only
            // for item 7, clear the selection, and enable the use triggers that belong to this
            // item.
            if (ItemButtonState[ButtonNum])
            {
                //アイテム変更
                itemBigImage.GetComponent<Image>().sprite = itemImage[ItemHave[ButtonNum]];

                //ウィンドウを開く
                itemCanvas.SetActive(true);

                if (ItemHave[ButtonNum] == 7)
                {
                    ShakeSensor.SetActive(true);
                }
                else
                {
                    ShakeSensor.SetActive(false);
                }

                ItemButtonState[ButtonNum] = false;

                RefreshItemButton();

                // Turns off every item-use trigger first, then enables at most the one tied to
                // this item.
                ItemGimmickByItemTriggerState(ItemHave[ButtonNum]);

                return;
            }
            else
            {
                // First tap: clear every selection so that only this slot is highlighted.
                for (int i = 0; i < ItemButtonState.Length; i++)
                {
                    ItemButtonState[i] = false;
                }
                ItemButtonState[ButtonNum] = true;
            }
        }


        RefreshItemButton();
    }

    //アイテムボタンの背景の更新
    private void RefreshItemButton()
    {
        for (int i = 0; i < ItemButtonState.Length; i++)
        {
            if (ItemButtonState[i])
            {
                itemButton[i].GetComponent<Image>().sprite = itemSquareImage[1];
            }
            else
            {
                itemButton[i].GetComponent<Image>().sprite = itemSquareImage[0];
            }
        }
    }

    //どのボタンが選ばれたかを判定
    private int? CheckTrueItemNum()
    {
        // Returns the item number in the selected slot, or null when nothing is selected.
        // PushItemButton never selects an empty slot, so a non-null result is a real item.
        bool result;
        for (int i = 0; i < ItemButtonState.Length; i++)
        {
            result = ItemButtonState[i];
            if (result)
            {
                return ItemHave[i];
            }
        }

        return null;

    }

    #endregion

    #region ExceptionalButton
    //他のキャンバスを全て閉じる処理
    private void ResetOtherCanvas()
    {
        // Closes only the overlays listed here. Room canvases, clearCanvas and the fade overlay
        // are left as they are.
        itemCanvas.SetActive(false);
        HintQuestionCanvas.SetActive(false);
        HintAdCanvas.SetActive(false);
        HintCanvas.SetActive(false);
        SettingCanvas.SetActive(false);
        HelpCanvas.SetActive(false);
        rankingCanvas.SetActive(false);
        rankingEntryCanvas.SetActive(false);
    }

    //アイテム欄、ヒント、設定を開く処理
    public void OtherCanvas(GameObject canvas)
    {
        // The chosen overlay opens alone. The hint-2 barrier and the sound masks are refreshed at
        // the same time so the new canvas shows the current state.
        PushButtonSE01();

        ResetOtherCanvas();

        canvas.SetActive(true);

        Hint2Barrier.SetActive(!CanReadHintScond);

        SoundButtonMaskMove();
    }

    #endregion

    #region ItemUseGimmickTrillger

    //特定ギミックのトリガー
    public void UseItemGimmick(int GimmickNum)
    {
        // Works only while an item slot is selected. The selected item must match the gimmick's
        // case and StageProgress must equal that case's value, or nothing changes.
        int? trueItemNum = CheckTrueItemNum();

        if (trueItemNum != null)
        {

            //ギミックの番号で判定
            switch (GimmickNum)
            {
                //金庫のシーンのダイアル使用時判定
                case 0:
                    //ダイアルとライトの合わせ
                    if ((int)trueItemNum == 1 && trueItemNum != null)
                    {
                        // Gimmick 0 needs item 1 at stage 1. It consumes items 1 and 8 and then
                        // grants item 17 through GetItem, which fills one of the freed slots.
                        if (StageProgress != 1)
                        {
                            return;
                        }
                        else
                        {
                            StageProgress = 2;
                            CanReadHintScond = false;
                        }

                        //当たったら、ダイアルを消費。
                        ConsumeItem(1);

                        ConsumeItem(8);

                        //金庫の中を開けると、ナイフが増える。
                        GetItem(17);

                    }
                    break;

                //蛍光ペンを金庫の偽物の矢印に使用し、本物の矢印を消して、位置をずらす
                case 1:
                    if ((int)trueItemNum == 6 && trueItemNum != null)
                    {
                        // Gimmick 1 needs item 6 at stage 3. It consumes items 6 and 9 and grants
                        // item 3.
                        if (StageProgress != 3)
                        {
                            return;
                        }
                        else
                        {
                            StageProgress = 4;
                            CanReadHintScond = false;
                        }

                        //置いた後は蛍光ペンを消費し、偽物の矢印も消える
                        ConsumeItem(6);

                        ConsumeItem(9);

                        //ずらした奥の矢印の中身も、ナイフが増える
                        GetItem(3);
                    }
                    break;

                //ティッシュ箱を使って机から羽を少しだけ出すことができる
                case 2:
                    if ((int)trueItemNum == 10 && trueItemNum != null)
                    {
                        // Gimmick 2 needs item 10 at stage 12. It moves the stage to 13, consumes
                        // items 10 and 15 and grants item 16.
                        if (StageProgress != 12)
                        {
                            return;
                        }
                        else
                        {
                            StageProgress = 13;
                            CanReadHintScond = false;
                        }

                        //少しだけ出した後はティッシュを消費し、羽が浮かび上がる状態になる
                        ConsumeItem(10);
                        ConsumeItem(15);

                        GetItem(16);

                    }
                    break;

                //メガネを合体させることでアプリが起動する。
                case 3:
                    if ((int)trueItemNum == 13 && trueItemNum != null)
                    {
                        // Gimmicks 3 and 4 are the same step started from either half, item 13 or
                        // item 12, at stage 15. Both consume items 13 and 12 and grant item 14.
                        if (StageProgress != 15)
                        {
                            return;
                        }
                        else
                        {
                            StageProgress = 16;
                            CanReadHintScond = false;
                        }

                        //アプリが起動した後はメガネの半分を消費
                        ConsumeItem(13);
                        ConsumeItem(12);

                        GetItem(14);

                    }
                    break;

                //もう片方のメガネからも合体させることができる。
                case 4:
                    if ((int)trueItemNum == 12 && trueItemNum != null)
                    {
                        if (StageProgress != 15)
                        {
                            return;
                        }
                        else
                        {
                            StageProgress = 16;
                            CanReadHintScond = false;
                        }

                        //アプリが起動した後はメガネの半分を消費
                        ConsumeItem(13);
                        ConsumeItem(12);

                        GetItem(14);

                    }

                    break;

                //ボタンに他の階のボタン用のカードを使用して、シンキングペーパーを排出、配線完成
                case 5:
                    if ((int)trueItemNum == 11 && trueItemNum != null)
                    {
                        // Gimmick 5 needs item 11 at stage 17 and grants no item. Instead, rooms
                        // 11, 12 and 13 change state; room 12 leaving 0 hides
                        // ItemGimmickTrriger[0], and room 11 leaving 0 hides itemGetTrriger[2].
                        if (StageProgress != 17)
                        {
                            return;
                        }
                        else
                        {
                            StageProgress = 18;
                            CanReadHintScond = false;
                        }

                        //配線完成後にIDカードを消費し、引き出しのギミックが始まり、テレポートギミックが起動し始める
                        ConsumeItem(11);

                        SceneState[11] = 2;
                        SceneState[12] = 1;
                        SceneState[13] = 1;

                        RefreshSceneImage();
                    }
                    break;

                //Aを使い床の液体を除去して転倒防止テープを手に入れる。
                case 6:
                    if ((int)trueItemNum == 4 && trueItemNum != null)
                    {
                        //まずは処理の数字合わせ
                        if (StageProgress != 10)
                        {
                            // Gimmick 6 needs item 4 at stage 10. Setting room 20 to 1 hides
                            // ItemGimmickTrriger[1] and shows itemGetTrriger[3].
                            return;
                        }
                        else
                        {
                            StageProgress = 11;
                            CanReadHintScond = false;
                        }

                        //使った後はAを消費
                        ConsumeItem(4);

                        //転倒防止テープのアイテムを入手できる。試行錯誤ボードは消える
                        SceneState[20] = 1;

                        RefreshSceneImage();
                    }
                    break;

                //Bを使い通話記録のパスワードのログを見ることが出来る。
                case 7:
                    if ((int)trueItemNum == 5 && trueItemNum != null)
                    {
                        // Gimmick 7 needs item 5 at stage 5. Rooms 2, 24, 26 and 30 move to
                        // variant 1; room 26 leaving 0 hides ItemGimmickTrriger[2], and door 2
                        // opens.
                        if (StageProgress != 5)
                        {
                            return;
                        }
                        else
                        {
                            StageProgress = 6;
                            CanReadHintScond = false;
                        }

                        //使った後はBを消費
                        ConsumeItem(5);

                        //保健室の扉を解放や廊下のアプリのテキストの差し替えギミックが一斉に始まる。
                        SceneState[2] = 1;
                        SceneState[24] = 1;
                        SceneState[26] = 1;
                        SceneState[30] = 1;

                        CanDoorOpen[2] = true;

                        RefreshSceneImage();
                    }
                    break;

                //Cを保健室の特定の場所に使うと片翼の鍵が手に入る
                case 8:
                    if ((int)trueItemNum == 2 && trueItemNum != null)
                    {
                        //まずは処理の数字合わせ
                        if (StageProgress != 11)
                        {
                            // Gimmick 8 needs item 2 at stage 11. Rooms 5 and 9 move to 1, room 9
                            // leaving 0 hides ItemGimmickTrriger[3], and door 1 opens.
                            return;
                        }
                        else
                        {
                            StageProgress = 12;
                            CanReadHintScond = false;
                        }

                        //使った後はＣを消費
                        ConsumeItem(2);

                        //片翼の保管書を取ることが出来る。校長室や職員室への道が開き始める
                        SceneState[5] = 1;
                        SceneState[9] = 1;

                        CanDoorOpen[1] = true;

                        RefreshSceneImage();
                    }
                    break;
            }
        }
    }

    //アイテム消費の為の処理
    public void ConsumeItem(int ItemNum)
    {
        // Empties the last slot that holds ItemNum, clears every selection and redraws both item
        // displays. It does not save by itself.
        int itemIndex = 0;

        for (int i = 0; i < ItemHave.Length; i++)
        {
            if (ItemHave[i] == ItemNum)
            {
                itemIndex = i;
            }
        }

        ItemHave[itemIndex] = 0;

        for (int i = 0; i < ItemButtonState.Length; i++)
        {
            ItemButtonState[i] = false;
        }

        RefreshItemImage();

        RefreshItemButton();
    }

    #endregion

    #region SpecialGimmick

    //タップ時の特殊機能判定
    public void PushSpecialGimmickTrriger(int id)
    {
        // The id selects the gimmick; ids without a case, such as 4, do nothing.
        switch (id)
        {
            //リンゴ
            case 1:
                // Apple: at the fifth tap in one room visit, at stage 2, it grants item 9, sets
                // rooms 19 and 4 to 1 and consumes item 17. At any other stage, every further tap
                // returns here again.
                AppleTouch += 1;
                if (AppleTouch >= 5)
                {
                    if (StageProgress != 2)
                    {
                        return;
                    }
                    else
                    {
                        StageProgress = 3;
                        CanReadHintScond = false;
                    }

                    GetItem(9);
                    SceneState[19] = 1;
                    SceneState[4] = 1;
                    ConsumeItem(17);
                    RefreshSceneImage();
                }
                break;
            
            //財宝
            case 2:

                // Treasure: six taps at stage 16 set room 20 to 3, which hides this trigger and
                // shows itemGetTrriger[4], and consume item 14.
                TresureTouch += 1;

                if (TresureTouch >= 6)
                {
                    if (StageProgress != 16)
                    {
                        return;
                    }
                    else
                    {
                        StageProgress = 17;
                        CanReadHintScond = false;
                    }

                    SceneState[20] = 3;
                    ConsumeItem(14);
                    RefreshSceneImage();
                }

                break;

            //黒板
            case 3:
                // Blackboard: one tap at stage 20, which ClearPCGimmick sets, moves the stage to
                // 21 and sets rooms 35 and 1 to 1. Room 35 leaving 0 hides this trigger.
                if (StageProgress != 20)
                {
                    return;
                }
                else
                {
                    StageProgress = 21;
                    CanReadHintScond = false;
                }

                SceneState[35] = 1;
                SceneState[1] = 1;
                RefreshSceneImage();
                break;

            //PC
            case 5:

                // The count only goes up, so every tap from the thirtieth on starts event 19
                // again. StageProgress is never changed here.
                PCTouch += 1;

                if (PCTouch >= 30)
                {
                    GetComponent<EventDatabase>().EventStart(19,false);

                    Debug.Log("ここじゃ無いよ");
                }
                break;

            case 6:
                // Accepts stage 21 or 22, so this step can run again after the first time.
                // Clearing CanBGM disables BGMSource on the next frame, and the redraw below also
                // saves the flag as off.
                if (StageProgress != 21 && StageProgress != 22)
                {
                    return;
                }
                else
                {
                    StageProgress = 22;
                    CanBGM = false;

                    GetComponent<EventDatabase>().EventStart(20, false);

                    CanReadHintScond = false;
                }
                RefreshSceneImage();
                Debug.Log("StageClear");
                break;
        }

    }

    //タップ状態をリセット
    private void ResetSpecialNum()
    {
        // Called from every RefreshSceneImage, so tap counts never carry over a room change or a
        // gimmick redraw.
        AppleTouch = 0;

        TresureTouch = 0;

        PCTouch = 0;
    }

    #endregion

    #region NumberChangeExtraGimmick

    /// <summary>
    /// Runs after every digit change and compares each unsolved lock with its solution. A match at
    /// the expected stage marks the lock solved, hides its controls and applies its effect. Locks 2
    /// to 6 also redraw and save, while lock 1's door appears at the next redraw.
    /// </summary>
    private void CheckKeyNumber()
    {
        // Lock 1 at stage 0: dials 1, 9, 2 move the stage to 1, hide the three buttons, open door
        // 0 and start event 9.
        if (KeyNumber01[0] == Key01[0] && KeyNumber01[1] == Key01[1] && KeyNumber01[2] == Key01[2] && !ClearKeyNumber[0])
        {
            if (StageProgress != 0)
            {
                return;
            }
            else
            {
                StageProgress = 1;
                CanReadHintScond = false;
            }

            for (int i = 0; i < 3; i++)
            {
                KeyButtonListList[0].ListInList[i].SetActive(false);
            }

            CanDoorOpen[0] = true;

            GetComponent<EventDatabase>().EventStart(9,false);

            Debug.Log("Key01Successed");

            ClearKeyNumber[0] = true;
        }

        // Lock 2 at stage 6 hides four buttons and four texts and sets PCDisplayState to 1, which
        // shows the three PC tap triggers.
        if ((KeyNumber02[0] == Key02[0]) && (KeyNumber02[1] == Key02[1]) && (KeyNumber02[2] == Key02[2]) && (KeyNumber02[3] == Key02[3]) && !ClearKeyNumber[1])
        {
            if (StageProgress != 6)
            {
                return;
            }
            else
            {
                StageProgress = 7;
                CanReadHintScond = false;
            }

            for (int i = 0; i < 4; i++)
            {
                KeyButtonListList[1].ListInList[i].SetActive(false);
            }
            
            Debug.Log("Key02Successed");

            KeyTextListList[1].ListInList[0].gameObject.SetActive(false);
            KeyTextListList[1].ListInList[1].gameObject.SetActive(false);
            KeyTextListList[1].ListInList[2].gameObject.SetActive(false);
            KeyTextListList[1].ListInList[3].gameObject.SetActive(false);

            ClearKeyNumber[1] = true;

            PCDisplayState = 1;

            RefreshSceneImage();
        }

        // Lock 3 at stage 8 sets room 25 to 1, which shows itemGetTrriger[5]. ChangeStateByItem
        // sets room 25 back to 0 when item 7 is picked up.
        if (KeyNumber03[0] == Key03[0] && KeyNumber03[1] == Key03[1] && KeyNumber03[2] == Key03[2] && !ClearKeyNumber[2])
        {
            if (StageProgress != 8)
            {
                return;
            }
            else
            {
                StageProgress = 9;
                CanReadHintScond = false;
            }

            for (int i = 0; i < 3; i++)
            {
                KeyButtonListList[2].ListInList[i].SetActive(false);
            }

            Debug.Log("Key03Successed");

            ClearKeyNumber[2] = true;

            SceneState[25] = 1;

            RefreshSceneImage();
        }

        if (KeyNumber04[0] == Key04[0] && KeyNumber04[1] == Key04[1] && KeyNumber04[2] == Key04[2] && KeyNumber04[3] == Key04[3] && !ClearKeyNumber[3])
        {
            // Lock 4 at stage 13 starts event 12, consumes item 16 and sets PhoneDisplayState to 1
            // for the phone sprite.
            if (StageProgress != 13)
            {
                return;
            }
            else
            {
                StageProgress = 14;
                CanReadHintScond = false;
            }

            for (int i = 0; i < 4; i++)
            {
                KeyButtonListList[3].ListInList[i].SetActive(false);
            }

            GetComponent<EventDatabase>().EventStart(12,false);

            Debug.Log("Key04Successed");

            ConsumeItem(16);

            KeyTextListList[3].ListInList[0].gameObject.SetActive(false);
            KeyTextListList[3].ListInList[1].gameObject.SetActive(false);
            KeyTextListList[3].ListInList[2].gameObject.SetActive(false);
            KeyTextListList[3].ListInList[3].gameObject.SetActive(false);

            ClearKeyNumber[3] = true;

            PhoneDisplayState = 1;

            RefreshSceneImage();
        }

        if (KeyNumber05[0] == Key05[0] && KeyNumber05[1] == Key05[1] && KeyNumber05[2] == Key05[2] && !ClearKeyNumber[4])
        {
            // Lock 5 at stage 14 sets room 28 to 1, which shows itemGetTrriger[6]. Picking up item
            // 13 later moves room 28 to 2.
            if (StageProgress != 14)
            {
                return;
            }
            else
            {
                StageProgress = 15;
                CanReadHintScond = false;
            }

            for (int i = 0; i < 3; i++)
            {
                KeyButtonListList[4].ListInList[i].SetActive(false);
            }

            Debug.Log("Key05Successed");

            KeyTextListList[4].ListInList[0].gameObject.SetActive(false);
            KeyTextListList[4].ListInList[1].gameObject.SetActive(false);
            KeyTextListList[4].ListInList[2].gameObject.SetActive(false);

            ClearKeyNumber[4] = true;

            SceneState[28] = 1;


            RefreshSceneImage();
        }

        if (KeyNumber06[0] == Key06[0] && KeyNumber06[1] == Key06[1] && KeyNumber06[2] == Key06[2] && !ClearKeyNumber[5])
        {
            // Lock 6 at stage 18 sets room 32 to 1 and moves the stage to 19, the stage at which
            // ClearPCGimmick and hint 2's share button apply.
            if (StageProgress != 18)
            {
                return;
            }
            else
            {
                StageProgress = 19;
                CanReadHintScond = false;
            }

            for (int i = 0; i < 3; i++)
            {
                KeyButtonListList[5].ListInList[i].SetActive(false);
            }

            Debug.Log("Key06Successed");

            KeyTextListList[5].ListInList[0].gameObject.SetActive(false);
            KeyTextListList[5].ListInList[1].gameObject.SetActive(false);
            KeyTextListList[5].ListInList[2].gameObject.SetActive(false);

            ClearKeyNumber[5] = true;

            SceneState[32] = 1;


            RefreshSceneImage();
        }


    }

    /// <summary>
    /// Called every frame from Update, so the digit texts always match the KeyNumber arrays,
    /// including the solutions that ResetKeyNumber copies in.
    /// </summary>
    private void ReflectKeyNumber()
    {
        for (int i = 0; i < 3; i++)
        {
            KeyTextListList[0].ListInList[i].SetText(KeyNumber01[i].ToString());
        }

        for (int i = 0; i < 4; i++)
        {
            KeyTextListList[1].ListInList[i].SetText(KeyNumber02[i].ToString());
        }

        for (int i = 0; i < 3; i++)
        {
            KeyTextListList[2].ListInList[i].SetText(KeyNumber03[i].ToString());
        }

        for (int i = 0; i < 4; i++)
        {
            KeyTextListList[3].ListInList[i].SetText(KeyNumber04[i].ToString());
        }

        for (int i = 0; i < 3; i++)
        {
            KeyTextListList[4].ListInList[i].SetText(KeyNumber05[i].ToString());
        }

        for (int i = 0; i < 3; i++)
        {
            KeyTextListList[5].ListInList[i].SetText(KeyNumber06[i].ToString());
        }
    }

    //数値ボタンをタップした時の処理
    public void PushNumberKey(int id)
    {
        // Button ids run on across all locks: 1–3 for lock 1, 4–7 for lock 2, 8–10 for lock 3,
        // 11–14 for lock 4, 15–17 for lock 5 and 18–20 for lock 6. Subtracting the first id of the
        // range gives the digit index.
        int listNum = 0;

        if (id >= 1 && id < 4)
        {
            listNum = 0;
        }
        else if ((id >= 4 && id < 8))
        {
            listNum = 1;
        }
        else if (id >= 8 && id < 11)
        {
            listNum = 2;
        }
        else if (id >= 11 && id < 15)
        {
            listNum = 3;
        }
        else if (id >= 15 && id < 18)
        {
            listNum = 4;
        }
        else if (id >= 18 && id < 21)
        {
            listNum = 5;
        }

        // Each press adds one and wraps 9 to 0. For example, id 9 is digit 1 of lock 3, so {4, 9,
        // 0} becomes {4, 0, 0}.
        switch (listNum)
        {
            case 0:
                KeyNumber01[id - 1]++;
                if (KeyNumber01[id - 1] > 9)
                {
                    KeyNumber01[id - 1] = 0;
                }

                break;
            case 1:
                KeyNumber02[id - 4]++;
                if (KeyNumber02[id - 4] > 9)
                {
                    KeyNumber02[id - 4] = 0;
                }
                break;
            case 2:
                KeyNumber03[id - 8]++;
                if (KeyNumber03[id - 8] > 9)
                {
                    KeyNumber03[id - 8] = 0;
                }
                break;
            case 3:
                KeyNumber04[id - 11]++;
                //4の配列の処理
                if (KeyNumber04[id - 11] > 9)
                {
                    KeyNumber04[id - 11] = 0;
                }
                break;
            case 4:
                KeyNumber05[id - 15]++;
                if (KeyNumber05[id - 15] > 9)
                {
                    KeyNumber05[id - 15] = 0;
                }
                break;
            case 5:
                KeyNumber06[id - 18]++;
                if (KeyNumber06[id - 18] > 9)
                {
                    KeyNumber06[id - 18] = 0;
                }
                break;
        }

        // The solution is checked after every press, so a lock is solved the moment its last digit
        // is set.
        CheckKeyNumber();
    }

    //既に数字キーをクリアしている場合の処理
    private void ResetKeyNumber() 
    {
        // Called on Start and on every room redraw. Unsolved locks go back to all zeros, so a
        // partial entry is lost when the player leaves the room, while solved locks show their
        // solution.
        if (ClearKeyNumber[0]) 
        {
            KeyNumber01[0] = Key01[0];
            KeyNumber01[1] = Key01[1];
            KeyNumber01[2] = Key01[2];
        }
        else
        {
            for (int i = 0; i < KeyNumber01.Length; i++)
            {
                KeyNumber01[i] = 0;
            }
        }

        if (ClearKeyNumber[1])
        {
            KeyNumber02[0] = Key02[0];
            KeyNumber02[1] = Key02[1];
            KeyNumber02[2] = Key02[2];
            KeyNumber02[3] = Key02[3];
        }
        else
        {
            for (int i = 0; i < KeyNumber02.Length; i++)
            {
                KeyNumber02[i] = 0;
            }
        }

        if (ClearKeyNumber[2])
        {
            KeyNumber03[0] = Key03[0];
            KeyNumber03[1] = Key03[1];
            KeyNumber03[2] = Key03[2];
        }
        else
        {
            for (int i = 0; i < KeyNumber03.Length; i++)
            {
                KeyNumber03[i] = 0;
            }
        }

        if (ClearKeyNumber[3])
        {
            KeyNumber04[0] = Key04[0];
            KeyNumber04[1] = Key04[1];
            KeyNumber04[2] = Key04[2];
            KeyNumber04[3] = Key04[3];
        }
        else
        {
            for (int i = 0; i < KeyNumber04.Length; i++)
            {
                KeyNumber04[i] = 0;
            }
        }

        if (ClearKeyNumber[4])
        {
            KeyNumber05[0] = Key05[0];
            KeyNumber05[1] = Key05[1];
            KeyNumber05[2] = Key05[2];
        }
        else
        {
            for (int i = 0; i < KeyNumber05.Length; i++)
            {
                KeyNumber05[i] = 0;
            }
        }

        if (ClearKeyNumber[5])
        {
            KeyNumber06[0] = Key06[0];
            KeyNumber06[1] = Key06[1];
            KeyNumber06[2] = Key06[2];
        }
        else
        {
            for (int i = 0; i < KeyNumber06.Length; i++)
            {
                KeyNumber06[i] = 0;
            }
        }
    }
                         
    #endregion

    #region PushingDirection

    //右ボタンの動かし先の定義
    public void RightButtonDirection(int now)
    {
        // Rooms 1 to 4 form a loop (1→2→3→4→1) and rooms 15→16→17 form a chain. For example, right
        // in room 4 leads back to room 1.
        switch (now)
        {
            case 1:
                RightButtonToScene = 2;
                rightButton.SetActive(true);
                break;
            case 2:
                RightButtonToScene = 3;
                rightButton.SetActive(true);
                break;
            case 3:
                RightButtonToScene = 4;
                rightButton.SetActive(true);
                break;
            case 4:
                RightButtonToScene = 1;
                rightButton.SetActive(true);
                break;
            case 15:
                RightButtonToScene = 16;
                rightButton.SetActive(true);
                break;
            case 16:
                RightButtonToScene = 17;
                rightButton.SetActive(true);
                break;
            default:
                rightButton.SetActive(false);
                break;
        }

    }

    //左ボタンの動かし先の定義
    public void LeftButtonDirection(int now)
    {
        // The reverse of the right-button map: 1→4, 4→3, 3→2 and 2→1, plus 17→16→15.
        switch (now)
        {
            case 1:
                LeftButtonToScene = 4;
                leftButton.SetActive(true);
                break;
            case 2:
                LeftButtonToScene = 1;
                leftButton.SetActive(true);
                break;
            case 3:
                LeftButtonToScene = 2;
                leftButton.SetActive(true);
                break;
            case 4:
                LeftButtonToScene = 3;
                leftButton.SetActive(true);
                break;
            case 16:
                LeftButtonToScene = 15;
                leftButton.SetActive(true);
                break;
            case 17:
                LeftButtonToScene = 16;
                leftButton.SetActive(true);
                break;
            default:
                leftButton.SetActive(false);
                break;
        }
    }

    //戻るボタンの動かし先の定義
    public void BackButtonDirection(int now)
    {
        // Maps each detail room from 5 to 37 to its parent. For example, rooms 12, 13 and 14
        // return to 11, room 11 returns to 5, and room 5 returns to 4.
        switch (now)
        {
            case 5:
                BackButtonToScene = 4;
                backButton.SetActive(true);
                break;
            case 6:
                BackButtonToScene = 5;
                backButton.SetActive(true);
                break;
            case 7:
                BackButtonToScene = 5;
                backButton.SetActive(true);
                break;
            case 8:
                BackButtonToScene = 6;
                backButton.SetActive(true);
                break;
            case 9:
                BackButtonToScene = 5;
                backButton.SetActive(true);
                break;
            case 10:
                BackButtonToScene = 5;
                backButton.SetActive(true);
                break;
            case 11:
                BackButtonToScene = 5;
                backButton.SetActive(true);
                break;
            case 12:
                BackButtonToScene = 11;
                backButton.SetActive(true);
                break;
            case 13:
                BackButtonToScene = 11;
                backButton.SetActive(true);
                break;
            case 14:
                BackButtonToScene = 11;
                backButton.SetActive(true);
                break;
            case 15:
                BackButtonToScene = 4;
                backButton.SetActive(true);
                break;
            case 16:
                BackButtonToScene = 4;
                backButton.SetActive(true);
                break;
            case 17:
                BackButtonToScene = 4;
                backButton.SetActive(true);
                break;
            case 18:
                BackButtonToScene = 4;
                backButton.SetActive(true);
                break;
            case 19:
                BackButtonToScene = 4;
                backButton.SetActive(true);
                break;
            case 20:
                BackButtonToScene = 3;
                backButton.SetActive(true);
                break;
            case 21:
                BackButtonToScene = 3;
                backButton.SetActive(true);
                break;
            case 22:
                BackButtonToScene = 3;
                backButton.SetActive(true);
                break;
            case 23:
                BackButtonToScene = 22;
                backButton.SetActive(true);
                break;
            case 24:
                BackButtonToScene = 2;
                backButton.SetActive(true);
                break;
            case 25:
                BackButtonToScene = 2;
                backButton.SetActive(true);
                break;
            case 26:
                BackButtonToScene = 24;
                backButton.SetActive(true);
                break;
            case 27:
                BackButtonToScene = 24;
                backButton.SetActive(true);
                break;
            case 28:
                BackButtonToScene = 27;
                backButton.SetActive(true);
                break;
            case 29:
                BackButtonToScene = 27;
                backButton.SetActive(true);
                break;
            case 30:
                BackButtonToScene = 24;
                backButton.SetActive(true);
                break;
            case 31:
                BackButtonToScene = 24;
                backButton.SetActive(true);
                break;
            case 32:
                BackButtonToScene = 31;
                backButton.SetActive(true);
                break;
            case 33:
                BackButtonToScene = 2;
                backButton.SetActive(true);
                break;
            case 34:
                BackButtonToScene = 1;
                backButton.SetActive(true);
                break;
            case 35:
                BackButtonToScene = 1;
                backButton.SetActive(true);
                break;
            case 36:
                BackButtonToScene = 1;
                backButton.SetActive(true);
                break;
            case 37:
                BackButtonToScene = 1;
                backButton.SetActive(true);
                break;
            default:
                backButton.SetActive(false);
                break;
        }
    }

    #endregion

    #region Register

    //アイテムを得るトリガーが効くかどうかを判定
    private void ItemGetTriggerState()
    {
        //シンキングペーパー
        if (SceneState[7] == 0)
        {
            // Pickups whose room value starts at 0 (rooms 7, 10, 11, 21 and 37) show until their
            // item is taken. The others appear only when a gimmick sets the exact value in rooms
            // 20, 25 or 28.
            itemGetTrriger[0].SetActive(true);
        }
        else
        {
            itemGetTrriger[0].SetActive(false);
        }

        //黒いアイテム
        if (SceneState[10] == 0)
        {
            itemGetTrriger[1].SetActive(true);
        }
        else
        {
            itemGetTrriger[1].SetActive(false);
        }

        //耳
        if (SceneState[11] == 0)
        {
            itemGetTrriger[2].SetActive(true);
        }
        else
        {
            itemGetTrriger[2].SetActive(false);
        }

        //転倒防止テープ
        if (SceneState[20] == 1)
        {
            // Room 20 drives two pickups at different stages: value 1 shows trigger 3, and value 3
            // shows trigger 4.
            itemGetTrriger[3].SetActive(true);
        }
        else
        {
            itemGetTrriger[3].SetActive(false);
        }

        //片翼の保管書
        if (SceneState[20] == 3)
        {
            itemGetTrriger[4].SetActive(true);
        }
        else
        {
            itemGetTrriger[4].SetActive(false);
        }

        //メガネの半分（右）
        if (SceneState[25] == 1)
        {
            itemGetTrriger[5].SetActive(true);
        }
        else
        {
            itemGetTrriger[5].SetActive(false);
        }

        //メガネの半分（左）
        if (SceneState[28] == 1)
        {
            itemGetTrriger[6].SetActive(true);
        }
        else
        {
            itemGetTrriger[6].SetActive(false);
        }

        //水晶
        if (SceneState[37] == 0)
        {
            itemGetTrriger[7].SetActive(true);
        }
        else
        {
            itemGetTrriger[7].SetActive(false);
        }

        // Picking up item 6 sets room 21 to 1, which hides this pickup.
        if (SceneState[21] == 0)
        {
            itemGetTrriger[8].SetActive(true);
        }
        else
        {
            itemGetTrriger[8].SetActive(false);
        }
    }

    //アイテムを使うと変化するギミックが効くかどうかを判定
    private void ItemGimmickTriggerState()
    {

        // Each item-use target stays active while its room value is 0 and turns off once the
        // gimmick that uses it has changed that value.
        if (SceneState[12] == 0)
        {
            ItemGimmickTrriger[0].SetActive(true);
        }
        else
        {
            ItemGimmickTrriger[0].SetActive(false);
        }

        if (SceneState[20] == 0)
        {
            ItemGimmickTrriger[1].SetActive(true);
        }
        else
        {
            ItemGimmickTrriger[1].SetActive(false);
        }

        if ((SceneState[26]) == 0)
        {
            ItemGimmickTrriger[2].SetActive(true);
        }
        else
        {
            ItemGimmickTrriger[2].SetActive(false);
        }

        if (SceneState[9] == 0)
        {
            ItemGimmickTrriger[3].SetActive(true);
        }
        else
        {
            ItemGimmickTrriger[3].SetActive(false);
        }
    }

    //特殊なギミックが効くかどうかを判定
    private void SpecialGimmickTrrigerState()
    {
        // The apple gimmick sets room 19 to 1, which turns this trigger off. Room 20 set to 2 by
        // item 2 shows the treasure trigger.
        if (SceneState[19] == 0)
        {
            SpecialGimmickTrriger[0].SetActive(true);
        }
        else
        {
            SpecialGimmickTrriger[0].SetActive(false);
        }

        if (SceneState[20] == 2)
        {
            SpecialGimmickTrriger[1].SetActive(true);
        }
        else
        {
            SpecialGimmickTrriger[1].SetActive(false);
        }

        if (SceneState[35] == 0)
        {
            SpecialGimmickTrriger[2].SetActive(true);
        }
        else
        {
            SpecialGimmickTrriger[2].SetActive(false);
        }

        // PC state 1, set by lock 2, enables three tap triggers together. State 2, set by
        // ClearPCGimmick, swaps them for a single one, and at state 0 all four are off.
        if (PCDisplayState == 1)
        {
            SpecialGimmickTrriger[3].SetActive(true);
            SpecialGimmickTrriger[4].SetActive(true);
            SpecialGimmickTrriger[5].SetActive(true);
        }
        else
        {
            SpecialGimmickTrriger[3].SetActive(false);
            SpecialGimmickTrriger[4].SetActive(false);
            SpecialGimmickTrriger[5].SetActive(false);
        }

        if (PCDisplayState == 2)
        {
            SpecialGimmickTrriger[6].SetActive(true);
        }
        else
        {
            SpecialGimmickTrriger[6].SetActive(false);
        }
    }

    //アイテム使用ギミックの発生判定
    private void ItemGimmickByItemTriggerState(int ItemNum)
    {
        // Turns every trigger off first, so passing 0, as Start does, leaves none active. Items 8,
        // 9, 15, 12, 13 and 3 each enable one trigger.
        for (int i = 0; i < ItemGimmickByItemTrriger.Length; i++)
        {
            ItemGimmickByItemTrriger[i].SetActive(false);
        }

        switch (ItemNum)
        {
            case 0:
                break;
            case 8:
                ItemGimmickByItemTrriger[0].SetActive(true);
                break;
            case 9:
                ItemGimmickByItemTrriger[1].SetActive(true);
                break;
            case 15:
                ItemGimmickByItemTrriger[2].SetActive(true);
                break;
            case 12:
                ItemGimmickByItemTrriger[3].SetActive(true);
                break;
            case 13:
                ItemGimmickByItemTrriger[4].SetActive(true);
                break;
            case 3:
                ItemGimmickByItemTrriger[5].SetActive(true);
                break;
        }
    }
    #endregion

    #region SaveData

    /// <summary>
    /// Writes every persisted field in one batch. It is called from RefreshSceneImage, OpenHint,
    /// BackTitle and the first-launch branch of Start.
    /// </summary>
    private void SaveData()
    {
        PlayerPrefsX.SetIntArray(ITEM_HAVE, ItemHave);
        PlayerPrefsX.SetIntArray(SCENE_STATE, SceneState);
        PlayerPrefsX.SetBoolArray(CAN_DOOR_OPEN, CanDoorOpen);
        PlayerPrefsX.SetBoolArray(CLEAR_KEY_NUMBER, ClearKeyNumber);
        PlayerPrefs.SetInt(PC_STATE, PCDisplayState);
        PlayerPrefs.SetInt(PHONE_STATE, PhoneDisplayState);
        PlayerPrefsX.SetBool(CAN_BGM, CanBGM);
        PlayerPrefsX.SetBool(CAN_SE, CanSE);
        PlayerPrefs.SetInt(STAGE_PROGRESS, StageProgress);
        PlayerPrefsX.SetBool(CAN_READ_HINT_SECOND, CanReadHintScond);
        PlayerPrefsX.SetBool(CAN_PASS_AD, CanPassAd);
        PlayerPrefsX.SetIntArray(ID_SAVE_DATA, IDSaveData);
        // PlayerPrefs.Save writes to disk now rather than only when the application quits
        // normally.
        PlayerPrefs.Save();
        Debug.Log("Saved Data");
    }
    #endregion

    #region GameClear

    /// <summary>
    /// Starts the coroutine by its name as a string, so renaming GameClearCoroutine without
    /// changing this string stops the clear sequence from starting.
    /// </summary>
    public void GameClear()
    {
        StartCoroutine("GameClearCoroutine");
        Debug.Log("ClearEvent");
    }

    #endregion

    /// <summary>
    /// Saves first so that changes made since the last redraw, such as a sound toggle, are kept.
    /// </summary>
    public void BackTitle()
    {
        SaveData();
        SceneManager.LoadScene("TitleScene");
    }

    #region クリアイベント時

    //ツイッターアカウントに遷移
    public void ToTwitter()
    {
        Application.OpenURL(AccountURL);
    }

    //ランキング参加用ツイートを送信
    public void Ranking()
    {

        string twwetText;

        // The shared text is the fixed message followed by the iOS link and then the Android link,
        // each on its own line.
        twwetText = TweetText + "\n【IOS】" + IOSAppURL + "\n【Android】" + AndroidAppURL;

        SocialConnector.SocialConnector.Share(twwetText);

        // The join flag is written under its own key and flushed here, because SaveData does not
        // include it.
        AlreadyJoinRanking = true;
        PlayerPrefsX.SetBool(ALREADY_JOIN_RANKING,AlreadyJoinRanking);

        PlayerPrefs.Save();

        rankingCanvas.SetActive(false);
    }

    public void RankingEntryForm()
    {
        Application.OpenURL(RankingFrom);
    }

    #endregion

    #region Copy

    /// <summary>
    /// Copies OpenID as decimal digits; before the clear coroutine has run, this is its initial
    /// value.
    /// </summary>
    public void PushIdCopy()
    {
        UniClipboard.SetText(OpenID.ToString());
    }

    public void PushWordCopy()
    {
        UniClipboard.SetText(OpenWatchWord);
    }

    #endregion

    #region EventSound

    //ボタン音1
    public void PushButtonSE01()
    {
        // The effect is skipped entirely while CanSE is false. PlayOneShot lets quick taps overlap
        // on the one source.
        if (CanSE)
        {
            SESource.PlayOneShot(SE01);
        }
    }

    //ボタン音2
    public void PushButtonSE02()
    {
        if (CanSE)
        {
            SESource.PlayOneShot(SE02);
        }
    }

    //アイテム入手時音
    public void ItemGetSE()
    {
        if (CanSE)
        {
            SESource.PlayOneShot(SE03);
        }
    }
    #endregion

    #region OtherFunction

    //デバッグモードの呼び出し関数
    public bool CheckDebugMode()
    {
        return debugMode;
    }

    #endregion

    #region Coroutine

    /// <summary>
    /// Builds the public ID and passphrase from IDSaveData, fades the overlay in, switches to
    /// clearCanvas, waits one second and fades back out. It then closes the event canvas, and after
    /// two more seconds shows the ranking entry screen if RankingEvent is on.
    /// </summary>
    private IEnumerator GameClearCoroutine()
    {
        // The step time is time / split = 3 / 100 = 0.03 s, and alpha changes by 1 / 100 = 0.01
        // per step, so each fade takes about 100 steps, or roughly 3 seconds.
        float time = 3;

        float split = 100;

        OpenID = this.gameObject.GetComponent<IDScript>().MakeOpenID(IDSaveData);

        OpenWatchWord = this.gameObject.GetComponent<IDScript>().MakeOpenWatchWord(IDSaveData);

        clearCanvas.SetActive(false);

        fadeInFadeOut.SetActive(true);

        float alpha = 0;
        
        fadeInFadeOut.GetComponent<Image>().color = new Color(1, 1, 1, alpha);

        // Alpha rises until it reaches 1, and only then is clearCanvas activated.
        while (alpha < 1.0)
        {
            yield return new WaitForSeconds(time / split);

            alpha += 1f / split;

            fadeInFadeOut.GetComponent<Image>().color = new Color(1, 1, 1, alpha);
        }

        clearCanvas.SetActive(true);

        yield return new WaitForSeconds(1);

        while (alpha > 0)
        {

            yield return new WaitForSeconds(time / split);

            // split is a float, so 1 / split is float division and the step is 0.01 rather than an
            // integer 0.
            alpha -= 1 / split;

            fadeInFadeOut.GetComponent<Image>().color = new Color(1, 1, 1, alpha);
        }

        this.gameObject.GetComponent<EventDatabase>().EventCanvasSetActive(false);

        yield return new WaitForSeconds(2);

        if (RankingEvent)
        {
            RankingID.SetText("ID：" + OpenID.ToString());
            RankingWatchWord.SetText("合言葉：" + OpenWatchWord);
            rankingEntryCanvas.SetActive(true);
        }

        // The overlay is turned off last, whether or not the ranking screen was opened.
        fadeInFadeOut.SetActive(false);
    }
    #endregion
}
