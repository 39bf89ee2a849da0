// Stand-in for the Plugin.StoreReview package (not served): the app store's review prompt,
// printed and counted (Requests) instead of shown.
using System;

namespace Plugin.StoreReview
{
    public static class CrossStoreReview
    {
        public static StoreReviewImplementation Current { get; } = new StoreReviewImplementation();
    }

    public class StoreReviewImplementation
    {
        public int Requests { get; private set; }

        public void RequestReview(bool testMode)
        {
            Requests++;
            Console.WriteLine($"Store review requested (test mode: {testMode})");
        }
    }
}
