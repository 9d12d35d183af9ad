/*
 * Base for mediators: Awake first finds the view component T on this GameObject, adding one if it
 * is absent, then calls AddListener; RemoveListener runs from OnDestroy.
 */
using UnityEngine;

namespace RALNEVO
{
    public class MediatorBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        protected T view;

        private void Awake()
        {
            AddView();
            AddListener();
        }
        private void OnDisable()
        {
        }
        private void OnDestroy()
        {
            RemoveListener();
        }
        protected virtual void RemoveListener()
        {

        }
        protected virtual void AddListener()
        {

        }
        protected void AddView()
        {
            // Reusing an existing T avoids a second copy on the object.
            view = transform.GetComponent<T>();
            if (view == null)
                view = gameObject.AddComponent<T>();
        }
    }
}
