/*
 * Base class for hall activities. Subclasses override CreateMainDialog and IsOpened, whose
 * defaults return null and false, and share helpers that load an activity's asset bundle and
 * request a user data sync.
 */
using Common;
using System;
using UnityEngine;

namespace RewardsInterface
{
    public class ActivityContent : GameContent
    {
        public ActivityContent()
            : base()
        {

        }
        public virtual Transform CreateMainDialog(System.Object o)
        {
            return null;
        }
        /// <summary>
        /// Returns null if the file is missing or if any step throws, and logs the exception. The
        /// bytes are passed through packXor in place before AssetBundle.LoadFromMemory, and the
        /// caller owns the returned bundle and must unload it.
        /// </summary>
        protected AssetBundle LoadAsssetBundle(string abname)
        {
            try
            {
                string bundlePath = AssetsManager.AssetManager.Instance.GetAssetPath(abname, true);
                if (!System.IO.File.Exists(bundlePath))
                {
                    return null;
                }
                byte[] fileByte = Tools.HNFileTools.ReadFile(bundlePath);
                AssetsManager.EncryptBundleEditor.packXor(fileByte, fileByte.Length, AssetsManager.EncryptBundleEditor.secret);


                AssetBundle bundle = AssetBundle.LoadFromMemory(fileByte);
                fileByte = null;
                return bundle;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }
        public virtual bool IsOpened()
        {
            return false;
        }
        /// <summary>
        /// Does nothing when GameController is not alive.
        /// </summary>
        public void SyncUserData()
        {
            if (GameController.Alive)
            {
                GameController.Instance.UserContent.SendSyncUserData();
            }
        }
    }
}
