/// <summary>
/// How a rewarded video ended; only Completed pays the reward.
/// </summary>
public enum RewardVideoResults
{
    Completed,
    Skipped,
    Failed
}
