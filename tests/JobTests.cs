/*
 * Each test resets the game with Play.Start or Play.Board, drives it with text commands such as
 * click, tap, wait and opponent, and then checks panels, labels, line states and the static fields
 * of DotsManager. Play.Run captures the console only while its commands run, so assertions on
 * printed text see only what those commands wrote. Line ids follow Play.Fill: on an n x n board
 * the n(n+1) horizontal lines come first, then the same number of vertical ones.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, through the scenes and commands of the example.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The player's line colour, written as 0 to 255 channel values scaled into the 0 to 1 range
    /// that Color holds; alpha defaults to 1.
    /// </summary>
    static readonly Color PlayerColour = new Color(104.0f / 255, 189.0f / 255, 249.0f / 255);

    [Fact]
    public void StartRecordsTheScreenReadsTheSavedValuesAndShowsTheMainMenu()
    {
        Play.Start();
        Assert.Equal(1280, Play.Find("BG").GetComponent<UISprite>().width);
        Assert.Equal(720, Play.Find("IngameBG").GetComponent<UITexture>().height);
        Assert.True(Play.Find("Panel-MainMenu").activeSelf);
        Assert.False(Play.Find("Panel-BoardSelection").activeSelf);

        // The saved values are read only after the Main level loads and one Player frame runs; the
        // total comes back unsigned, hence 700u.
        PlayerPrefs.SetString("USER_NAME", "Ali");
        PlayerPrefs.SetInt("SCORE_TOTAL", 700);
        Application.LoadLevel("Main");
        Player.Frame();
        Assert.Equal("Ali", DotsManager.USER_NAME);
        Assert.Equal(700u, DotsManager.SCORE_TOTAL);
    }

    [Fact]
    public void SinglePlayerShowsBoardSelectionAgainstTheComputer()
    {
        Play.Start();
        Play.Run("click OnSinglePlayerClick");
        Assert.True(Play.Find("Panel-BoardSelection").activeSelf);
        Assert.False(Play.Find("Panel-MainMenu").activeSelf);
        Assert.Equal(DotsManager.GAME_TYPES.VS_GHOST, DotsManager.GAME_TYPE);
        // A chosen button is recognised only by its texture name: the selected one is
        // ButtonRedActive and the others are plain ButtonRed.
        Assert.Equal("ButtonRedActive", Play.Find("ButtonVsGhost").GetComponent<UITexture>().mainTexture.name);
        Assert.True(Play.Find("LevelEasy").activeSelf);
        Assert.True(Play.Label("DifficultyLabel").enabled);
        Assert.False(Play.Find("NameInput").activeSelf);
    }

    [Fact]
    public void OpponentChoiceSwitchesControlsAndTheTypedNameGoesOnTheBoard()
    {
        Play.Start();
        Play.Run("click OnSinglePlayerClick", "click OnVsFriendClick");
        Assert.Equal(DotsManager.GAME_TYPES.VS_FRIEND, DotsManager.GAME_TYPE);
        Assert.True(Play.Find("NameInput").activeSelf);
        // Against a friend, the name box replaces the difficulty buttons; switching back to the
        // computer at the end reverses both.
        Assert.False(Play.Find("LevelTough").activeSelf);
        Assert.Equal("ButtonRedActive", Play.Find("ButtonVsFriend").GetComponent<UITexture>().mainTexture.name);
        Assert.Equal("ButtonRed", Play.Find("ButtonVsGhost").GetComponent<UITexture>().mainTexture.name);

        Play.Run("click OnNameInput Sara", "click OnGoClick");
        Assert.Equal("Sara", Play.Label("OpponentNameLabel").text);
        Assert.True(Play.Label("TitleLabelPass_Play").enabled);

        Play.Run("click OnVsGhostClick");
        Assert.Equal(DotsManager.GAME_TYPES.VS_GHOST, DotsManager.GAME_TYPE);
        Assert.False(Play.Find("NameInput").activeSelf);
        Assert.True(Play.Find("LevelTough").activeSelf);
    }

    [Fact]
    public void DifficultyIsStoredAndHighlighted()
    {
        Play.Start();
        Play.Run("click OnSinglePlayerClick", "click OnToughClick");
        Assert.Equal("Hard", DotsManager.CURR_LEVEL);
        Assert.Equal("ButtonRedActive", Play.Find("LevelTough").GetComponent<UITexture>().mainTexture.name);
        Assert.Equal("ButtonRed", Play.Find("LevelEasy").GetComponent<UITexture>().mainTexture.name);
    }

    [Fact]
    public void BoardSizeComesFromTheButtonsAndThePopupList()
    {
        Play.Start();
        Play.Run("click OnGrid4x4Click");
        Assert.Equal(DotsManager.GRID_4x4, DotsManager.CURR_GRID_SIZE);
        Play.Run("click PopupListValueChange 7x7");
        Assert.Equal(DotsManager.GRID_7x7, DotsManager.CURR_GRID_SIZE);
        // A 9x9 entry is not accepted, so the size set by the previous 7x7 entry remains.
        Play.Run("click PopupListValueChange 9x9");
        Assert.Equal(DotsManager.GRID_7x7, DotsManager.CURR_GRID_SIZE);
    }

    [Fact]
    public void GoBuildsTheChosenBoard()
    {
        Play.Board("OnGrid4x4Click");
        // A 4x4 board has 4 x 5 = 20 horizontal and 20 vertical lines, ids 1 to 40; the connection
        // list holds one entry more than that, while the available list holds exactly 40.
        Assert.Equal(41, Play.Dots._lineConnnectionsArray.Count);
        Assert.Equal(40, Play.Dots._availablelinesArray.Count);
        Assert.True(Play.Dots.GetLine(40)._lineButton);
        Assert.True(Play.Find("Panel-IngameElements").activeSelf);
        Assert.False(Play.Find("Panel-BoardSelection").activeSelf);
    }

    [Fact]
    public void TapClaimsTheLineInThePlayersColourAndPassesTheTurn()
    {
        Play.Board("OnGrid3x3Click");
        Play.Run("tap 1");
        LineBetweenDots line = Play.Dots.GetLine(1);
        Assert.True(line._isFixed);
        Assert.Equal(PlayerColour, line.lineSprite.color);
        Assert.False(line._lineButton);
        // Claiming removes the id from the available list, and the turn passes to the opponent
        // even in a game against a friend.
        Assert.DoesNotContain(1, Play.Dots._availablelinesArray);
        Assert.Equal(DotsManager.OPPONENT_TURN, DotsManager.TURN);
    }

    [Fact]
    public void ComputerBlinksItsLineThenCommitsIt()
    {
        Play.Start();
        Play.Run("click OnSinglePlayerClick", "click OnGrid3x3Click", "click OnGoClick", "wait 0.1", "tap 1", "wait 0.1");
        // On a 3x3 board with ids 1 to 24, Range(2, 23) covers every line except the tapped one;
        // the computer's pending line is the only one with zero green, and it is neither fixed nor
        // tappable yet.
        int picked = Enumerable.Range(2, 23).Single(id => Play.Dots.GetLine(id).lineSprite.color.g == 0f);
        Assert.False(Play.Dots.GetLine(picked)._isFixed);
        Assert.False(Play.Dots.GetLine(picked)._lineButton);

        // While paused, a full second passes without the pending line being committed; after
        // resuming, it is fixed in red and the player moves again.
        Play.Run("click OnPauseButtonClick", "wait 1");
        Assert.False(Play.Dots.GetLine(picked)._isFixed);
        Play.Run("click OnResumeButtonClick", "wait 1");
        Assert.True(Play.Dots.GetLine(picked)._isFixed);
        Assert.Equal(Color.red, Play.Dots.GetLine(picked).lineSprite.color);
        Assert.Equal(DotsManager.PLAYER_TURN, DotsManager.TURN);

        // Back to the menu during the blink: the picked line is not played on the next board.
        int free = Enumerable.Range(2, 23).First(id => !Play.Dots.GetLine(id)._isFixed);
        // Tapping another free line starts a new blink, and leaving for the menu during it must
        // drop that move: the new board has all 24 lines free and the player to move.
        Play.Run("tap " + free, "wait 0.1", "click OnMainMenuButtonClick", "wait 1", "click OnSinglePlayerClick", "click OnGoClick", "wait 1");
        Assert.Equal(24, Play.Dots._availablelinesArray.Count);
        Assert.Equal(DotsManager.PLAYER_TURN, DotsManager.TURN);
    }

    [Fact]
    public void PassAndPlayTapsOnTurnTwoPlayForTheSecondPlayer()
    {
        Play.Board("OnGrid3x3Click");
        Play.Run("tap 1", "tap 13", "tap 14", "tap 4");
        Assert.Equal(Color.red, Play.Dots.GetLine(4).lineSprite.color);
        Assert.Equal("1", Play.Label("OpponentScore").text);
        Assert.Equal("0", Play.Label("PlayerScore").text);
        Assert.Equal(DotsManager.OPPONENT_TURN, DotsManager.TURN);
    }

    [Fact]
    public void OnlineGameIsFiveByFiveAndTakesTheOpponentsMoves()
    {
        Play.Start();
        Play.Run("click OnGrid3x3Click", "click OnMultiPlayerClick", "click Init", "wait 0.1", "opponent 7");
        Assert.Equal(61, Play.Dots._lineConnnectionsArray.Count);
        Assert.True(Play.Label("TitleLabelMultiPlayer").enabled);
        Assert.False(Play.Label("TitleLabelSinglePlayer").enabled);
        Assert.True(Play.Dots.GetLine(7)._isFixed);
        Assert.Equal(Color.red, Play.Dots.GetLine(7).lineSprite.color);
    }

    [Fact]
    public void GameOverAddsTheScoreAndShowsResultAndStars()
    {
        Play.Board("OnGrid3x3Click");
        DotsManager.SCORE_TOTAL = 700;
        // Fill(3, 4) claims all 24 lines; the 9 box-closing verticals are 14, 15, 16, 18, 19, 20,
        // 22, 23 and 24, with the first four scoring for the player and the other five for the
        // opponent.
        Play.Fill(3, 4);
        string printed = Play.Run("wait 2.5");
        Assert.Contains("CaptureScreenshot", printed);
        // After the 2.5 second wait a screenshot is taken, and the saved total goes from 700 to
        // 1100, 400 more for a player with 4 boxes, both in memory and in PlayerPrefs.
        Assert.Equal(1100u, DotsManager.SCORE_TOTAL);
        Assert.Equal(1100, PlayerPrefs.GetInt("SCORE_TOTAL", 0));
        Assert.True(Play.Find("Panel-GameOver").activeSelf);
        Assert.True(Play.Label("ResultYouLost").enabled);
        Assert.False(Play.Label("ResultYouWon").enabled);
        Assert.Equal(1f, Play.Dots.star3.alpha);
        Assert.Equal(0f, Play.Dots.star4.alpha);
    }

    [Fact]
    public void PauseResumeRestartMainMenuAndBack()
    {
        Play.Board("OnGrid3x3Click");
        Play.Run("click OnPauseButtonClick");
        Assert.True(Play.Find("Panel-PauseMenu").activeSelf);
        Assert.False(Play.Find("Panel-IngameElements").activeSelf);
        Play.Run("click OnResumeButtonClick", "tap 1");
        Assert.False(Play.Find("Panel-PauseMenu").activeSelf);
        Assert.True(Play.Dots.GetLine(1)._isFixed);

        Play.Run("click OnRestartButtonClick", "wait 0.1");
        Assert.False(Play.Dots.GetLine(1)._isFixed);
        Assert.Equal(24, Play.Dots._availablelinesArray.Count);

        GameObject button = Play.Dots.GetLine(1)._lineButton;
        GameObject dot = Play.Dots.GetLine(1)._dot1._dot;
        Play.Run("click OnMainMenuButtonClick");
        // Going to the main menu destroys the board's objects, so the references kept from before
        // now test false.
        Assert.False(button);
        Assert.False(dot);
        Assert.True(Play.Find("Panel-MainMenu").activeSelf);
        Assert.False(Play.Find("Panel-IngameElements").activeSelf);

        Play.Run("click OnSinglePlayerClick", "click OnBackPressed");
        Assert.False(Play.Find("Panel-BoardSelection").activeSelf);
        Assert.True(Play.Find("Panel-MainMenu").activeSelf);
    }

    [Fact]
    public void InterstitialShowsAtMostOncePerFortySeconds()
    {
        Play.Start();
        // Ads need a 40 second gap: at 38 seconds none shows, at 40 the pause shows one, and the
        // gap restarts from that showing, so nothing shows 39.5 seconds later and one shows at
        // 40.5.
        Assert.DoesNotContain("Interstitial", Play.Run("wait 38", "click ShowInterstitial"));
        Assert.Contains("Interstitial", Play.Run("wait 2", "click OnPauseButtonClick"));
        Assert.DoesNotContain("Interstitial", Play.Run("wait 39.5", "click ShowInterstitial"));
        Assert.Contains("Interstitial", Play.Run("wait 1", "click ShowInterstitial"));
    }

    [Fact]
    public void LanguageSwitchRefreshesTheMenuAndFixesTheName()
    {
        Play.Start();
        Assert.Equal("Single Player", Play.Label("SinglePlayer").text);
        Play.Run("click ChangeLanguage Arabic");
        // The choice is saved in lower case and the menu labels change at once; the user name is
        // reshaped only when Go builds the board.
        Assert.Equal("arabic", PlayerPrefs.GetString("Language", ""));
        Assert.Equal("\uFEAA\uFEA3\uFE8D\uFEED \uFE90\uFECB\uFEFB", Play.Label("SinglePlayer").text);

        DotsManager.USER_NAME = "سلام";
        Play.Run("click OnGoClick");
        Assert.Equal("\uFEE1\uFEFC\uFEB3", Play.Label("PlayerLabel").text);

        Play.Run("click ChangeLanguage English");
        Assert.Equal("Single Player", Play.Label("SinglePlayer").text);
    }

    [Fact]
    public void ArabicTextComponentsShapeTheirTextOnStart()
    {
        Play.Start();
        // The text command hands a component its text and any extra argument, and the result is
        // what the component printed on start.
        Assert.Equal("\u0661\u0662 \uFEE1\uFEFC\uFEB3\n", Play.Run("text Fix3dTextCS سلام 12"));
        Assert.Equal("\uFEE1\uFEFC\uFEB3\n", Play.Run("text FixGUITextCS سلام"));
        Assert.EndsWith("سلام\n\nWill appear correctly as:\n\uFEE1\uFEFC\uFEB3\n", Play.Run("text SetArabicTextExample سلام"));
        Assert.Equal("unknown text component: Nothing\n", Play.Run("text Nothing x"));
    }

    [Fact]
    public void LinksOpenTheirUrls()
    {
        Play.Start();
        // Each of the three buttons prints an OpenURL line with its own address.
        string printed = Play.Run("click OnMoreGamesButtonClick", "click OnPrivacyPolicyClicked", "click OnRateUsClicked");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=ZenlaTo", printed);
        Assert.Contains("OpenURL: https://sites.google.com/site/zenlato/privacypolicy", printed);
        Assert.Contains("OpenURL: market://details?id=com.zenlato.DDAB", printed);
    }

    [Fact]
    public void ShareTextNamesTheBeatenOnlineOpponent()
    {
        Play.Start();
        Play.Run("click OnMultiPlayerClick", "click OnNameInput Sara", "click Init", "wait 0.1");
        // Before any box is closed, the share button prints nothing.
        Assert.Equal("", Play.Run("click OnFacebookShareClicked"));
        Play.Claim(DotsManager.DOER_PLAYER, 1, 31, 32, 6);
        Assert.StartsWith("I beat Sara in 'Dots & Boxes - Multiplayer'", Play.Dots.GetShareString());
    }
}
