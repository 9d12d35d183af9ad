/*
 * Shows only the child whose name matches the current state number.
 */
namespace HundredBeef
{
    /// <summary>
    /// 状态提示: 子物体按状态号命名 ("0" "20" "21" ...), 只显示当前状态
    /// </summary>
    public class StateUI : SingletonMono<StateUI>
    {
        public void SetStateUI(int stateID)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                UnityEngine.Transform child = transform.GetChild(i);
                // Names are compared as exact text, so a child named "021" never matches 21, and
                // an unknown state hides every child.
                child.gameObject.SetActive(child.name == stateID.ToString());
            }
        }
    }
}
