/*
 * Defines the store catalogue handed to the Soomla store through IStoreAssets: one currency, three
 * market-priced packs of that currency, three goods and one category. Each getter builds a new
 * array from the static fields, but the arrays hold the same shared item objects. Packs point to
 * the currency, and the category points to goods, by item ID string rather than by object. Those
 * ID constants must therefore match across fields.
 */
using System.Collections.Generic;
using Soomla.Store;

public class SoomlaAssets : IStoreAssets
{
	/// <summary>
	/// Catalogue version reported to the store; it is fixed at 0 here.
	/// </summary>
	public int GetVersion() {
		return 0;
	}

	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{CURRENCY_BUCKS};
	}

	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{BUCKS1500,BUCKS5000,BUCKS10000};
	}

	public VirtualGood[] GetGoods() {
		// Every good listed here should also appear by item ID in GENERAL_CATEGORY, which is built
		// separately below.
		return new VirtualGood[]{ITEM_1,BONUSLEVEL,SUPPORTDEV};
	}

	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{GENERAL_CATEGORY};
	}

	/// <summary>
	/// The three packs name this ID as their currency, which ties each pack to CURRENCY_BUCKS.
	/// </summary>
	public const string CURRENCY_BUCKS_ITEM_ID = "currency_bucks";
	public static VirtualCurrency CURRENCY_BUCKS = new VirtualCurrency(
		"Bucks", 
		"", 
		CURRENCY_BUCKS_ITEM_ID
	);

	public const string BUCKS1500_ITEM_ID = "bucks1500";
	public const string BUCKS1500_PRODUCT_ID = "com.my.game.packs.bag_of_coins";
	/// <summary>
	/// Arguments in order: display name, description, the pack's own item ID, amount granted
	/// (1500), currency item ID, then a market purchase with its product ID and price 1.99.
	/// </summary>
	public static VirtualCurrencyPack BUCKS1500 = new VirtualCurrencyPack(
		"1500 Bucks", 
		"A chest of 1500 bucks for purchasing upgrades and customizations.", 
		BUCKS1500_ITEM_ID, 
		1500, 
		CURRENCY_BUCKS_ITEM_ID, 
		new PurchaseWithMarket(BUCKS1500_PRODUCT_ID, 1.99)
	);

	public const string BUCKS5000_ITEM_ID = "bucks5000";
	public const string BUCKS5000_PRODUCT_ID = "bucks5000";
	public static VirtualCurrencyPack BUCKS5000 = new VirtualCurrencyPack(
		"5000 Bucks", 
		"A chest of 5000 bucks for purchasing upgrades and customizations.", 
		BUCKS5000_ITEM_ID, 
		5000, 
		CURRENCY_BUCKS_ITEM_ID, 
		new PurchaseWithMarket(BUCKS5000_PRODUCT_ID, 2.99)
	);

	public const string BUCKS10000_ITEM_ID = "bucks10000";
	public const string BUCKS10000_PRODUCT_ID = "bucks10000";
	public static VirtualCurrencyPack BUCKS10000 = new VirtualCurrencyPack(
		"10,000 Bucks", 
		"A chest of 10,000 bucks for purchasing upgrades and customizations.", 
		BUCKS10000_ITEM_ID, 
		10000, 
		CURRENCY_BUCKS_ITEM_ID, 
		new PurchaseWithMarket(BUCKS10000_PRODUCT_ID, 3.99)
	);

	public const string ITEM_1_ITEM_ID = "item_1";
	public const string ITEM_1_PRODUCT_ID = "productId";
	/// <summary>
	/// A SingleUseVG can be bought repeatedly, whereas BONUSLEVEL below is a LifetimeVG, owned once
	/// bought.
	/// </summary>
	public static VirtualGood ITEM_1 = new SingleUseVG(
		"Virtual Good Name", 
		"Virtual Good Description", 
		ITEM_1_ITEM_ID, 
		new PurchaseWithMarket(ITEM_1_PRODUCT_ID, 0.99)
	);

	public const string BONUSLEVEL_ITEM_ID = "bonuslevel";
	public const string BONUSLEVEL_PRODUCT_ID = "bonuslevel";
	public static VirtualGood BONUSLEVEL = new LifetimeVG(
		"Unlock Bonus Level", 
		"Unlock the near never ending bonus level 73.", 
		BONUSLEVEL_ITEM_ID, 
		new PurchaseWithMarket(BONUSLEVEL_PRODUCT_ID, 2.99)
	);

	public const string SUPPORTDEV_ITEM_ID = "supportdev";
	public const string SUPPORTDEV_PRODUCT_ID = "supportdev";
	public static VirtualGood SUPPORTDEV = new SingleUseVG(
		"Support Future Development", 
		"Support development of future content such as levels and customizations", 
		SUPPORTDEV_ITEM_ID, 
		new PurchaseWithMarket(SUPPORTDEV_PRODUCT_ID, 1.99)
	);

	/// <summary>
	/// The category holds item ID strings, not the good objects, so renaming an ID constant updates
	/// it, but a good added to GetGoods must be added here by hand.
	/// </summary>
	public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
		"General", new List<string>(new string[] {ITEM_1_ITEM_ID,BONUSLEVEL_ITEM_ID,SUPPORTDEV_ITEM_ID})
	);
}
