/*
 * On Awake, attaches each content component to its child object by path, adding it only when that
 * child does not already have one. Four components share the OtherPages child. A path that matches
 * no child makes FindChild return null, and the GetComponent call then throws
 * NullReferenceException.
 */
using UnityEngine;
namespace Baccarat_New
{
    public class BJL_ScriptAdder : RichBehaver
    {

        void Awake()
        {
            this.AddScriptsOnPath<BJL_DeskInfoContent>("BetInfo");
            this.AddScriptsOnPath<BJL_BetAreaContent>("DesKButtons");
            this.AddScriptsOnPath<BJL_DeskPlayerContent>("OtherPlayer");
            this.AddScriptsOnPath<BJL_MyInfoContent>("MyInfo");
            this.AddScriptsOnPath<BJL_BetButtonsContent>("MyInfo/BetButtons");
            this.AddScriptsOnPath<BJL_FunButonsContent>("Buttons");
            this.AddScriptsOnPath<BJL_ChipFactoryContent>("ChipsList");
            this.AddScriptsOnPath<BJL_PokerContent>("CardInfo");
            this.AddScriptsOnPath<BJL_TipsContent>("OtherPages");
            this.AddScriptsOnPath<BJL_HistoryContent>("OtherPages");
            this.AddScriptsOnPath<BJL_PlayerPageContent>("OtherPages");
            this.AddScriptsOnPath<BJL_SettleContent>("OtherPages");
        }

        void Start()
        {
            
        }

        /// <summary>
        /// Looks up the child twice: once to check for an existing T, and again to add one.
        /// </summary>
        void AddScriptsOnPath<T>(string path) where T : MonoBehaviour
        {
            var comp = transform.FindChild(path).GetComponent<T>();
            if (comp == null)
            {
                if (path == string.Empty)
                {
                    transform.gameObject.AddComponent<T>();
                }
                else
                {
                    transform.FindChild(path).gameObject.AddComponent<T>();
                }
            }


        }
    }
}
