/*
 * Plays the character screens end to end through GameRun scripts and checks the printed lines and
 * the saved prefs. It covers dragging the carousel and picking a character with a tap, a store
 * that answers unpaid and restores nothing, and the gift box, which spends 200 coins on a locked
 * character. A box that is closed mid-reveal spends again when it is opened again.
 */
using Xunit;

public class CharacterTests
{
    [Fact]
    public void TheCarouselMovesByDragAndATapSelectsTheCentredCharacterForGood()
    {
        string prefs = GameRun.NewPrefs("Fox_unlocked", "yes");
        // Dragging from x 200 to 420 moves the carousel one place, from Bunny to Fox; the tap
        // selects Fox, the second opening is closed with Escape, and the last tap starts a game
        // with Fox.
        GameRun run = GameRun.Start("wait 7\nclick SelectCharacterButton\nwait 1\ndrag 200 960 420 960\nwait 3\ntap\nwait 1\nclick SelectCharacterButton\nwait 1\nkey Escape\nwait 1\ntap\nwait 7\n", prefs);

        Assert.Equal("", run.Error);
        // A TockSound follows each change of the centred name; the BrickPopSound comes from the
        // game played with Fox.
        Assert.True(run.InOrder("text CharacterName: Bunny", "sound TockSound", "text CharacterName: Fox", "sound TockSound", "sound ButtonTapSound",
            "sound ButtonTapSound", "sound ButtonTapSound", "sound BrickPopSound"), run.Out);
        Assert.Equal("Fox", GameRun.Prefs(prefs, "CurrentCharacter"));
    }

    [Fact]
    public void TheStoreAnswersUnpaidAndRestoresNothing()
    {
        string prefs = GameRun.NewPrefs();
        GameRun run = GameRun.Start("wait 7\nclick RestorePurchasesButton\nwait 1\nclick SelectCharacterButton\nwait 1\ndrag 200 960 420 960\nwait 3\nclick BuyButton\nwait 1\nclick BuyButton\nwait 1\n", prefs);

        Assert.Equal("", run.Error);
        Assert.True(run.InOrder("text RestorePurchaseStatus: Please wait...", "text RestorePurchaseStatus: Done!", "text CharacterName: Fox",
            "text PurchaseStatusText: Please Wait...", "text PurchaseStatusText: Purchase Failed!", "text PurchaseStatusText: Please Wait...",
            "text PurchaseStatusText: Purchase Failed!"), run.Out);
        // Both Buy clicks reach the store with the Fox product, and each answer is a failure.
        Assert.Equal(2, run.Lines.FindAll(l => l.StartsWith("store ") && l.EndsWith(".fox")).Count);
        // No key ending in _unlocked was ever written to the prefs file.
        Assert.DoesNotContain("_unlocked", System.IO.File.ReadAllText(prefs));
    }

    [Fact]
    public void TheGiftBoxSpendsTwoHundredCoinsOnALockedCharacterAndPlaysWithIt()
    {
        string prefs = GameRun.NewPrefs("ShowTutorial", "no");
        // The 9 seconds cover the whole reveal before the box is clicked again and play begins.
        GameRun run = GameRun.Start("wait 7\nclick SelectCharacterButton\nwait 1\nclick OpenGiftBoxButton\nwait 1\nclick OpenBoxButton\nwait 9\nclick OpenBoxButton\nwait 1\nclick PlayButton\nwait 2\n", prefs);

        Assert.Equal("", run.Error);
        // Substring(20) drops the prefix "text CharacterName: ", which is 5 plus 15 characters;
        // the first name other than Bunny is the one won.
        string won = run.Lines.Find(l => l.StartsWith("text CharacterName: ") && l != "text CharacterName: Bunny").Substring(20);
        Assert.Contains(won, new[] { "Fox", "Panda", "Penguin" });
        // The coins text shows 199 and later 0, so the default prefs hold 200 coins.
        Assert.True(run.InOrder("sound SpendCoinSound", "text CoinsText: 199", "text CoinsText: 0"), run.Out);
        Assert.True(run.InOrder("sound SpendCoinSound", "text CharacterName: " + won, "sound FireworksSound", "sound ButtonTapSound", "scene Menu", "sound BrickPopSound"), run.Out);
        Assert.Single(run.Lines.FindAll(l => l == "sound SpendCoinSound"));
        Assert.Equal("yes", GameRun.Prefs(prefs, won + "_unlocked"));
        Assert.Equal(won, GameRun.Prefs(prefs, "CurrentCharacter"));
        Assert.Equal("0", GameRun.Prefs(prefs, "Coins"));
    }

    [Fact]
    public void AGiftBoxClosedAsItsGiftIsNamedOpensAgain()
    {
        string prefs = GameRun.NewPrefs("ShowTutorial", "no", "Coins", "400");
        // 400 coins pay for two boxes; closing at 4.65 seconds, as the gift is named, does not
        // stop the second box from spending again.
        GameRun run = GameRun.Start("wait 7\nclick SelectCharacterButton\nwait 1\nclick OpenGiftBoxButton\nwait 1\nclick OpenBoxButton\nwait 4.65\nclick CloseGiftBoxButton\nwait 1\nclick OpenGiftBoxButton\nwait 1\nclick OpenBoxButton\nwait 6\n", prefs);

        Assert.Equal("", run.Error);
        Assert.Equal(2, run.Lines.FindAll(l => l == "sound SpendCoinSound").Count);
        Assert.Equal("0", GameRun.Prefs(prefs, "Coins"));
    }
}
