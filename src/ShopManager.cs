/*
 * Wraps Unity IAP for buying character unlocks: Init registers one non-consumable product per
 * character prefab and starts store setup, and the store answers through OnInitialized or
 * OnInitializeFailed. Purchase and RestorePurchases run coroutines that call Init if needed and
 * wait for _isShopReady before they touch the controller or the Apple extension. ProcessPurchase
 * turns the bought product ID back into a prefab name and reports it to SessionManager and
 * CharacterSelection. PurchaseInProgress stays set from Purchase until a success or failure
 * callback clears it, so purchases never overlap.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using System.Collections;
using System;

public class ShopManager : MonoBehaviour, IStoreListener
{

	IStoreController m_Controller;
	/// <summary>
	/// Set as soon as Init has asked the store to initialize, so later calls return early while the
	/// store is still pending.
	/// </summary>
	bool _isInit = false;
	/// <summary>
	/// Once set, Purchase reports failure at once instead of starting a coroutine.
	/// </summary>
	bool _isInitFailed = false;
	public static ShopManager current;
	public bool PurchaseInProgress = false;
	/// <summary>
	/// Set only in OnInitialized; the purchase and restore coroutines poll it every frame.
	/// </summary>
	public bool _isShopReady = false;
	/// <summary>
	/// Set when initialization ends either way, success or failure.
	/// </summary>
	public bool _isLoaded = false;
	private IAppleExtensions m_AppleExtensions;
	private string _prefix = "com.elreno.hoppypops.";

	void Awake ()
	{
		if (current == null) {
			current = this;
			DontDestroyOnLoad (this);
		} else {
			Destroy (this.gameObject);
		}
	}

    public void Init ()
	{
		if (_isInit) {
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		// Along with Google Play and the iOS stores.
		builder.Configure<IGooglePlayConfiguration> ().SetPublicKey (GameSettings.Google_Public_Key);

		// Starts at 1, so the prefab at index 0 gets no product.
		for (int i = 1; i < SessionManager.current.CharacterPrefabs.Length; i++) {
			builder.AddProduct (GetProductId (SessionManager.current.CharacterPrefabs [i].name), ProductType.NonConsumable);

		}
			
		UnityPurchasing.Initialize (this, builder);
		_isInit = true;
	}

	public string GetProductId (string _name)
	{
		// Spaces are removed and letters lowercased, so a prefab named "Blue Bunny" becomes
		// _prefix followed by "bluebunny".
		return _prefix + _name.Replace (" ", string.Empty).ToLower ();
	}

	public void Purchase (string product)
	{
		if (_isInitFailed) {
			CharacterSelection.current.OnPurchaseFailed ();
			return;
		}
		// A second request while one is pending is ignored without any callback.
		if (PurchaseInProgress) {
			return;
		}
		PurchaseInProgress = true;
		StartCoroutine (_Purchase (GetProductId (product)));
	}

	IEnumerator _Purchase (string product)
	{
		if (!_isInit) {
			Init ();
		}

		// Only OnInitialized sets this flag, so the coroutine yields each frame until that
		// callback has run.
		while (!_isShopReady) {
			yield return null;
		}

		m_Controller.InitiatePurchase (product);
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		m_AppleExtensions = extensions.GetExtension<IAppleExtensions> ();

		m_Controller = controller;

		// Deferred purchases are only logged; PurchaseInProgress stays set until the store reports
		// the final result.
		m_AppleExtensions.RegisterPurchaseDeferredListener (OnDeferred);

		Debug.Log ("Available items:");

		foreach (Product item in controller.products.all) {
			if (item.availableToPurchase) {
				Debug.Log (string.Join (" - ",
					new [] {
						item.metadata.localizedTitle,
						item.metadata.localizedDescription,
						item.metadata.isoCurrencyCode,
						item.metadata.localizedPrice.ToString (),
						item.metadata.localizedPriceString
					}));
			}
		}
		_isShopReady = true;
		_isLoaded = true;
	}

	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e)
	{
		PurchaseInProgress = false;

		string itemName = e.purchasedProduct.definition.id;

		// Reverses GetProductId over the same prefab range: a matching ID is replaced by the
		// prefab's name, and an ID with no match passes through unchanged.
		for (int i = 1; i < SessionManager.current.CharacterPrefabs.Length; i++) {
			if (GetProductId (SessionManager.current.CharacterPrefabs [i].name) == itemName) {
				itemName = SessionManager.current.CharacterPrefabs [i].name;

			}

		}

		SessionManager.current.OnCharacterPurchased (itemName);
		if (CharacterSelection.current != null) {
			CharacterSelection.current.OnPurchaseSuccess (itemName);
		}
		// Complete tells Unity IAP the purchase is fully handled and need not be delivered again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product item, PurchaseFailureReason r)
	{
		CharacterSelection.current.OnPurchaseFailed ();
		PurchaseInProgress = false;
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
		_isInitFailed = true;
		CharacterSelection.current.OnPurchaseFailed ();
		Debug.Log ("Billing failed to initialize!");
		switch (error) {
		case InitializationFailureReason.AppNotKnown:
			Debug.LogError ("Is your App correctly uploaded on the relevant publisher console?");
			break;
		case InitializationFailureReason.PurchasingUnavailable:
			// Ask the user if billing is disabled in device settings.

			Debug.Log ("Billing disabled!");
			break;
		case InitializationFailureReason.NoProductsAvailable:
			// Developer configuration error; check product metadata.
			Debug.Log ("No products available for purchase!");
			break;
		}
		// _isLoaded is set here as well, while _isShopReady stays false.
		_isLoaded = true;
	}

	public void RestorePurchases ()
	{
		StartCoroutine (_RestorePurchases ());
	}

	IEnumerator _RestorePurchases ()
	{
		if (!_isInit) {
			Init ();
		}

		while (!_isShopReady) {
			yield return null;
		}

		// Restoring goes through the Apple extension; the result reaches the UI only when a
		// UIManager exists.
		m_AppleExtensions.RestoreTransactions ((bool result) => {
			if (UIManager.current != null) {
				UIManager.current.OnPurchaseRestored (result);
			}
		});
		yield return null;
	}

	private void OnTransactionsRestored (bool success)
	{
	}

	private void OnDeferred (Product item)
	{
		Debug.Log ("Purchase deferred: " + item.definition.id);
	}
}
