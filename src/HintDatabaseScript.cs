/*
 * Holds the text and font size for each hint the player can open, plus small list wrappers that
 * Unity can serialize. HintDatabaseHint and HintDatabaseFont take the same arguments and read two
 * parallel tables. num picks the row, 1 for the hint and 2 for its fuller answer, and prog picks
 * the column from 0 to 22, so one pair of arguments gives matching text and size.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ValueList
{
    public List<Sprite> ListInList = new List<Sprite>();

    public ValueList(List<Sprite> list)
    {
        // Stores the caller's list reference in place of the initial empty list, so later changes
        // through either reference are shared, and a null argument leaves the field null.
        this.ListInList = list;
    }
}

[System.Serializable]
public class GameObjectList
{
    public List<GameObject> ListInList = new List<GameObject>();

    public GameObjectList(List<GameObject> list)
    {
        this.ListInList = list;
    }
}

[System.Serializable]
public class TextMeshProUGUIList
{
    public List<TMPro.TextMeshProUGUI> ListInList = new List<TMPro.TextMeshProUGUI>();

    public TextMeshProUGUIList(List<TMPro.TextMeshProUGUI> list)
    {
        this.ListInList = list;
    }
}


public class HintDatabaseScript : MonoBehaviour
{
    /// <summary>
    /// Row 0 holds the hint for each gimmick step and row 1 its answer, 23 columns each, so column
    /// k of both rows describes the same step; the last answer uses rich-text align tags.
    /// </summary>
    private string[,] Hints = new string[,]
{
        //ヒントの文字列
        {
"まずは机の上にある問題を解いてみよう。\nSNSは何を意味する…？",
"古い巻物は硬い紙で巻かれている…",
"どこかに赤い果物がいくつかあったような…？",
"手に入ったリンゴを使う方法はないだろうか…？",
"アイテムの中に気になる物が見えていないか…？",
"手に入ったのはどこかを開けるセキュリティーカードのようだ。",
"これで問題A,B,C,Dが揃った。これらの答えが必要な所は…？",
"このマークどこかで見たことないか…？",
"自動販売機にある星のマークは何かと関係しているのだろうか…？",
"コーラは炭酸。どうすると危ない…？",
"出てきた鍵を使うところといえば…？",
"宝箱に入っていたものは…取手？",
"そういえばメモからほんのり果物の香りがする…",
"炙り出しで文字が浮き出てきた…！",
"スマートフォンには何かIDのようなものが写っている。@からはじまるIDと言えば…？",
"何か紙切れのようなものが出てきた…",
"紙切れを繋げて出来たこれは…QRコード？\n読み取ってみよう。",
"宝箱は上げ底だった…！\n隠されていたこれは使えるのだろうか…？",
"ライトをつけると、本に何か写し出された。\nこの円は黄色い丸を表しているようだ。",
"固定とは何を表しているのだろうか…？\n固定機能があるSNS があったような…",
"この文章に従ってみよう…",
"これらの図形に見覚えはないだろうか…？",
"もうこの部屋には謎は残っていない。\nSNSは一旦置いて、ドアから新しい一歩を踏み出そう。",
        },
        //回答の文字列
        {
"SNSはSocial Networking Serviceの略だ。\n下に書かれた黒い円も何かと関係あるようだ。",
"巻物を縛る紙を切る方法はないだろうか…？",
"果物が入った棚と同じ構造をしたマス目があったはず…\n赤い果物以外のところを上から読めば…",
"リンゴをナイフで切ってみると…？",
"切れたりんごの中に何か入っている…？",
"このカードを差し込む扉はどこかにないだろうか…？",
"A …Sは苺を表している。\nB …これはデジタルの数字…？\nC…h:m:s\nD…青矢印は真ん中のアルファベットを10個前のものに戻す。",
"このマークでBGMのON/OFFが切り替えられるらしい。",
"星のマークは各色それぞれ家にある星を表しているらしい。",
"コーラの詳細を確認しながらスマホを振ってみよう\n(よく握って、周りに十分注意して行ってください。)",
"宝箱は鍵が閉まっているようだ。",
"どこかに取手がない扉があったはず。",
"ライターで炙れそうなものはないだろうか…？",
"手紙にパスワードが書いてあった。入力しよう。",
"これはツイッターアカウントのIDのようだ。調べてみよう。",
"似たような紙切れがどこかになかっただろうか…？繋がりそうな…",
"QRコードを読み取ると「たからばこのそころくどさわれ」になるようだ。",
"電球をライトにはめてみよう。",
"今まで見た物の中にひらがなが集まった表があったような…",
"スマートフォンに表示されているアカウントの固定ツイートを見てみよう。",
"この文章の「ど」は角度を表しているようだ。\nどこかに角度30度の物はないだろうか…？",
"これはこの部屋の間取り図だ。\n図形は家具を表している。",
"<align=center>【あとがき】</align>\nここまで遊んでいただき、本当にありがとうございます。\n脱出ゲーム「SNS」楽しんでいただけましたでしょうか？また、他のアプリであなたとお会いできることを願っています。\n<align=right>山田 太郎</align>"
        }
};

    /// <summary>
    /// Laid out exactly like Hints, so Fonts[r, k] is the size for Hints[r, k]; longer texts get
    /// smaller sizes, down to 27 for the last answer.
    /// </summary>
    int[,] Fonts = new int[,]
  {
        //ヒントのフォント
        {
45,
45,
45,
45,
45,
45,
45,
45,
45,
45,
45,
45,
45,
45,
45,
45,
45,
45,
42,
45,
45,
45,
42,
        },
        //回答のフォント
        {
45,
45,
40,
45,
45,
45,
35,
45,
45,
40,
45,
45,
45,
45,
42,
45,
45,
45,
45,
45,
45,
40,
27,
        }
  };

    public HintDatabaseScript()
    {

    }

    //ギミックごとのヒントを変更
    public string HintDatabaseHint(int prog , int num)
    {
        // num is 1-based, so HintDatabaseHint(6, 2) reads Hints[1, 6], the answer for the seventh
        // step; num outside 1 to 2 or prog outside 0 to 22 throws IndexOutOfRangeException.
        return Hints[num - 1, prog];
    }

    //ギミックごとのフォントサイズを変更
    public int HintDatabaseFont(int prog, int num)
    {
        // Uses the same index mapping as HintDatabaseHint, so the same arguments always give the
        // size that matches the text.
        return Fonts[num - 1, prog];
    }
}
