/// <summary>
/// StoreKit transaction error codes numbered from zero, with SKErrorNone at eight meaning no error.
/// </summary>
public enum IOSTransactionErrorCode {
	SKErrorUnknown				= 0,
	SKErrorClientInvalid		= 1,
	SKErrorPaymentCancelled		= 2,
	SKErrorPaymentInvalid		= 3,
	SKErrorPaymentNotAllowed	= 4,
	SKErrorStoreProductNotAvailable = 5,
	SKErrorPaymentNoPurchasesToRestore = 6,
	SKErrorPaymentServiceNotInitialized = 7,
	SKErrorNone					= 8
}
