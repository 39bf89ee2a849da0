// Stand-in for the Plugin.StoreReview package (not served): the app store's review prompt,
// printed instead of shown.
using System;

namespace Plugin.StoreReview
{
    public static class CrossStoreReview
    {
        public static StoreReviewImplementation Current { get; } = new StoreReviewImplementation();
    }

    public class StoreReviewImplementation
    {
        public void RequestReview(bool testMode)
        {
            Console.WriteLine($"Store review requested (test mode: {testMode})");
        }
    }
}
