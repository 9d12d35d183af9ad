/*
 * Sweeps the material's _filled value from 6 down past -6 on a repeating timer, shows wave while
 * it runs, and calls sceneFinish when the sweep ends.
 */
using DG.Tweening;
using UnityEngine;

public class BgAnim : MonoBehaviour
{
    public delegate void SceneChangeFinish();

    public SceneChangeFinish sceneFinish;
    public Transform wave;
    private Material m;
    public bool startPay;
    private float t = 6f;

    private void Start()
    {
        m = GetComponent<MeshRenderer>().material;
        m.SetFloat("_filled", -6f);
        if (startPay)
        {
            Play();
        }
    }

    public void Play()
    {
        wave.gameObject.SetActive(true);
        m = GetComponent<MeshRenderer>().material;
        m.SetFloat("_filled", 6f);
        // At 0.1 per 0.03 s tick starting from 6, t drops below -6 after about 121 ticks, which is
        // roughly 3.6 s.
        InvokeRepeating("Anim", 0.01f, 0.03f);
    }

    private void Anim()
    {
        t -= 0.1f;
        if (t < -6f)
        {
            Debug.LogError("tweenFish");
            CancelInvoke("Anim");
            if (sceneFinish != null)
            {
                sceneFinish();
                // wave is hidden only when a listener is set.
                wave.gameObject.SetActive(false);
            }
        }
        m.SetFloat("_filled", t);
    }
}
