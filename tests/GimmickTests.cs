/*
 * Checks the scene's gimmicks through the Play helpers: number locks entered with PushNumberKey,
 * tap counters on SpecialGimmickTrriger, and the PC's three buttons. Most tests call Save with
 * stage numbers, then Begin, then run commands and assert on texts, sprites, what is shown and the
 * saved StageProgress. Tests set at another stage check that the same input leaves the screen
 * unchanged.
 */
using UnityEngine;
using Xunit;

// Jobs 5, 7 and 8: number locks, tap gimmicks, the PC buttons.
public class GimmickTests : Play
{
    [Fact]
    public void RightCodeClearsTheLockAndAdvancesTheStory()
    {
        Begin();
        // The display is expected to come back round, so twelve presses show 2.
        Run(Times(12, "GameManager.PushNumberKey 3"));
        Assert.Equal("2", Text("KeyTextListList[0][2]").text);
        // After the right code the lock's buttons hide and the event text shows; the door appears
        // only after the event ends and the player moves right.
        Run(Code(1, 1, 9));
        Assert.False(Shown("KeyButtonListList[0][0]"));
        Assert.Equal("扉のロックが解除された…！", Story);
        Run("EventDatabase.EventEnd");
        Assert.False(Shown("EventDatabase.eventCanvas"));
        Assert.False(Shown("HelpCanvas"));
        Run("GameManager.PushRightButton");
        Assert.True(Shown("OpenDoorTrriger[0]"));
        Assert.Equal("1", Saved("StageProgress"));
    }

    [Fact]
    public void RightCodeAtAnotherStageDoesNothing()
    {
        Save(5);
        Begin();
        // The second lock has four displays, so four digits go in; at stage 5 the lock must stay
        // shown and the PC must keep its first image.
        Run(Code(4, 2, 4, 5, 9));
        Assert.Equal("9", Text("KeyTextListList[1][3]").text);
        Assert.True(Shown("KeyButtonListList[1][0]"));
        Assert.Equal("PCImage[0]", Sprite("PCImageObject"));
    }

    [Fact]
    public void FifthAppleTapGivesItem9()
    {
        Save(2, 15, 17);
        Begin();
        // The first four taps must leave slot 2 empty; only the fifth puts item 9 there.
        Run(Times(4, "GameManager.PushSpecialGimmickTrriger 1"));
        Assert.Equal("itemImage[0]", Sprite("itemButtonImage[2]"));
        Run("GameManager.PushSpecialGimmickTrriger 1");
        Assert.Equal("itemImage[9]", Sprite("itemButtonImage[2]"));
        Assert.Equal("itemImage[0]", Sprite("itemButtonImage[1]"));
        Assert.False(Shown("SpecialGimmickTrriger[0]"));
        Assert.Equal("3", Saved("StageProgress"));
    }

    [Fact]
    public void TapGimmickAtAnotherStageDoesNothing()
    {
        Save(0, 15);
        Begin();
        Run(Times(5, "GameManager.PushSpecialGimmickTrriger 1"));
        Assert.Equal("itemImage[0]", Sprite("itemButtonImage[1]"));
        Assert.True(Shown("SpecialGimmickTrriger[0]"));
    }

    [Fact]
    public void SixTreasureTapsInOneVisitOpenIt()
    {
        Save(16, 14);
        Begin();
        Run(Times(5, "GameManager.PushSpecialGimmickTrriger 2"));
        // Moving right and back resets the count, so one more tap does not open the treasure; five
        // more taps within that visit do.
        Run("GameManager.PushRightButton", "GameManager.PushSpecialGimmickTrriger 2");
        Assert.False(Shown("itemGetTrriger[4]"));
        Run(Times(5, "GameManager.PushSpecialGimmickTrriger 2"));
        Assert.True(Shown("itemGetTrriger[4]"));
        Assert.Equal("itemImage[0]", Sprite("itemButtonImage[0]"));
        Assert.Equal("17", Saved("StageProgress"));
    }

    [Fact]
    public void BlackboardAtStage20ChangesTheFirstRoom()
    {
        Save(20);
        Begin();
        Run("GameManager.PushSpecialGimmickTrriger 3");
        Assert.False(Shown("SpecialGimmickTrriger[2]"));
        Assert.Equal("sceneListList[1][1]", Sprite("mainImage"));
        Assert.Equal("21", Saved("StageProgress"));
    }

    [Fact]
    public void ThirtiethPCTapShowsEvent19()
    {
        Save(6, 15);
        Begin();
        // Twenty-nine taps must not open the event canvas; the thirtieth shows the story text.
        Run(Times(29, "GameManager.PushSpecialGimmickTrriger 5"));
        Assert.False(Shown("EventDatabase.eventCanvas"));
        Run("GameManager.PushSpecialGimmickTrriger 5");
        Assert.Equal("パソコンの画面を触るわけではないみたいだ…", Story);
    }

    [Fact]
    public void PCButtonsInOrderUnlockThePC()
    {
        Save(19);
        // PCState is written to the save before Begin, next to stage 19.
        PlayerPrefs.SetInt("PCState", 1);
        Begin();
        Run("PCGimmickScript.Push01", "PCGimmickScript.Push02", "PCGimmickScript.Push03");
        Assert.Equal("PCImage[2]", Sprite("PCImageObject"));
        Assert.True(Shown("SpecialGimmickTrriger[6]"));
        Assert.Equal("20", Saved("StageProgress"));
    }

    [Fact]
    public void WrongPCPressStartsOver()
    {
        Save(19);
        Begin();
        // Push01 comes where this order continues with Push03, and the Push02 and Push03 that
        // follow must leave the PC at its first image.
        Run("PCGimmickScript.Push01", "PCGimmickScript.Push02", "PCGimmickScript.Push01", "PCGimmickScript.Push02", "PCGimmickScript.Push03");
        Assert.Equal("PCImage[0]", Sprite("PCImageObject"));
    }
}
