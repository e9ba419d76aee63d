using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    [Fact]
    public void ChallengeOrderIsAShuffleOfOneToSix()
    {
        var game = new GameManagement();
        game.challengeOrderArray.length = game.numberChallenges;
        game.SetupChallengeOrderArray();
        var order = Enumerable.Range(0, 6).Select(i => (int)game.challengeOrderArray[i]);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, order.OrderBy(n => n));
    }

    [Fact]
    public void MenuItemRunsItsMethodAsItsAction()
    {
        var holder = new GameObject("InGameMenu");
        var menu = holder.AddComponent<in_game_menu_system>();
        menu.txtFinalScoreValue = menu.txtHighscoreCaption = menu.txtHighscoreCaptionValue = menu.txtPaused = holder.AddComponent<GUIText>();
        menu.imgBgFinalScoreValue = menu.guiLoadingText = menu.guiLoadingBg = holder.AddComponent<GUITexture>();
        menu.BuildMenuGroups();
        menu.menuGroups[0].menuItems[1].action();
        Assert.Equal(1, menu.menuGroupIndex);
        Assert.Equal("Restart game?", menu.txtPaused.text);
    }
}
