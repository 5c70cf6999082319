// Plain stand-in for the Chartboost SDK's ad locations and error codes.
namespace ChartboostSDK
{
    /// <summary>A named place in the game where an ad may be shown.</summary>
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum CBImpressionError
    {
        Internal,
        InternetUnavailable,
        NoAdFound,
        SessionNotStarted
    }
}
