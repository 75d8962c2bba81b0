// Stand-in for the GameAnalytics library (outside code, not rebuilt): records design and business events.
using System.Collections.Generic;
using System.Globalization;

public static class GA
{
    // Every event sent, in order, e.g. "design BuyItem:MagnetPowerUp", "design game:meanCoins 12.5", "business Purchase:FirstCoinsPack USD 1".
    public static readonly List<string> Events = new List<string>();
    public static readonly Api API = new Api();

    public class Api
    {
        public readonly DesignEvents Design = new DesignEvents();
        public readonly BusinessEvents Business = new BusinessEvents();
    }

    public class DesignEvents
    {
        public void NewEvent(string eventName) => Events.Add("design " + eventName);
        public void NewEvent(string eventName, float eventValue) => Events.Add("design " + eventName + " " + eventValue.ToString(CultureInfo.InvariantCulture));
    }

    public class BusinessEvents
    {
        public void NewEvent(string eventName, string currency, long amount) => Events.Add("business " + eventName + " " + currency + " " + amount);
    }
}
