/*
 * Raises a static release event so every handler subscribed to it runs when Release is called.
 */
using UnityEngine;

namespace Forest
{
    public class SingletonManager
    {
        public delegate void ReleaseSinglon();
        public static event ReleaseSinglon release;
      public  static void Release()
        {
            if (release != null)
            {
                release();
            }

        }
    } 
}
