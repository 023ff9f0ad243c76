/*
 * Tests the story flow from a fresh or a prepared save: the opening event and first item, resuming
 * without the event, stepping through event lines with EventEnd, the ending and clear screen, the
 * ranking canvas and its shares, and the return to the title. Begin's return value and Printed
 * capture console output, which the tests search for the music state, clipboard contents, shares,
 * opened pages and scene loads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1, 2, 13, 14 and 15: new game and resume, story events, game clear, ranking, back to title.
public class StoryTests : Play
{
    [Fact]
    public void NewGameShowsTheOpeningTitleGivesItem15AndSavesAnIdSeed()
    {
        // No keys are set before Begin, so the scene takes the new-game path checked below.
        Begin();
        Assert.True(Shown("EventDatabase.eventCanvas"));
        Assert.Equal("【第1章】\n開かないスマートフォン", Story);
        Assert.Equal("itemImage[15]", Sprite("itemButtonImage[0]"));
        Assert.Equal("15,0,0,0,0", Saved("ItemHave"));
        int[] seed = Saved("IdSaveData").Split(',').Select(int.Parse).ToArray();
        // Only the seed's length and the range of its first value are fixed; the other values are
        // not checked.
        Assert.Equal(9, seed.Length);
        Assert.InRange(seed[0], 1, 8);
    }

    [Fact]
    public void LaterStartLoadsTheSaveWithoutTheOpeningEvent()
    {
        Save(6, 15, 5);
        // Room 1 gets state 2, which the background check reads back as the sprite's second index.
        PlayerPrefsX.SetIntArray("SceneState", new int[38].Select((state, room) => room == 1 ? 2 : 0).ToArray());
        PlayerPrefsX.SetBoolArray("CanDoorOpen", new[] { true, false, false, false, false });
        PlayerPrefsX.SetBoolArray("ClearKeyNumber", new[] { true, false, false, false, false, false });
        PlayerPrefs.SetInt("PCState", 1);
        PlayerPrefs.SetInt("PhoneState", 1);
        PlayerPrefsX.SetBool("CanBGM", false);
        // Begin returns the output of the first frames, which is where the music switch shows.
        string shown = Begin();
        Assert.False(Shown("EventDatabase.eventCanvas"));
        Assert.Equal("sceneListList[1][2]", Sprite("mainImage"));
        Assert.Equal("itemImage[5]", Sprite("itemButtonImage[1]"));
        Assert.True(Shown("OpenDoorTrriger[0]"));
        Assert.False(Shown("KeyButtonListList[0][0]"));
        Assert.Equal("9", Text("KeyTextListList[0][1]").text);
        Assert.Equal("PCImage[1]", Sprite("PCImageObject"));
        Assert.Equal("PhoneImage[1]", Sprite("PhoneImageObject"));
        Assert.Contains("GameManager.BGMSource: off", shown);
    }

    [Fact]
    public void OpeningLinesFadeInBeforeTheButtonWorksThenOpenHelpAndRanking()
    {
        Begin();
        Assert.Equal(55, Text("EventDatabase.text").fontSize);
        Assert.False(Shown("EventDatabase.trianlge"));
        Tap("EventDatabase.EventEnd");
        Assert.Equal("最近の生活にはSNSが不可欠だ", Story);
        // Tap runs no frame, so the next line is checked at the start of its fade, while it is
        // still fully transparent.
        Assert.Equal(40, Text("EventDatabase.text").fontSize);
        Assert.Equal(0, Text("EventDatabase.text").color.a);
        Assert.True(Shown("EventDatabase.trianlge"));
        Assert.False(EventButton.interactable);
        Frames(20);
        Assert.False(EventButton.interactable);
        // The button is still locked after 20 frames but open after 50, so it unlocks somewhere
        // between frames 21 and 50.
        Frames(30);
        Assert.True(EventButton.interactable);
        Run(Times(7, "EventDatabase.EventEnd"));
        Assert.Equal("謎解きは得意だし…やるしかないか…", Story);
        Run("EventDatabase.EventEnd");
        Assert.False(Shown("EventDatabase.eventCanvas"));
        Assert.True(Shown("HelpCanvas"));
        Assert.True(Shown("rankingCanvas"));
    }

    [Fact]
    public void SecondChapterEndsOnItsTitleThenTheRankingCanvas()
    {
        Save(13, 16);
        Begin();
        // Presses key 11 seven times, key 12 six times, key 13 four times and key 14 nine times,
        // 26 presses in all.
        Run(Code(11, 7, 6, 4, 9));
        Assert.Equal("これでやっとSNSを確認できる…", Story);
        Run(Times(6, "EventDatabase.EventEnd"));
        Assert.Equal("【第2章】\nSNS", Story);
        Assert.False(Shown("EventDatabase.trianlge"));
        Run("EventDatabase.EventEnd");
        Assert.False(Shown("EventDatabase.eventCanvas"));
        Assert.True(Shown("rankingCanvas"));
    }

    [Fact]
    public void LastDoorPlaysTheEndingThenTheClearShowsIdAndWatchword()
    {
        Save(21);
        // With a fixed seed, the shown ID is its nine digits run together, and the watchword
        // checked below is fixed as well.
        PlayerPrefsX.SetIntArray("IdSaveData", new[] { 1, 2, 3, 4, 5, 6, 7, 8, 0 });
        Begin();
        Assert.Contains("GameManager.BGMSource: off", Run("GameManager.PushSpecialGimmickTrriger 6"));
        Assert.Equal("ガチャッ", Story);
        Run(Times(9, "EventDatabase.EventEnd"));
        Assert.Equal("~fin~", Story);
        Run("EventDatabase.EventEnd");
        Assert.True(Shown("clearCanvas"));
        Assert.False(Shown("fadeInFadeOut"));
        Assert.False(Shown("EventDatabase.eventCanvas"));
        Assert.True(Shown("rankingEntryCanvas"));
        Assert.Equal("ID：123456780", Text("RankingID").text);
        Assert.Equal("合言葉：ZHXPDWGQL", Text("RankingWatchWord").text);
        Run("GameManager.PushIdCopy", "GameManager.PushWordCopy");
        // Both copies print in order, one line apart.
        Assert.Contains("Clipboard: 123456780" + Environment.NewLine + "Clipboard: ZHXPDWGQL", Printed);
    }

    [Fact]
    public void RankingSharesBothAppLinksOpensTheAccountAndTheFormAndIsNotShownAgain()
    {
        Save(13, 16);
        Begin();
        Run("GameManager.OpenRankingCanvas false");
        Assert.True(Shown("rankingCanvas"));
        Run("GameManager.Ranking", "GameManager.ToTwitter", "GameManager.RankingEntryForm");
        Assert.Contains("Share: 【期間限定】謎解きランキングイベントに挑戦！", Printed);
        Assert.Contains("\\n【IOS】http://apps.example/puzzle_ios\\n【Android】http://apps.example/puzzle_and", Printed);
        Assert.False(Shown("rankingCanvas"));
        // Joining is saved, which keeps the ranking canvas closed after the chapter ends below.
        Assert.Equal("1", Saved("AlradyJoinRankig"));
        Assert.Contains("OpenURL: https://social.example/puzzle-account", Printed);
        Assert.Contains("OpenURL: https://forms.example/ranking-entry", Printed);
        Run(Code(11, 7, 6, 4, 9));
        // Seven lines close the event here; the second-chapter test needed six plus one more to
        // reach the ranking canvas.
        Run(Times(7, "EventDatabase.EventEnd"));
        Assert.False(Shown("EventDatabase.eventCanvas"));
        Assert.False(Shown("rankingCanvas"));
    }

    [Fact]
    public void BackToTitleSavesThenLoadsTheTitleScene()
    {
        Save(0, 15);
        Begin();
        Run("SoundButtonScript.BGM_False", "GameManager.BackTitle");
        Assert.Equal("0", Saved("CanBGM"));
        // EndsWith requires the scene load to be the last thing printed.
        Assert.EndsWith("LoadScene: TitleScene" + Environment.NewLine, Printed);
    }
}
