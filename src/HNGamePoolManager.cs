using PathologicalGames;
using Tools;

/// <summary>
/// 对象池管理
/// Holds the one spawn pool the hall and the games spawn pooled objects from (sound players,
/// list items, effects). The pool is made on first use and ended by DestroyPool.
/// </summary>
public class HNGamePoolManager : HNBehaviourSingleton<HNGamePoolManager>
{
    SpawnPool _Pool = null;

    public SpawnPool GetPool()
    {
        if (_Pool == null)
        {
            _Pool = gameObject.AddComponent<SpawnPool>();
        }
        return _Pool;
    }

    public void DestroyPool()
    {
        if (_Pool != null)
        {
            Destroy(_Pool);
            _Pool = null;
        }
    }
}
