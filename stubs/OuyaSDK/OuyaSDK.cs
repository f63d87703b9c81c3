// Stand-in for the OUYA console SDK and its store: this is always the console, the store answers
// on the next frame, lists the purchases recorded, and answers every purchase unpaid unless a
// test's own call lets the next one succeed. No start, setting or input can.
using System.Collections.Generic;
using UnityEngine;

public static class OuyaSDK {

	public interface IMenuButtonUpListener {
		void OuyaMenuButtonUp();
	}

	public interface IGetReceiptsListener {
		void OuyaGetReceiptsOnSuccess(List<Receipt> receipts);
		void OuyaGetReceiptsOnFailure(int errorCode, string errorMessage);
		void OuyaGetReceiptsOnCancel();
	}

	public interface IPurchaseListener {
		void OuyaPurchaseOnSuccess(Product product);
		void OuyaPurchaseOnFailure(int errorCode, string errorMessage);
		void OuyaPurchaseOnCancel();
	}

	public class Purchasable {

		public readonly string productId;

		public Purchasable(string productId) {
			this.productId = productId;
		}
	}

	public class Product {
		public string identifier;
	}

	public class Receipt {

		public string identifier;

		public override string ToString() {
			return "Receipt " + identifier;
		}
	}

	static readonly List<IMenuButtonUpListener> _menuListeners = new List<IMenuButtonUpListener>();
	static readonly List<IGetReceiptsListener> _receiptListeners = new List<IGetReceiptsListener>();
	static readonly List<IPurchaseListener> _purchaseListeners = new List<IPurchaseListener>();
	static readonly List<string> _purchases = new List<string>();
	static bool _nextPurchasePaid;

	public static bool IsOUYA() {
		return true;
	}

	public static bool isIAPInitComplete() {
		return true;
	}

	public static void registerMenuButtonUpListener(IMenuButtonUpListener listener) {
		_menuListeners.Add(listener);
	}

	public static void unregisterMenuButtonUpListener(IMenuButtonUpListener listener) {
		_menuListeners.Remove(listener);
	}

	public static void registerGetReceiptsListener(IGetReceiptsListener listener) {
		_receiptListeners.Add(listener);
	}

	public static void unregisterGetReceiptsListener(IGetReceiptsListener listener) {
		_receiptListeners.Remove(listener);
	}

	public static void registerPurchaseListener(IPurchaseListener listener) {
		_purchaseListeners.Add(listener);
	}

	public static void unregisterPurchaseListener(IPurchaseListener listener) {
		_purchaseListeners.Remove(listener);
	}

	public static void requestReceiptList() {
		Engine.Later(() => {
			List<Receipt> receipts = _purchases.ConvertAll(id => new Receipt { identifier = id });
			foreach (IGetReceiptsListener listener in _receiptListeners.ToArray()) {
				listener.OuyaGetReceiptsOnSuccess(receipts);
			}
		});
	}

	public static void requestPurchase(Purchasable item) {
		bool paid = _nextPurchasePaid;
		_nextPurchasePaid = false;
		Engine.Later(() => {
			if (paid) {
				_purchases.Add(item.productId);
			}
			foreach (IPurchaseListener listener in _purchaseListeners.ToArray()) {
				if (paid) {
					listener.OuyaPurchaseOnSuccess(new Product { identifier = item.productId });
				} else {
					listener.OuyaPurchaseOnFailure(402, "unpaid");
				}
			}
		});
	}

	/// <summary>
	/// The console's menu button; the start raises it.
	/// </summary>
	public static void MenuButtonUp() {
		foreach (IMenuButtonUpListener listener in _menuListeners.ToArray()) {
			listener.OuyaMenuButtonUp();
		}
	}

	/// <summary>
	/// Lets the next purchase succeed; only the tests can call it.
	/// </summary>
	internal static void PayNextPurchase() {
		_nextPurchasePaid = true;
	}

	internal static void Reset() {
		_menuListeners.Clear();
		_receiptListeners.Clear();
		_purchaseListeners.Clear();
		_purchases.Clear();
		_nextPurchasePaid = false;
	}
}
