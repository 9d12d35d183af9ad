/*
 * Data component that, on Awake, attaches a BJL_ChipFactoryView to its object unless one is
 * already there.
 */
namespace Baccarat_New
{
    public class BJL_ChipFactoryContent : BaseContent
    {
        protected override void AddView()
        {
            base.AddView();
            if (transform.GetComponent<BJL_ChipFactoryView>() == null)
            {
                gameObject.AddComponent<BJL_ChipFactoryView>();
            }
        }
    }
}
