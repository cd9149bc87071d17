/*
 * Maps experience points to rank names through a descending chain of thresholds; GetCurrentRank
 * applies it to the experience stored in PlayerPrefs.
 */
using UnityEngine;

public static class Rank
{
    public static string GetCurrentRank()
    {
        return GetRankForExp(PlayerPrefs.GetInt("Experience"));
    }

    public static string GetRankForExp(int exp)
    {
        // Each bound is exclusive: exactly 56000 fails this check and gives Sergeant Major I, and
        // 1000 or less, including zero and negative values, gives Private I.
        if (exp > 56000)
        {
            return "Sergeant Major II";
        }
        if (exp > 42000)
        {
            return "Sergeant Major I";
        }
        if (exp > 32000)
        {
            return "Master Sergeant II";
        }
        if (exp > 26000)
        {
            return "Master Sergeant I";
        }
        if (exp > 18000)
        {
            return "Sergeant II";
        }
        if (exp > 12000)
        {
            return "Sergeant I";
        }
        if (exp > 8000)
        {
            return "Corporal II";
        }
        if (exp > 5000)
        {
            return "Corporal I";
        }
        if (exp > 3000)
        {
            return "Private First Class II";
        }
        if (exp > 2000)
        {
            return "Private First Class I";
        }
        if (exp > 1000)
        {
            return "Private II";
        }
        if (exp <= 1000)
        {
            return "Private I";
        }
        return "Prestige I";
    }
}
