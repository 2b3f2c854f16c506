using Soomla.Store;

/// <summary>
/// The store's assets: the one product, the lifetime purchase that unlocks every bus.
/// </summary>
public class SoomlaIAPScript : IStoreAssets
{
	public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads_lifetime";
}
