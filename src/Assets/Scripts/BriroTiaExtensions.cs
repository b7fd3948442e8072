/*
 * Small helpers shared across the game: localisation and format shortcuts, invariant-culture text
 * for numbers and durations, a lookup of a tagged child, conversion of building and minion stats
 * into ProjectileStatsVO, and binding a string stream to a RagnaUIText.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UniRx;
using UnityEngine;

namespace BriroTia
{
    public static class BriroTiaExtensions
    {
        public static string ToLocalizedString(this string key)
        {
            return Language.Get(key);
        }

        public static string Format(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        public static string ToFormattedPrice(this int value)
        {
            // "N0" under the invariant culture groups thousands with commas and shows no decimals:
            // 1234567 becomes "1,234,567".
            return value.ToString("N0", CultureInfo.InvariantCulture);
        }

        public static string ToSignedString(this int value)
        {
            // Only positive values get a "+"; 0 stays "0", and -5 already carries its minus.
            return value > 0 ? "+" + value : value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToSignedString(this float value, int decimals)
        {
            // '#' drops trailing zeros: 2.5 with 2 decimals prints "+2.5", and 3.14159 prints
            // "+3.14".
            string text = Math.Round(value, decimals).ToString("0." + new string('#', decimals), CultureInfo.InvariantCulture);
            return value > 0f ? "+" + text : text;
        }

        public static string ToTimeString(this int seconds, bool allUnits = true)
        {
            // Negative seconds count as 0.
            TimeSpan time = TimeSpan.FromSeconds(Math.Max(0, seconds));
            // Days are truncated TotalDays so that counts beyond a month are kept; hours, minutes
            // and seconds are the remainders.
            int[] values = { (int)time.TotalDays, time.Hours, time.Minutes, time.Seconds };
            string[] units = { "d", "h", "m", "s" };
            List<string> parts = new List<string>();
            // Without allUnits only the first two non-zero units are kept: 90061 s gives "1d 1h",
            // and 3605 s gives "1h 5s" because zero units are skipped rather than counted.
            for (int i = 0; i < values.Length && (allUnits || parts.Count < 2); i++)
            {
                if (values[i] > 0)
                {
                    parts.Add(values[i] + units[i]);
                }
            }
            // 0 or negative input gives "0s".
            return parts.Count == 0 ? "0s" : string.Join(" ", parts);
        }

        public static T FindComponentInChildWithTag<T>(this GameObject parent, string tag) where T : Component
        {
            // The search includes inactive children and the parent itself, in hierarchy order. It
            // returns T from the first tagged transform, or null if that transform lacks T.
            foreach (Transform child in parent.GetComponentsInChildren<Transform>(true))
            {
                if (child.CompareTag(tag))
                {
                    return child.GetComponent<T>();
                }
            }
            return null;
        }

        public static ProjectileStatsVO ToProjectileStatsVO(this BuildingVO building)
        {
            BuildingTemplateVO template = building.BuildingTemplate;
            return new ProjectileStatsVO(template.Projectile, template.AttackType, building.AttackRate, building.AttackDelay, building.AttackValue,
                building.ProjectileSpeed, building.AOERange, building.AOEMultiplier, building.NumberOfProjectilesByEmission);
        }

        public static ProjectileStatsVO ToProjectileStatsVO(this MinionVO minion, int level, bool withoutAOE, bool singleProjectile)
        {
            MinionLevelVO stats = minion.Levels[level];
            // level indexes Levels directly. withoutAOE swaps in an empty range list and a zero
            // multiplier, and singleProjectile forces one projectile per emission.
            return new ProjectileStatsVO(minion.Projectile, minion.AttackType, stats.AttackRate, stats.AttackDelay, stats.AttackValue, stats.ProjectileSpeed,
                withoutAOE ? new List<float>() : stats.AOERange, withoutAOE ? 0f : stats.AOEMultiplier, singleProjectile ? 1 : stats.NumberOfProjectilesByEmission);
        }

        public static IDisposable SubscribeToRagnaUIText(this UniRx.IObservable<string> source, RagnaUIText text)
        {
            // The text follows the stream until the returned subscription is disposed.
            return source.Subscribe(value => text.text = value);
        }
    }
}
