/*
 * Data component that, on Awake, attaches a BJL_BetAreaView unless one is already present.
 */
namespace Baccarat_New
{
    public class BJL_BetAreaContent : BaseContent
    {
        protected override void AddView()
        {
            base.AddView();
            if (transform.GetComponent<BJL_BetAreaView>() == null)
            {
                gameObject.AddComponent<BJL_BetAreaView>();
            }
        }
    }
}
