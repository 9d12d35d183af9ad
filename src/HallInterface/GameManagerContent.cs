/*
 * Opens the game manager page: RequestEnter reuses the GameManagerView already registered with the
 * controller, or creates one from its prefab and registers it, and then shows it.
 */
using CellInteraction;

namespace HallInterface
{
    public class GameManagerContent : GameContent
    {
        public GameManagerContent()
            : base()
        {

        }
        public override UIPageBase RequestEnter(object o)
        {
            return CreatView();
        }

        private UIPageBase CreatView() 
        {
            GameManagerView view = gameController.GetPage<GameManagerView>();
            if (view == null)
            {
                view = UIPageBase.Create<GameManagerView>("UIPrefabs/GamaManagerUI");
                gameController.AddPage<GameManagerView>(view);
            }
            view.Show();
            return view;
        }
    }
}
