/*
 * Checks the rules behind the game's jobs: box scoring, turn order, computer moves, results and
 * Arabic text. Play.Claim skips taps, so either side can be given any line directly.
 */
using System.Linq;
using ArabicSupport;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void SharedLineClosesBothBoxesAndABoxKeepsTheTurn()
    {
        Play.Board("OnGrid3x3Click");
        // Each claim passes the turn whoever the doer is: three claims that close nothing leave
        // the opponent to move, and three more bring the turn back.
        Play.Claim(DotsManager.DOER_PLAYER, 1, 13, 14);
        Assert.Equal(DotsManager.OPPONENT_TURN, DotsManager.TURN);
        Play.Claim(DotsManager.DOER_PLAYER, 17, 18, 7);
        Assert.Equal(DotsManager.PLAYER_TURN, DotsManager.TURN);

        Play.Claim(DotsManager.DOER_PLAYER, 4);
        Assert.Equal("2", Play.Label("PlayerScore").text);
        Assert.Equal(DotsManager.PLAYER_TURN, DotsManager.TURN);
    }

    [Fact]
    public void ClaimedLinesWrongTurnTapsAndLineZeroChangeNothing()
    {
        Play.Start();
        Play.Run("click OnSinglePlayerClick", "click OnGrid3x3Click", "click OnGoClick", "wait 0.1", "tap 1");
        Play.Dots.UpdateAIMove(1);
        Assert.Equal(DotsManager.OPPONENT_TURN, DotsManager.TURN);
        Assert.Equal(23, Play.Dots._availablelinesArray.Count);

        Play.Run("tap 2");
        Play.Dots.UpdateAIMove(0);
        Assert.Equal(23, Play.Dots._availablelinesArray.Count);
        Assert.False(Play.Dots.GetLine(2)._isFixed);
    }

    [Fact]
    public void EasyComputerTakesABoxClosingLine()
    {
        Play.Start();
        Play.Run("click OnSinglePlayerClick", "click OnGrid3x3Click", "click OnGoClick", "wait 0.1");
        Play.Claim(DotsManager.DOER_PLAYER, 1, 13, 14);
        Play.Run("wait 1");
        Assert.True(Play.Dots.GetLine(4)._isFixed);
        Assert.Equal("1", Play.Label("OpponentScore").text);
    }

    [Fact]
    public void HardComputerPlaysTheOnlyLineThatGivesNoBoxAway()
    {
        Play.Start();
        Play.Run("click OnSinglePlayerClick", "click OnToughClick", "click OnGrid5x5Click", "click OnGoClick", "wait 0.1");
        Play.Claim(DotsManager.DOER_PLAYER, 5, 6, 10, 11, 14, 15, 18, 21, 23, 25, 29, 32, 33, 34, 39, 40, 44, 45, 47, 49, 54, 56, 57, 59);
        // An even number of claims ends on the player's turn, so the computer's turn is set by
        // hand.
        DotsManager.TURN = DotsManager.OPPONENT_TURN;
        Play.Run("wait 1");
        Assert.True(Play.Dots.GetLine(4)._isFixed);
        Assert.Equal(35, Play.Dots._availablelinesArray.Count);
    }

    [Fact]
    public void TieIsLostAndMoreBoxesWin()
    {
        Play.Board("OnGrid4x4Click");
        // A 4x4 board has 16 boxes; splitting them 8 and 8 is a tie, and a tie shows as a loss.
        Play.Fill(4, 8);
        Play.Run("wait 2.5");
        Assert.True(Play.Label("ResultYouLost").enabled);
        Assert.Equal(1f, Play.Dots.star3.alpha);

        Play.Board("OnGrid3x3Click");
        // With 5 of the 9 boxes against 4, the player wins.
        Play.Fill(3, 5);
        Play.Run("wait 2.5");
        Assert.True(Play.Label("ResultYouWon").enabled);
        Assert.False(Play.Label("ResultYouLost").enabled);
    }

    /// <summary>
    /// The two rows with the same input differ only by keeping the mark when tashkeel is on; the
    /// last row has no Arabic letter and comes back unchanged even with both flags on.
    /// </summary>
    [Theory]
    [InlineData("كلاب", false, false, "\uFE8F\uFEFC\uFEDB")]
    [InlineData("ماء", false, false, "\uFE80\uFE8E\uFEE3")]
    [InlineData("بَب", true, false, "\uFE90\uFE91\u064E")]
    [InlineData("بَب", false, false, "\uFE90\uFE91")]
    [InlineData("ب 2024", false, true, "\u0662\u0660\u0662\u0664 \uFE8F")]
    [InlineData("ب Hello World 7", false, false, "Hello World 7 \uFE8F")]
    [InlineData("ب\nدب", false, false, "\uFE8F\n\uFE8F\uFEA9")]
    [InlineData("Hello 12", true, true, "Hello 12")]
    public void ArabicIsShapedAndLaidOutRightToLeft(string text, bool tashkeel, bool hinduNumbers, string expected)
    {
        Assert.Equal(expected, ArabicFixer.Fix(text, tashkeel, hinduNumbers));
    }
}
