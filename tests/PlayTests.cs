/*
 * Each test prepares a save with the inherited Save and extra PlayerPrefs keys, starts the scene
 * with Begin and drives it with Run commands that name a script method and its argument. It then
 * checks which objects are active, which sprites they show and what the save file holds. The base
 * class gives each test its own save file, and the tests run one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 3, 4, 6 and 10: rooms, items, item gimmicks, shake.
public class PlayTests : Play
{
    [Fact]
    public void ButtonsBackgroundCanvasAndDoorsFollowTheRoom()
    {
        Save(0, 15);
        // Select's second argument is the room index, so only room 2 of the 38 gets state 1. The
        // background check after the right button expects that state as the sprite's second index.
        PlayerPrefsX.SetIntArray("SceneState", new int[38].Select((state, room) => room == 2 ? 1 : 0).ToArray());
        // Only door 2 may open, so its trigger is shown and door 0's is not.
        PlayerPrefsX.SetBoolArray("CanDoorOpen", new[] { false, false, true, false, false });
        Begin();
        Assert.True(Shown("rightButton") && Shown("leftButton"));
        Assert.False(Shown("backButton"));
        Assert.True(Shown("OpenDoorTrriger[2]"));
        Assert.False(Shown("OpenDoorTrriger[0]"));
        Run("GameManager.PushRightButton");
        Assert.Equal("sceneListList[2][1]", Sprite("mainImage"));
        Assert.True(Shown("sceneCanvas[2]"));
        Assert.False(Shown("sceneCanvas[1]"));
        Run("GameManager.PushTransitionButton 25");
        Assert.True(Shown("backButton"));
        Assert.False(Shown("rightButton") || Shown("leftButton"));
        Run("GameManager.PushBackButton", "GameManager.PushLeftButton");
        Assert.Equal("sceneListList[1][0]", Sprite("mainImage"));
    }

    [Fact]
    public void TakenItemGoesToTheFirstEmptySlotAndASecondTapShowsItLarge()
    {
        // Slot 1 is left empty between two filled slots, so the taken item must land there rather
        // than after slot 2.
        Save(1, 15, 0, 6);
        Begin();
        Run("GameManager.GetItem 8");
        Assert.Equal("itemImage[8]", Sprite("itemButtonImage[1]"));
        Run("GameManager.PushItemButton 1");
        Assert.Equal("itemSquareImage[1]", Sprite("itemButton[1]"));
        Assert.False(Shown("itemCanvas"));
        // The first tap only marks the slot as selected; the second opens the large view and
        // clears the mark.
        Run("GameManager.PushItemButton 1");
        Assert.True(Shown("itemCanvas"));
        Assert.Equal("itemImage[8]", Sprite("itemBigImage"));
        Assert.True(Shown("ItemGimmickByItemTrriger[0]"));
        Assert.False(Shown("ShakeSensor"));
        Assert.Equal("itemSquareImage[0]", Sprite("itemButton[1]"));
    }

    [Fact]
    public void ItemIsLeftInTheRoomWhenAllSlotsAreFull()
    {
        // All five slots are full, so item 7 has nowhere to go and its trigger stays in the room.
        Save(9, 15, 1, 8, 6, 2);
        PlayerPrefsX.SetIntArray("SceneState", new int[38].Select((state, room) => room == 25 ? 1 : 0).ToArray());
        Begin();
        Run("GameManager.GetItem 7");
        Assert.True(Shown("itemGetTrriger[5]"));
        Assert.Equal("itemImage[2]", Sprite("itemButtonImage[4]"));
    }

    [Fact]
    public void SelectedItemUsedAtItsStageAdvancesAndTradesItems()
    {
        Save(1, 15, 1, 8);
        Begin();
        Run("GameManager.PushItemButton 1", "GameManager.UseItemGimmick 0");
        Assert.Equal("itemImage[17]", Sprite("itemButtonImage[1]"));
        // Items 1 and 8 both leave the save and 17 takes slot 1, while the stage goes from 1 to 2.
        Assert.Equal("15,17,0,0,0", Saved("ItemHave"));
        Assert.Equal("2", Saved("StageProgress"));
    }

    [Fact]
    public void ShakingWhileItem7IsShownLargeGivesKey4()
    {
        Save(9);
        Begin();
        Run("GameManager.GetItem 7", "GameManager.PushItemButton 0", "GameManager.PushItemButton 0");
        Assert.True(Shown("ShakeSensor"));
        // A down reading followed by an up reading is not enough: the item is still 7 until the
        // next downward reading.
        Run("accel 0 0 -1", "accel 0 0 1");
        Assert.Equal("itemImage[7]", Sprite("itemButtonImage[0]"));
        Run("accel 0 0 -1");
        Assert.Equal("itemImage[4]", Sprite("itemButtonImage[0]"));
        Assert.Equal("コーラが溢れて中から鍵が出てきた…！", Story);
        Assert.False(Shown("ShakeSensor"));
        Assert.Equal("10", Saved("StageProgress"));
    }

    [Fact]
    public void SpaceKeyGivesKey4WithoutShaking()
    {
        Save(9);
        Begin();
        Run("GameManager.GetItem 7", "GameManager.PushItemButton 0", "GameManager.PushItemButton 0", "key space");
        Assert.Equal("itemImage[4]", Sprite("itemButtonImage[0]"));
    }
}
