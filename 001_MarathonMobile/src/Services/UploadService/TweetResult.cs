/*
 * Outcome of a tweet attempt, with fixed values 0, 1 and 2.
 */
namespace Marathon.Mobile.Services.UploadService
{
    public enum TweetResult
    {
        Failed = 0,
        Success = 1,
        Unauthorized = 2
    }
}
