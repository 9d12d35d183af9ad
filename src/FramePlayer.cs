/*
 * Plays a flip-book animation by keeping one GameObject of _Frames active at a time and advancing
 * to the next every _FrameTime seconds in a coroutine. Enabling the component hides every frame,
 * resets the index and starts the loop. Disabling it clears _Run, so the loop ends after its
 * current wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FramePlayer : MonoBehaviour{
    public GameObject[] _Frames;
    public float _FrameTime; //帧时间
    private int _CurrentFrame;
    private bool _Run;
    
    private void StopAnimation()
    {
        _Run = false;
    }
    private void StartAnimation()
    {
        Init();
        _Run = true;
        StartCoroutine(Next());
    }
    /// <summary>
    /// 初始化设置所有帧为关闭状态
    /// </summary>
    private void Init()
    {
        foreach (GameObject go in _Frames)
        {
            go.SetActive(false);
        }
        _CurrentFrame = 0;
    }
    /// <summary>
    /// 逐帧播放
    /// </summary>
    /// <returns></returns>
    IEnumerator Next()
    {
        // Each pass swaps frames first and then waits. With three frames the order shown is 1, 2,
        // 0, 1 and so on, because Init hid frame 0 and the first pass goes straight to index 1.
        while (_Run)
        {
            if (_CurrentFrame + 1 < _Frames.Length)
            {
                _Frames[_CurrentFrame].SetActive(false);
                _Frames[_CurrentFrame + 1].SetActive(true);
                _CurrentFrame++;
            }
            else
            {
                _Frames[_CurrentFrame].SetActive(false);
                _CurrentFrame = 0;
                _Frames[_CurrentFrame].SetActive(true);
            }
            yield return new WaitForSeconds(_FrameTime);
        }
        Debug.Log("Animation complate");
    }
    // Use this for initialization
    void Start () {
	}
    private void OnEnable()
    {
        StartAnimation();
    }
    private void OnDisable()
    {
        StopAnimation();
    }
    // Update is called once per frame
    void Update () {
	
	}
}
