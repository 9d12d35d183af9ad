/*
 * Draws a progress bar by scaling SliderImage to a fraction between 0 and 1, and writes "content
 * current/total" into TextShow. In linear mode the fraction is current divided by total. In the
 * nonlinear mode, TotalCounts holds ascending thresholds that each get an equal share of the bar,
 * with interpolation inside a share. Each property setter redraws at once, while InitData sets all
 * fields first and redraws only once. Awake records the image's full size, and the width-based
 * modes scale from it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UISlider : MonoBehaviour
{
    public enum SliderType
    {
        linear,    // 线性
        nolinear   // 非线性
    }


    [Tooltip("背景")]
    public Image SliderBk;
    [Tooltip("展示的图片")]
    public Image SliderImage;
    [Tooltip("显示的文本")]
    public Text TextShow;
    private int currentCount;//当前进度
    private int totalCount;//总进度
    private string content;//显示的文本
    /// <summary>
    /// Full-width size captured in Awake; Simple, Sliced and Tiled images are resized to a fraction
    /// of its width.
    /// </summary>
    private Vector2 imageSize;
    private SliderType type = SliderType.linear;
    public int CurrentCount
    {
        set
        {
            currentCount = value;
            ResetView();
        }
        get
        {
            return currentCount;
        }
    }

    public int TotalCount
    {
        set
        {
            totalCount = value;
            ResetView();
        }
        get
        {
            return totalCount;
        }
    }

    public string Content
    {
        set
        {
            content = value;
            ResetView();
        }
        get
        {
            return content;
        }
    }

    public string showContent
    {
        get
        {
            // The shown current value is capped at the total: content "Lv", current 12 and total
            // 10 give "Lv 10/10".
            return string.Format("{0} {1}/{2}", content, currentCount > TotalCount ? totalCount : currentCount, totalCount);
        }
    }

    private int[] totalCounts;

    public int[] TotalCounts
    {
        set
        {
            totalCounts = value;
            ResetView();
        }
        get
        {
            return totalCounts;
        }
    }

    /// <summary>
    ///  线性
    /// </summary>
    /// <param name="currentCount"></param>
    /// <param name="totalCount"></param>
    public void InitData(int currentCount, int totalCount)
    {
        InitData(currentCount, totalCount, string.Empty);
    }

    public void InitData(int currentCount, int totalCount, string contentString,bool showContent=true)
    {
        // Writes the fields directly instead of through the setters, so the view is redrawn once
        // at the end and not once per field.
        this.currentCount = currentCount;
        this.totalCount = totalCount;
        content = contentString;
        if (TextShow != null)
        {
            TextShow.gameObject.SetActive(showContent);
        }
        type = SliderType.linear;
        ResetView();
    }

    /// <summary>
    ///  非线性
    /// </summary>
    /// <param name="currentCount"></param>
    /// <param name="totalCounts"></param>
    public void InitData(int currentCount, int[] totalCounts)
    {
        InitData(currentCount, totalCounts, string.Empty);
    }

    public void InitData(int currentCount, int[] totalCounts, string contentString,bool showContent=true)
    {
        this.currentCount = currentCount;
        this.totalCounts = totalCounts;
        // Uses the last threshold as the total, so the text reads for example "/50" for thresholds
        // {10,20,50}.
        this.totalCount = (totalCounts != null && totalCounts.Length > 0) ? totalCounts[totalCounts.Length - 1] : 0;
        content = contentString;
        type = SliderType.nolinear;
        if (TextShow != null)
        {
            TextShow.gameObject.SetActive(showContent);
        }

        ResetView();
    }

    private void Awake()
    {
        // Children named SliderBk, Image and Content are used only where the inspector left a
        // field empty.
        if (SliderBk == null && transform.Find("SliderBk") != null)
        {
            SliderBk = transform.Find("SliderBk").GetComponent<Image>();
        }

        if (SliderImage == null && transform.Find("Image") != null)
        {
            SliderImage = transform.Find("Image").GetComponent<Image>();
        }

        if (TextShow == null && transform.Find("Content") != null)
        {
            TextShow = transform.Find("Content").GetComponent<Text>();
        }

        imageSize = SliderImage.rectTransform.sizeDelta;
    }

    private void OnEnable()
    {
        ResetView();
    }

    /// <summary>
    /// Redraws nothing unless both the background and the fill image exist.
    /// </summary>
    private void ResetView()
    {
        if (!CheckNull())
        {
            return;
        }

        float fillAmount = 0.0f;

        switch (type)
        {
            case SliderType.linear:
                // A zero total gives an empty bar instead of a division by zero; current 3 of 4
                // gives 0.75.
                fillAmount = totalCount == 0 ? 0.0f : currentCount * 1.0f / totalCount;
                break;
            case SliderType.nolinear:
                if (totalCounts == null || totalCounts.Length == 0)
                {
                    fillAmount = 0.0f;
                }
                else
                {
                    if (totalCounts.Length == 1)
                    {
                        // A single threshold behaves like the linear mode.
                        fillAmount = totalCounts[0] == 0 ? 0.0f : currentCount * 1.0f / totalCounts[0];
                    }
                    else
                    {
                        //  计算每一段的大小
                        float preSegment = 1.0f / TotalCounts.Length;
                        // After the loop, index is the last threshold that current exceeds: for
                        // {10,20,50} and current 30, index is 1.
                        int index = 0;
                        for (int i = 0; i < TotalCounts.Length; i++)
                        {
                            if (currentCount > totalCounts[i])
                            {
                                index = i;
                            }
                        }

                        // For {10,20,50} and current 5, the fill is (1/3) * 5 / 10, about 0.167.
                        if (currentCount <= totalCounts[0])
                        {
                            // The first segment spans 0 up to the first threshold.
                            fillAmount = totalCounts[0] == 0 ? 0.0f : preSegment * currentCount / totalCounts[0];
                        }
                        else if (index < TotalCounts.Length - 1)
                        {
                            if ((totalCounts[index + 1] - totalCounts[index]) > 0)
                            {
                                // For {10,20,50} and current 30, two thirds are full and (30 - 20)
                                // / (50 - 20) of the third share is added: 0.667 + 0.111, about
                                // 0.778.
                                fillAmount = preSegment * (index + 1) + preSegment * ((currentCount - totalCounts[index]) * 1.0f / (totalCounts[index + 1] - totalCounts[index]));
                            }
                            else
                            {
                                fillAmount = 1.0f;
                            }
                        }
                        else
                        {
                            // Reached when current exceeds the last threshold: for {10,20,50} and
                            // current 60, (1/3) * 60 / 10 = 2, which the cap below reduces to 1.
                            fillAmount = (preSegment * currentCount) / (totalCounts[0]);
                        }

                        break;
                    }
                }
                break;
            default:
                fillAmount = 0.0f;
                break;
        }

        // Only the upper end is capped, so no mode can overfill the bar.
        if (fillAmount > 1.0f)
        {
            fillAmount = 1.0f;
        }

        // Filled images use their own fillAmount; the other types are resized in width, so the
        // fill must be anchored on the side it grows from.
        switch (SliderImage.type)
        {
            case Image.Type.Simple:
            case Image.Type.Sliced:
            case Image.Type.Tiled:
                (SliderImage.transform as RectTransform).sizeDelta = new Vector2(imageSize.x * fillAmount, imageSize.y);
                break;
            case Image.Type.Filled:
                SliderImage.fillAmount = fillAmount;
                break;
        }

        if (TextShow != null)
        {
            TextShow.text = showContent;
        }
    }

    private bool CheckNull()
    {
        if (SliderBk == null || SliderImage == null)
        {
            return false;
        }
        return true;
    }
}
