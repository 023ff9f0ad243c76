/*
 * Shows story lines one at a time on an event canvas and decides what follows each one. EventStart
 * runs the StartEvent coroutine. That coroutine puts the line and its font size on screen, fades
 * the text in, and waits a short pause with the button disabled. EventEnd then reads the id stored
 * by the last StartEvent. It either starts the next line or hides the canvas and hands control to
 * GameManager, so EventStart must run before EventEnd. EventText and TextFont are read with the
 * same id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EventDatabase : MonoBehaviour
{
    [SerializeField]
    private GameObject eventCanvas;
    [SerializeField]
    private GameObject trianlge;
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private Button button;
    /// <summary>
    /// Id of the line most recently started; EventEnd branches on it to pick what comes next.
    /// </summary>
    private int EventID;
    /// <summary>
    /// Current text opacity during the fade, reset to 0 each time a line starts.
    /// </summary>
    private float Alpha;
    [SerializeField]
    private float FadeInTime = 0.1f;
    /// <summary>
    /// Story lines indexed by event id; entries may hold \n line breaks and TextMeshPro rich text
    /// tags such as size.
    /// </summary>
    private string[] EventText = new string[]
    {
//----------【1章】----------
        "【第1章】\n開かないスマートフォン",
        "最近の生活にはSNSが不可欠だ",
//----------【2章】----------
        "SNSを常に確認しないと気が済まないし\nSNSさえあれば生活に問題ない",
//----------【謎解き1】----------
        "……あれっ？\nスマホのロックが解除できない…？",
        "困り果てていると近くにメモが",
        "「スマホを触ってばかりなのでパスワードを変更しておきました。」",
        "！！！",
        "パスワードはこの部屋の謎を解いたら分かる…か…",
        "謎解きは得意だし…やるしかないか…",
        "扉のロックが解除された…！",
//----------【3章】----------
        "どこかで物音がした…\n何かが開いたみたいだ",
        "コーラが溢れて中から鍵が出てきた…！",
        "これでやっとSNSを確認できる…",
//----------【4章】----------
        "更新が多くて、なかなか最新の投稿が見れない",
//----------【謎解き2】----------
        "…ん？かなり話題になっているこれは…謎解き…？",
        "しかも、まだ誰も解けてないみたいだ",
        "これが分かれば、皆に注目されるに違いない。絶対に「いいね」が稼げる…！",
        "ここぞとばかりに、また謎を解くことにした",
//----------【5章】----------
        "【第2章】\nSNS",
//----------【謎解き3】----------
        "パソコンの画面を触るわけではないみたいだ…",
        "ガチャッ",
//----------【6章】----------
        "久しぶりに外へ出る",
        "思えばSNSに夢中になりすぎて\n直接みんなと関わることも少なくなったな…",
        "SNSなんてなかった頃、みんなとどんな関わり方をしてたっけ…",
        "あの頃の楽しさを、忘れてしまっていたかもしれない…",
        "そのことに気づき、急に寂しくなってきた",
        "………",
        "スマホを置いて散歩にでも行くか…",
        "【謎解き・脱出ゲーム】\n<size=60>SNSからの脱出</size>",
//----------【終章】----------
        "~fin~",
    };
    /// <summary>
    /// Font size for each event id, read with the same index as EventText, so both arrays need the
    /// same order and length (30 entries each).
    /// </summary>
    private int[] TextFont = new int[]
    {
        55,40,35,38,40,40,50,40,38,40,40,40,40,40,40,38,
        36,40,55,40,40,40,40,40,40,40,40,40,45,50
    };

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// legend marks a title-style line: the triangle is hidden, the fade runs twice as long and the
    /// pause before the button works is 1.0 s instead of 0.5 s.
    /// </summary>
    IEnumerator StartEvent(int id, bool legend)
    {
        //フォントの大きさを変更
        trianlge.SetActive(!legend);
        button.interactable = false;
        // Alpha goes to zero before the new text is set, so the line does not appear at full
        // opacity for a frame.
        text.color = new Color(text.color.r, text.color.g, text.color.b, 0);
        // Stored before any waiting, so an EventEnd call during the fade already sees the new id.
        EventID = id;
        // An id outside 0–29 throws here, before the canvas is shown.
        text.SetText(EventText[id]);
        text.fontSize = TextFont[id];
        Alpha = 0;
        if (!eventCanvas.activeSelf)
        {
            eventCanvas.SetActive(true);
        }

        if (legend)
        {
            while (Alpha < 1)
            {
                // Each of the roughly ten 0.1 alpha steps waits a tenth of twice FadeInTime; with
                // 0.1 that is 0.02 s per step, about 0.2 s in all.
                yield return new WaitForSeconds((FadeInTime * 2) / 10);
                Alpha += 0.1f;
                text.color = new Color(text.color.r, text.color.g, text.color.b, Alpha);
            }
        }
        else
        {
            while (Alpha < 1)
            {
                // Same fade at a tenth of FadeInTime per step, about 0.1 s in all with the default
                // value.
                yield return new WaitForSeconds(FadeInTime / 10);
                Alpha += 0.1f;
                text.color = new Color(text.color.r, text.color.g, text.color.b, Alpha);
            }
        }

        if (legend)
        {
            yield return new WaitForSeconds(1.0f);
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
        }
        // Re-enabled only after the fade and the pause, so the button cannot be used mid-fade.
        button.interactable = true;
    }

    public void EventCanvasSetActive(bool state)
    {
        eventCanvas.SetActive(state);
    }

    public void EventStart(int id, bool legend)
    {
        StartCoroutine(StartEvent(id, legend));
    }

    public void EventEnd()
    {
        // Most cases chain to the next id, forming runs 0–8, 12–18 and 20–29; ids 9, 10, 11 and 19
        // have no case and fall to default, which only hides the canvas.
        switch (EventID)
        {
            //一章導入
            case 0:
                EventStart(1, false);
                break;
            //二章移動
            case 1:
                EventStart(2, false);
                break;
            //三章スマホMenu開放
            case 2:
                EventStart(3, false);
                break;
            //謎解き1開始
            case 3:
                EventStart(4, false);
                break;
            //謎解き1パスワード取得
            case 4:
                EventStart(5, false);
                break;
            //謎解き1解読開始
            case 5:
                EventStart(6, false);
                break;
            case 6:
                EventStart(7, false);
                break;
            case 7:
                EventStart(8, false);
                break;
            //セーブ画面、ランキング画面へ遷移促し
            case 8:
                // The canvas is hidden first; then GameManager, taken from this same GameObject,
                // opens the help and ranking canvases.
                eventCanvas.SetActive(false);
                gameObject.GetComponent<GameManager>().OpenHelpCanvas();
                gameObject.GetComponent<GameManager>().OpenRankingCanvas(true);
                break;
            //謎解き2
            case 12:
                EventStart(13, false);
                break;
            case 13:
                EventStart(14, false);
                break;
            case 14:
                EventStart(15, false);
                break;
            case 15:
                EventStart(16, false);
                break;
            case 16:
                EventStart(17, false);
                break;
            //謎解き3移動
            case 17:
                // Id 18 is a chapter title, so it is shown in legend style.
                EventStart(18, true);
                break;
            //謎解き3開始
            case 18:
                eventCanvas.SetActive(false);
                gameObject.GetComponent<GameManager>().OpenRankingCanvas(true);
                break;
            case 20:
                EventStart(21,false);
                break;
            case 21:
                EventStart(22,false);
                break;
            case 22:
                EventStart(23,false);
                break;
            case 23:
                EventStart(24,false);
                break;
            case 24:
                EventStart(25,false);
                break;
            case 25:
                EventStart(26,false);
                break;
            case 26:
                EventStart(27, false);
                break;
            case 27:
                // Id 28 is the title card, also shown in legend style.
                EventStart(28, true);
                break;
            case 28:
                EventStart(29, false);
                break;
            //ゲームクリア
            case 29:
                // After the final line, ~fin~, GameClear runs and the canvas is hidden.
                gameObject.GetComponent<GameManager>().GameClear();
                eventCanvas.SetActive(false);
                break;
            default:
                eventCanvas.SetActive(false);
                break;
        }
    }
}
