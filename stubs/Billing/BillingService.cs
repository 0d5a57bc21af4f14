// Stand-in for the store's billing service behind EG_OpenIAB (billing is not rebuilt): it gives no
// prices and answers every purchase unpaid. Only a test's own call may make the next one succeed.
using System;

namespace Billing
{
	public static class BillingService
	{
		static bool approveNext;

		/// <summary>The store's price text for a product; this store has none.</summary>
		public static string GetPrice(string sku) { return string.Empty; }

		/// <summary>Asks the store to buy a product; it answers with the product and whether it was paid.</summary>
		public static void Purchase(string sku, Action<string, bool> finished)
		{
			bool paid = approveNext;
			approveNext = false;
			finished(sku, paid);
		}

		/// <summary>For a test alone: the next purchase is paid.</summary>
		public static void ApproveNextPurchaseForTest() { approveNext = true; }
	}
}
