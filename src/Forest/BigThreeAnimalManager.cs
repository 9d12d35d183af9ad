/*
 * Switches between four child animal models so that at most one is visible. Awake finds the
 * children by name and Start hides them. AppearOne hides all of them, then shows the model for the
 * given animal and records it in Currunt, treating each plain and gold variant alike.
 * PlayAwrardAni then plays clip "3" on whichever model Currunt holds.
 */
using UnityEngine;
using Tools;

namespace Forest
{
    public class BigThreeAnimalManager : MonoBehaviour
    {
        public static BigThreeAnimalManager Instance;
        private Transform lion;
        private Transform panda;
        private Transform monkey;
        private Transform Rabbit;



        public Transform Currunt;

        void Awake()
        {
            Instance = this;
            // Lookups run in Awake so the references exist before Start's HideAll and before any
            // AppearOne call.
            FindChild();
        }

        void Start()
        {
            HideAll();
        }

        private void FindChild()
        {
            lion = transform.Find("lion");

            panda = transform.Find("Panda");
            monkey = transform.Find("monkey");
            Rabbit = transform.Find("Rabbit");
        }

        public void HideAll()
        {
            lion.gameObject.SetActive(false);
            panda.gameObject.SetActive(false);
            monkey.gameObject.SetActive(false);
            Rabbit.gameObject.SetActive(false);
        }


        public void AppearOne(Animal animaltype)
        {
            HideAll();
            switch (animaltype)
            {
                // none, like an unknown value, hides every model but leaves Currunt pointing at
                // the model shown before.
                case Animal.none:
                    break;
                case Animal.lion:
                case Animal.GoldenLion:
                    lion.gameObject.SetActive(true);
                    Currunt = lion;
                    break;

                case Animal.monkey:
                case Animal.GoldMonkey:
                    monkey.gameObject.SetActive(true);
                    Currunt = monkey;
                    break;

                case Animal.panda:
                case Animal.GoldPanda:
                    panda.gameObject.SetActive(true);
                    Currunt = panda;
                    break;

                case Animal.rabbit:
                case Animal.GoldRabbit:
                    Rabbit.gameObject.SetActive(true);
                    Currunt = Rabbit;
                    break;

                default:
                    Debug.LogError("no find animal:" + animaltype.ToString());
                    break;
            }

        }

        public void PlayAwrardAni()
        {
            // Uses the Animation component on the current model, so Currunt must have been set by
            // an earlier AppearOne.
            Currunt.GetComponent<Animation>().Play("3");
        }
    }
}
