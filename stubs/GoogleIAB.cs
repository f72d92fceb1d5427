// Stand-in for the store's billing plug-in. With no store here, every purchase answers unpaid.
using System;

public class GooglePurchase {
}

public static class GoogleIAB {
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;

	public static void purchaseProduct(string sku) {
		if (purchaseFailedEvent != null)
			purchaseFailedEvent("unpaid: " + sku, 1);
	}
}
