// Stand-in for the Soomla Store billing plug-in, not its code: no payment is ever taken here, so
// every item's balance is 0 and no purchase completes.
using System;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
	}

	public class PurchasableVirtualItem
	{
		public string ItemId { get; set; }
	}

	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
	}

	public static class SoomlaStore
	{
		public static bool Initialized { get; internal set; }

		public static void Initialize (IStoreAssets storeAssets)
		{
			Initialized = true;
			StoreEvents.OnSoomlaStoreInitialized?.Invoke ();
		}
	}

	public static class StoreInventory
	{
		public static int GetItemBalance (string itemId)
		{
			return 0;
		}

		public static void BuyItem (string itemId)
		{
			Console.WriteLine ("Store: " + itemId + " not bought (billing stand-in, no purchase completes)");
		}
	}
}
