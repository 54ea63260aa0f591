/*
 * Checks character rules inside the shared world. Gifts are drawn only from characters that are
 * locked and can be won; this is tested on a session of its own, built from four bare objects, so
 * the shared one is untouched. Then a store set to answer paid is used to buy the character
 * centred in the carousel, and the test checks that the character unlocks and its reveal plays
 * before the return button comes back.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[Collection("World")]
public class CharacterRulesTests
{
    public CharacterRulesTests()
    {
        World.Menu();
    }

    [Fact]
    public void GiftsComeOnlyFromLockedCharactersThatCanBeWon()
    {
        // A session of its own, with four characters of which the last is purchase-only.
        SessionManager world = SessionManager.current;
        // The object stays inactive while its fields are set, so the session starts up only once
        // the prefab lists are in place; current is cleared around that start and put back, so the
        // shared session is the one the other tests keep using.
        SessionManager.current = null;
        GameObject go = new GameObject("Session");
        go.SetActive(false);
        SessionManager session = go.AddComponent<SessionManager>();
        session.CharacterPrefabs = new[] { new GameObject("GiftA"), new GameObject("GiftB"), new GameObject("GiftC"), new GameObject("GiftD") };
        session.PurchaseOnlyCharacters = new[] { session.CharacterPrefabs[3] };
        go.SetActive(true);
        SessionManager.current = world;

        // The first prefab is unlocked and selected from the start.
        Assert.True(session.IsCharacterUnLocked("GiftA"));
        Assert.Equal("GiftA", session.CurrentCharacter);
        session.Coins = 199;
        Assert.False(session.CanUnlockFreeGift());
        // 200 coins is the threshold: 199 is refused and 200 is allowed.
        session.Coins = 200;
        Assert.True(session.CanUnlockFreeGift());
        // GiftA is already unlocked and GiftD is purchase-only, so twenty draws may only give
        // GiftB or GiftC.
        for (int i = 0; i < 20; i++)
            Assert.Contains(session.GetRandomGiftCharacter().name, new[] { "GiftB", "GiftC" });

        int bought = session.CharactersBought;
        session.OnCharacterUnlock("GiftB");
        // Once GiftB is unlocked, GiftC is the only possible draw.
        Assert.Equal("GiftC", session.GetRandomGiftCharacter().name);
        Assert.False(session.AllGiftsUnlocked());
        session.OnCharacterPurchased("GiftC");
        Assert.Equal(bought + 1, session.CharactersBought);
        Assert.True(session.AllGiftsUnlocked());
        // With no gift left, even 200 coins no longer allow a free gift.
        Assert.False(session.CanUnlockFreeGift());
        Assert.False(session.IsCharacterUnLocked("GiftD"));
        // A name that matches no prefab falls back to the first one.
        Assert.Equal("GiftA", session.GetCharacterPrefab("Nobody").name);
    }

    [Fact]
    public void AStoreThatAnswersPaidUnlocksTheCharacterWithTheReveal()
    {
        UIManager.current.GameStatus = UIManager.GameStatuses.Menu;
        UIManager.current.OpenCharacterSelection();
        Transform slider = CharacterSelection.current._slider;
        // Moving the slider by minus Fox's local x puts Fox at the centre, so Fox is the character
        // the buy button targets.
        slider.localPosition = new Vector3(-slider.Find("Fox").localPosition.x, slider.localPosition.y, slider.localPosition.z);
        World.Frames(1);
        string product = ShopManager.current.GetProductId("Fox");
        Assert.EndsWith(".fox", product);
        // The product id ends in the lower-case name without spaces, so Big Panda gives bigpanda
        // in place of fox.
        Assert.Equal(product.Replace("fox", "bigpanda"), ShopManager.current.GetProductId("Big Panda"));
        UnityPurchasing.AnswerPaid = true;
        try
        {
            CharacterSelection.current.OnBuyClick();
            Assert.True(ShopManager.current.PurchaseInProgress);
            World.Frames(5);
        }
        finally
        {
            // Reset even if the test fails, so other tests keep a store that answers unpaid.
            UnityPurchasing.AnswerPaid = false;
        }
        Assert.False(ShopManager.current.PurchaseInProgress);
        Assert.True(SessionManager.current.IsCharacterUnLocked("Fox"));
        Transform fox = slider.Find("Fox");
        Assert.Equal("Pops", fox.tag);
        Assert.NotNull(fox.Find("Model"));
        Assert.False(CharacterSelection.current.ReturnButton.activeSelf);
        // The return button stays hidden until the reveal is over, for up to 2000 frames.
        Assert.True(World.FramesUntil(() => CharacterSelection.current.ReturnButton.activeSelf, 2000));
        Assert.True(CharacterSelection.current.PlayButton.activeSelf);
        UIManager.current.CloseCharacterSelection();
    }
}
