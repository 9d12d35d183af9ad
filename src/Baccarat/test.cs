/*
 * Two seconds after the component starts, switches Unity's quality level to the one named "Simple"
 * if it exists, applying expensive changes. It then sets antialiasing to 8 samples whether or not
 * that level was found.
 */
using System;
using UnityEngine;
using DG.Tweening;


namespace Baccarat
{
    public class test : MonoBehaviour
    {
        public Transform tf;
        private void Start()
        {
            Invoke("hello", 2f);
        }
        private void hello()
        {
            string[] qualityNames = QualitySettings.names;
            for (int i = 0; i < qualityNames.Length; ++i)
            {
                if (string.Equals(qualityNames[i], "Simple"))
                {
                    QualitySettings.SetQualityLevel(i, true);
                    break;
                }
            }
            QualitySettings.antiAliasing = 8;
        }
    }
}
