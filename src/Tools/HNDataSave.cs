/*
 * Reads and writes typed values in PlayerPrefs and saves to disk after every write; missing keys
 * read as empty string, 0, false or, for floats, 1. Bools are stored as ints and int arrays as
 * comma-joined strings.
 */
using System;
using UnityEngine;

namespace Tools
{
    /// <summary>
    /// 本地数据保存 (kept in PlayerPrefs)
    /// </summary>
    public class HNDataSave : HNSingleton<HNDataSave>
    {
        public string GetString(string key)
        {
            return PlayerPrefs.GetString(key, string.Empty);
        }

        public void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        public int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key, 0);
        }

        public void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// An unset value reads as 1: the floats kept are volumes, full by default.
        /// </summary>
        public float GetFloat(string key)
        {
            return PlayerPrefs.GetFloat(key, 1f);
        }

        public void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
            PlayerPrefs.Save();
        }

        public bool GetBool(string key)
        {
            // Any nonzero stored int reads as true.
            return PlayerPrefs.GetInt(key, 0) != 0;
        }

        public void SetBool(string key, bool value)
        {
            SetInt(key, value ? 1 : 0);
        }

        public int[] GetIntArray(string key)
        {
            string text = GetString(key);
            if (string.IsNullOrEmpty(text))
            {
                // An unset key and an empty saved array both read as a zero-length array.
                return new int[0];
            }
            string[] parts = text.Split(',');
            int[] values = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                // A part that does not parse becomes 0: "3,x,5" reads as [3, 0, 5].
                int.TryParse(parts[i], out values[i]);
            }
            return values;
        }

        public void SetIntArray(string key, int[] values)
        {
            // null is saved as an empty string, which GetIntArray reads back as an empty array.
            SetString(key, values == null ? string.Empty : string.Join(",", values));
        }
    }
}
