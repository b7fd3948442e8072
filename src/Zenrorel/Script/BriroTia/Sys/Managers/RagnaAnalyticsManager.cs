/*
 * Forwards analytics events and revenue to each injected IAnalyticsTarget in list order. The
 * four-argument LogEvent builds a property dictionary from its optional parts and delegates to the
 * dictionary overload.
 */
using System.Collections.Generic;
using Zendenor;
using Zendenor.Analytics;
using Zenject;

namespace BriroTia
{
    public class RagnaAnalyticsManager : IAnalyticsManager
    {
        [Inject]
        private List<IAnalyticsTarget> targets;

        public void LogEvent(string eventName, IDictionary<string, object> properties = null)
        {
            foreach (var target in targets)
            {
                // A null properties argument becomes a new empty dictionary for each target, so
                // targets never receive null.
                target.LogEvent(eventName, properties ?? new Dictionary<string, object>());
            }
        }

        public void LogEvent(string eventName, string label, int level, string itemId)
        {
            var properties = new Dictionary<string, object>();
            if (!string.IsNullOrEmpty(label))
            {
                properties.Add("Label", label);
            }
            // A level of -1 means no level. For example, label "shop", level -1 and an empty
            // itemId give only Label=shop.
            if (level != -1)
            {
                properties.Add("Level", level);
            }
            if (!string.IsNullOrEmpty(itemId))
            {
                properties.Add("ItemId", itemId);
            }
            LogEvent(eventName, properties);
        }

        public void LogRevenue(string productId, decimal price, string currency, string receipt, string signature)
        {
            // Revenue data is passed to every target unchanged.
            foreach (var target in targets)
            {
                target.LogRevenue(productId, price, currency, receipt, signature);
            }
        }
    }
}
