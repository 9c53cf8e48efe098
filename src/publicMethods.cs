/*
 * Static helpers for the game: list shuffling and concatenation, a bounded random integer, a
 * seconds-based clock, and wrappers over PlayerPrefs. SaveEarnTime and CheckEarnTime share the
 * "LastEarnTimes" key, so the check measures time from the last save. Before any save, it measures
 * from the clock's epoch.
 */
using UnityEngine;
using System.Collections;

public class publicMethods {

    // 隨機陣列
    public static ArrayList RandomArray(ArrayList TmpAry)
    {
        ArrayList ResAry = new ArrayList();
        // Works on a copy so the caller's list keeps its items, since items are removed below.
        TmpAry = new ArrayList(TmpAry);
        for (int j = TmpAry.Count; j > 0; j--)
        {
            //值
            int max = TmpAry.Count;
            // The int overload excludes max, so the index is always valid and each element is
            // drawn exactly once.
            int RanIndex = UnityEngine.Random.Range(0, max);
            ResAry.Add(TmpAry[RanIndex]);
            TmpAry.RemoveAt(RanIndex);
        }

        return ResAry;
    }

    public static int getRandom(int min, int max)
    {
        // Integer Range excludes its upper bound, so results span min to max-1; for example,
        // min=3, max=7 gives 3 to 6, and min equal to max yields min.
        return min + Mathf.FloorToInt(UnityEngine.Random.Range(0, max - min));
    }

    // merge array
    public static ArrayList concat(ArrayList arr1, ArrayList arr2)
    {
        ArrayList resultArray = new ArrayList();
        int i = 0;
        for (i = 0; i < arr1.Count; i++)
        {
            resultArray.Add(arr1[i]);
        }
        for (i = 0; i < arr2.Count; i++)
        {
            resultArray.Add(arr2[i]);
        }
        return resultArray;
    }

    // get times
    public static int GetTimes()
    {
        // Whole seconds since a fixed local-time epoch; this is the clock that the earn-time check
        // uses.
        return (int)(System.DateTime.Now - new System.DateTime(2000, 1, 1)).TotalSeconds;
    }

    // save earn time
    public static void SaveEarnTime()
    {
        PlayerPrefs.SetInt("LastEarnTimes", GetTimes());
    }

    // get is check earn time
    public static bool CheckEarnTime()
    {
        int LastEarnTimes = PlayerPrefs.GetInt("LastEarnTimes");
        // A missing key reads as 0, and negative values are clamped to 0 as well.
        if (LastEarnTimes <= 0)
        {
            LastEarnTimes = 0;
        }
        if (GetTimes() - LastEarnTimes >= Constant.EarnTimes)
        {
            return true;
        }
        return false;
    }

    // read int prefs
    public static int ReadIntPrefs(string key, int defaultValue)
    {
        int value = PlayerPrefs.GetInt(key);
        // Zero and negative values count as unset, so a stored 0 still returns defaultValue.
        if (value <= 0)
        {
            return defaultValue;
        }
        return value;
    }

    // save int prefs
    public static void SaveIntPrefs(string Key, int Value)
    {
        PlayerPrefs.SetInt(Key, Value);
    }

    // read string prefs
    public static string ReadStringPrefs(string key, string defaultValue)
    {
        string value = PlayerPrefs.GetString(key);
        if (value == null || value.Equals(string.Empty))
        {
            return defaultValue;
        }
        return value;
    }

    // save string prefs
    public static void SaveStringPrefs(string Key, string Value)
    {
        PlayerPrefs.SetString(Key, Value);
    }

    // get unlock level
    public static int GetUnlockLevel(string Data)
    {
        if (Data != null && !Data.Equals(string.Empty))
        {
            int value = -1;
            string[] split = Data.Split('|');
            for (int i = 0; i < split.Length; i++)
            {
                // int.Parse throws on any piece that is not numeric.
                if (int.Parse(split[i]) > 0)
                {
                    // Keeps the last positive slot, offset by two; for example, "5|0|3" gives 4,
                    // and all non-positive entries give -1.
                    value = i + 2;
                }
            }
            return value;
        }
        return -1;
    }
}
