/*
 * Hides every multiplier effect by deactivating each direct child of this object; the object
 * itself stays active.
 */
namespace HundredBeef
{
    /// <summary>
    /// 倍数特效
    /// </summary>
    public class BeiShuMode : SingletonMono<BeiShuMode>
    {
        public void StopBeiShuEff()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
