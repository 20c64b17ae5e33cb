/// <summary>
/// Purchase states numbered from zero: purchased, failed, deferred or restored.
/// </summary>
public enum InAppPurchaseState {
	Purchased = 0,
	Failed    = 1,
	Deferred  = 2,
	Restored  = 3,
}
