// Stand-in for Google Play In-App Review (Google.Play.Review, Google.Play.Common): the review flow completes at once without showing anything.
using UnityEngine;

namespace Google.Play.Common
{
    /// <summary>An operation of the Play plugins; the stand-in's operations are done when returned.</summary>
    public class PlayAsyncOperation<TResult, TError>
    {
        private readonly TResult result;

        internal PlayAsyncOperation(TResult result, TError error)
        {
            this.result = result;
            Error = error;
        }

        public bool IsDone => true;
        public bool IsSuccessful => true;
        public TError Error { get; }

        public TResult GetResult() => result;
    }

    public class VoidResult { }
}

namespace Google.Play.Review
{
    using Google.Play.Common;

    public enum ReviewErrorCode { NoError }

    public class PlayReviewInfo { }

    public class ReviewManager
    {
        public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewFlow()
        {
            Debug.Log("[PlayReview] review flow requested");
            return new PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode>(new PlayReviewInfo(), ReviewErrorCode.NoError);
        }

        public PlayAsyncOperation<VoidResult, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo reviewInfo)
        {
            Debug.Log("[PlayReview] review flow launched");
            return new PlayAsyncOperation<VoidResult, ReviewErrorCode>(new VoidResult(), ReviewErrorCode.NoError);
        }
    }
}
