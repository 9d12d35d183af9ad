/*
 * Plays m_sprites on an Image at one frame per m_sep seconds, forward or backward, either looping
 * or stopping once and calling the finished callback. OnEnable rewinds and arms playback, Update
 * accumulates time, ChangeFrame advances the index, and show applies the sprite at native size.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageAnimation : MonoBehaviour
{
    public Sprite[] m_sprites;
    public float m_sep = 0.05f;
    public bool IsLoop = false;
    public bool IsClockwise = true;
    private Tools.CallBack FinishedCallback;
    private Image m_Image;
    /// <summary>
    /// A value of -1 sits before the first frame, so the first forward step shows index 0.
    /// </summary>
    private int m_curFrame = -1;
    private float m_delta;
    public bool isEnable;

    public int FrameCount
    {
        get { return m_sprites.Length; }
    }

    void Awake()
    {
        if (m_Image == null)
        {
            m_Image = gameObject.GetComponent<Image>();
        }
    }

    // Use this for initialization
    void Start()
    {
        if (m_Image == null)
        {
            // Awake takes an existing Image, and Start adds one only if none was found.
            m_Image = gameObject.AddComponent<Image>();
        }
        if (IsLoop)
        {
            isEnable = true;   
        }
    }

    void OnEnable()
    {
        isEnable = true;
        if (!IsClockwise)
        {
            // Backward play starts one past the end: with 4 sprites it begins at 4, and the first
            // step shows index 3.
            m_curFrame = FrameCount;
        }
        else
        {
            m_curFrame = -1;    
        }
    }

    public void SetFinishedCallBack(Tools.CallBack callback)
    {
        FinishedCallback = callback;
    }

    public void show()
    {
        m_Image.sprite = m_sprites[m_curFrame];
        m_Image.SetNativeSize();
    }
    // Update is called once per frame
    void Update()
    {
        if (!isEnable) return;
        m_delta += Time.deltaTime;
        if(m_delta > m_sep)
        {
            // Leftover time is dropped and at most one frame changes per Update; at 60 fps, a 0.05
            // s m_sep advances every third or fourth Update.
            m_delta = 0;
            if (ChangeFrame())
                show();
        }

    }

    private bool ChangeFrame()
    {
        if (IsClockwise)
        {
            m_curFrame++;
            if(m_curFrame >= FrameCount)
            {
                if (IsLoop)
                {
                    m_curFrame = 0;
                }
                else
                {
                    isEnable = false;
                    if(FinishedCallback!=null)
                    {
                        FinishedCallback();
                    }
                    m_curFrame = -1;
                    // Returning false keeps show from reading an out-of-range index.
                    return false;
                }
            }
        }
        else
        {
            m_curFrame--;
            if (m_curFrame < 0)
            {
                if (IsLoop)
                {
                    m_curFrame = FrameCount - 1;
                }
                else
                {
                    isEnable = false;
                    if (FinishedCallback != null)
                    {
                        FinishedCallback();
                    }
                    return false;
                }
            }
        }
        return true;
    }
}
