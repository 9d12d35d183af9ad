/*
 * Shows or hides its object once at Start, depending on whether any FeatureType in Features is
 * open in FeatureConfig.
 */
using System.Collections.Generic;
using UnityEngine;
using ClientPlat;
using Tools;

namespace HallUI
{
    public class IconButtonItem : MonoBehaviour
    {
        public List<FeatureType> Features = new List<FeatureType>();
    	void Start ()
        {
            if (Check())
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }


    	}

        /// <summary>
        /// Skips duplicates and affects visibility only if called before Start, because Check runs
        /// only there.
        /// </summary>
        public void AddFeature(FeatureType type)
        {
            if (!Features.Contains(type))
            {
                Features.Add(type);
            }
        }

        /// <summary>
        /// Returns true on the first open feature; an empty list returns false, so the object is
        /// hidden.
        /// </summary>
        bool  Check()
        {
            for (int i = 0; i < Features.Count; i++)
            {
                FeatureType type = Features[i];
                if (HNSingleton<FeatureConfig>.Instance.FeatureIsOpen(type))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
