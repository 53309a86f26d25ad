/*
 * Declares the in-app purchase hooks of the Google Mobile Ads API. A custom purchase exposes its
 * product id and accepts one PurchaseResolutionType through RecordResolution. An
 * ICustomInAppPurchaseProcessor receives each such purchase to decide that outcome. The default
 * path divides the work differently: IsValidPurchase checks a product id,
 * ProcessCompletedInAppPurchase receives the finished result, and FinishPurchase on that result
 * closes it. AndroidPublicKey exposes a key string alongside these.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The purchase resolution.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Failure
        /// </summary>
        Failure,

        /// <summary>
        /// Success
        /// </summary>
        Success,

        /// <summary>
        /// Cancelled
        /// </summary>
        Cancelled,

        /// <summary>
        /// Invalid SKU
        /// </summary>
        InvalidProduct
    }

    /// <summary>
    /// A custom in-app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// The product Id in the custom in-app purchase (SKU).
        /// </summary>
        /// <value>The product Id.</value>
        string ProductId {
            // This is read-only: implementers supply the id, and callers cannot change it through
            // this interface.
            get;
        }

        /// <summary>
        /// Records the resolution of the purchase.
        /// </summary>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// A classifier for custom in-app purchases.
    /// A processor is responsible for deciding if an in-app Purchase is Valid.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the custom in-app purchase.
        /// </summary>
        /// <param name="purchase">The custom in-app purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    ///  An in-app purchase result.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// The product Id in the in-app purchase (SKU).
        /// </summary>
        /// <value>The product Id.</value>
        string ProductId { get; }

        /// <summary>
        /// Finish purchase.
        /// </summary>
        void FinishPurchase();
    }

    /// <summary>
    /// A default processor for completed in-app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the completed in-app purchase.
        /// </summary>
        /// <param name="result">Result of a completed in-app purchase.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        ///Determines whether a purchase is valid.
        /// </summary>
        /// <returns><c>true</c> if this instance is valid purchase the specified sku; otherwise, <c>false</c>.</returns>
        /// <param name="sku">Sku.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the Android public key.
        /// </summary>
        /// <value>The Android public key.</value>
        string AndroidPublicKey { get; }
    }
}
