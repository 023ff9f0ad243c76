/*
 * Checks the sound buttons, the ad-gated hints and the other canvases through the Play helpers.
 * Tests set a stage with Save, start with Begin, run commands and look at what is shown, the
 * printed output and saved values. Advertisement.result and Advertisement.ready are set directly
 * to try each ad outcome.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// Jobs 9, 11 and 12: sound, hints, the other canvases.
public class MenuTests : Play
{
    [Fact]
    public void SoundButtonsSwitchTheSourceMasksAndButtonSoundsAndAreSaved()
    {
        Save(0, 15);
        Begin();
        // The returned change report must contain the source switching off and each mask moving
        // over its button.
        string shown = Run("GameManager.OtherCanvas GameManager.SettingCanvas", "SoundButtonScript.BGM_False", "SoundButtonScript.SE_False");
        Assert.Contains("GameManager.BGMSource: off", shown);
        Assert.Contains("GameManager.soundMask[0]: over GameManager.soundButton[0]", shown);
        Assert.Contains("GameManager.soundMask[1]: over GameManager.soundButton[2]", shown);
        // Counts the Sound: lines printed so far; with sound effects off, pressing an item button
        // must add none.
        int sounds = Printed.Split("Sound:").Length;
        Run("GameManager.PushItemButton 0");
        Assert.Equal(sounds, Printed.Split("Sound:").Length);
        Run("GameManager.PushRightButton");
        // Both settings are checked in the save after moving right.
        Assert.Equal("0", Saved("CanBGM"));
        Assert.Equal("0", Saved("CanSE"));
    }

    [Fact]
    public void BgmOnOffOffOnOnAtStage7ClearsTheSoundGimmick()
    {
        Save(7);
        Begin();
        Run("SoundButtonScript.BGM_True", "SoundButtonScript.BGM_False", "SoundButtonScript.BGM_False", "SoundButtonScript.BGM_True", "SoundButtonScript.BGM_True");
        Assert.Equal("どこかで物音がした…\n何かが開いたみたいだ", Story);
        Assert.True(Shown("OpenDoorTrriger[3]"));
        Assert.Equal("8", Saved("StageProgress"));
    }

    [Fact]
    public void WrongSoundPressStartsOver()
    {
        Save(7);
        Begin();
        // The third off breaks the sequence, and the two ons after it must not complete it, so the
        // door stays hidden.
        Run("SoundButtonScript.BGM_True", "SoundButtonScript.BGM_False", "SoundButtonScript.BGM_False", "SoundButtonScript.BGM_False", "SoundButtonScript.BGM_True", "SoundButtonScript.BGM_True");
        Assert.False(Shown("OpenDoorTrriger[3]"));
    }

    [Fact]
    public void FinishedAdShowsTheStageHintAndUnbarsHint2()
    {
        Save(0, 15);
        Begin();
        Run("GameManager.OtherCanvas GameManager.HintQuestionCanvas");
        Assert.True(Shown("Hint2Barrier"));
        Run("GameManager.PushHintButton 1");
        Assert.True(Shown("HintAdCanvas"));
        Run("click UnityAdsButton");
        Assert.True(Shown("HintCanvas"));
        Assert.StartsWith("まずは机の上にある問題を解いてみよう。", Text("HintText").text);
        // The stage 0 hint is expected at size 45, while the stage 14 hint below is expected at
        // 42.
        Assert.Equal(45, Text("HintText").fontSize);
        Assert.False(Shown("TwitterButtonForHint"));
        Run("GameManager.OtherCanvas GameManager.HintQuestionCanvas");
        Assert.False(Shown("Hint2Barrier"));
    }

    [Fact]
    public void SkippedOrFailedAdGivesNoHint()
    {
        Save(0, 15);
        Begin();
        foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            // Each result is tried in turn with a fresh hint request and button click.
            Advertisement.result = result;
            Run("GameManager.PushHintButton 1", "click UnityAdsButton");
            Assert.False(Shown("HintCanvas"));
        }
    }

    [Fact]
    public void AdButtonWorksOnceAnAdIsReady()
    {
        Save(0, 15);
        // Set before Begin, so the scene starts with no ad ready; setting it true later is enough
        // for the next click to show the hint.
        Advertisement.ready = false;
        Begin();
        Run("GameManager.PushHintButton 1", "click UnityAdsButton");
        Assert.False(Shown("HintCanvas"));
        Advertisement.ready = true;
        Run("GameManager.PushHintButton 1", "click UnityAdsButton");
        Assert.True(Shown("HintCanvas"));
    }

    [Fact]
    public void Hint2AtStage14ShowsTheAnswerAndTheShareButton()
    {
        Save(14);
        // Written to the save before Begin, so hint 2 can be asked for at once.
        PlayerPrefsX.SetBool("CanReadHintSecond", true);
        Begin();
        Run("GameManager.PushHintButton 2", "click UnityAdsButton");
        Assert.Equal("これはツイッターアカウントのIDのようだ。調べてみよう。", Text("HintText").text);
        Assert.Equal(42, Text("HintText").fontSize);
        Assert.True(Shown("TwitterButtonForHint"));
    }

    [Fact]
    public void OtherCanvasesOpenOneAtATime()
    {
        Save(0, 15);
        Begin();
        // Opening the settings closes the item canvas, so only the canvas opened last is on.
        Run("GameManager.OtherCanvas GameManager.itemCanvas", "GameManager.OtherCanvas GameManager.SettingCanvas");
        Assert.False(Shown("itemCanvas"));
        Assert.True(Shown("SettingCanvas"));
        Run("GameManager.OtherCanvas GameManager.HelpCanvas");
        Assert.False(Shown("SettingCanvas"));
        Assert.True(Shown("HelpCanvas"));
    }
}
