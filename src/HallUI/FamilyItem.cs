/*
 * Plain data for one family notice, filled from parsed JSON and shown by a list row.
 */
using UnityEngine;
using Tools;
using UnityEngine.UI;
using MiniJSON;

namespace HallUI
{
    public class FamilyItem
    {
        public int ID = 0;
        public string ImaAddress = string.Empty;
        public string Title = string.Empty;
        public string Content = string.Empty;      
    }
}
