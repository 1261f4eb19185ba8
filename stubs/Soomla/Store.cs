// Stand-in for the Soomla store: the catalogue types, the store's start and the inventory of
// item balances. Nothing here sells: no purchase is ever paid.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualGood[] GetGoods ();
		VirtualCategory[] GetCategories ();
	}

	public class PurchaseWithMarket
	{
		public string productId;
		public double price;

		public PurchaseWithMarket (string productId, double price) { this.productId = productId; this.price = price; }
	}

	public class VirtualItem
	{
		public string Name, Description, ItemId;

		public VirtualItem (string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency (string name, string description, string itemId) : base (name, description, itemId) { }
	}

	public class VirtualCurrencyPack : VirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;
		public PurchaseWithMarket Purchase;

		public VirtualCurrencyPack (string name, string description, string itemId, int amount, string currencyItemId, PurchaseWithMarket purchase)
			: base (name, description, itemId)
		{
			CurrencyAmount = amount;
			CurrencyItemId = currencyItemId;
			Purchase = purchase;
		}
	}

	public class VirtualGood : VirtualItem
	{
		public PurchaseWithMarket Purchase;

		public VirtualGood (string name, string description, string itemId, PurchaseWithMarket purchase) : base (name, description, itemId) { Purchase = purchase; }
	}

	/// <summary>A good that can be bought again and again.</summary>
	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG (string name, string description, string itemId, PurchaseWithMarket purchase) : base (name, description, itemId, purchase) { }
	}

	/// <summary>A good that stays owned once bought.</summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG (string name, string description, string itemId, PurchaseWithMarket purchase) : base (name, description, itemId, purchase) { }
	}

	public class VirtualCategory
	{
		public string Name;
		public List<string> GoodItemIds;

		public VirtualCategory (string name, List<string> goodItemIds) { Name = name; GoodItemIds = goodItemIds; }
	}

	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized;
	}

	public static class SoomlaStore
	{
		public static bool Initialized { get; private set; }
		/// <summary>The catalogue the store was started with, by item id.</summary>
		public static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem> ();
		public static VirtualCategory[] categories = new VirtualCategory[0];

		public static bool Initialize (IStoreAssets assets)
		{
			items.Clear ();
			foreach (VirtualItem item in assets.GetCurrencies ()) items[item.ItemId] = item;
			foreach (VirtualItem item in assets.GetCurrencyPacks ()) items[item.ItemId] = item;
			foreach (VirtualItem item in assets.GetGoods ()) items[item.ItemId] = item;
			categories = assets.GetCategories ();
			Initialized = true;
			if (StoreEvents.OnSoomlaStoreInitialized != null) StoreEvents.OnSoomlaStoreInitialized ();
			return true;
		}

		internal static void reset ()
		{
			Initialized = false;
			items.Clear ();
			categories = new VirtualCategory[0];
			StoreEvents.OnSoomlaStoreInitialized = null;
			StoreInventory.balances.Clear ();
		}
	}

	public static class StoreInventory
	{
		internal static readonly Dictionary<string, int> balances = new Dictionary<string, int> ();

		/// <summary>
		/// Any id is credited, even one not in the catalogue, unlike Soomla, which throws
		/// VirtualItemNotFoundException for an item id it does not know.
		/// </summary>
		public static void GiveItem (string itemId, int amount)
		{
			balances[itemId] = GetItemBalance (itemId) + amount;
		}

		public static int GetItemBalance (string itemId) { return balances.TryGetValue (itemId, out int b) ? b : 0; }
	}
}
