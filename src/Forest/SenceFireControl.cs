/*
 * Shows the three firework children, yanhua0 to yanhua2, one after another. Awake collects and
 * hides them, Play starts a coroutine that enables each in turn with a 0.01 s wait between, and
 * Hide deactivates them all. Play does not hide them first, so an active child stays as it is.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Forest
{
    public class SenceFireControl : MonoBehaviour
    {
        public static SenceFireControl Instance;
        private List<Transform> particles = new List<Transform>();
        void Awake()
        {
            Instance = this;
            Transform fire0 = this.transform.Find("yanhua0");
            Transform fire1 = this.transform.Find("yanhua1");
            Transform fire2 = this.transform.Find("yanhua2");
            particles.Add(fire0);
            particles.Add(fire1);
            particles.Add(fire2);
            Hide();
        }
        public void Hide()
        {
            for (int i = 0; i < particles.Count; i++)
            {
                particles[i].gameObject.SetActive(false);
            }
        }
        public void Play()
        {
            StartCoroutine(PlayTween());
        }
        IEnumerator PlayTween()
        {
            float delay = 0.01f;
            for (int i = 0; i < particles.Count; i++)
            {
                particles[i].gameObject.SetActive(true);
                // WaitForSeconds resumes no sooner than the next frame, so in practice about one
                // child appears per frame.
                yield return new WaitForSeconds(delay);
            }
        }
    }
}
