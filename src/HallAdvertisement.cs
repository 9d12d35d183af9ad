/*
 * Shows advertisement banners one at a time, then hands control on by pushing
 * NotifyEnterActiviyDialog. Start gets the platform advertisement manager and loads the image at
 * _ShowIndex. OnLoadImage chooses between a cached file and a server download and runs
 * DownLoadAdvertiseImage, which shows the banner and advances _ShowIndex. Each click on _Root
 * either cancels a download in progress or loads the next index. When no image is left, Hide
 * closes the banner and pushes the same event, and _IsDownload tells a click whether a coroutine
 * is still running.
 */
using ClientPlat;
using AssetsManager;
using RewardsInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Tools;
using UnityEngine;
using UnityEngine.UI;
using Content;

public class HallAdvertisement : RichBehaver
{
    public Transform _Root;

    public Image _Banner;

    private EventTriggerListener _Listener;

    private PlatformAdvertisement _Manager;

    Vector3 _Scale = new Vector3(1, 1, 1);

    private bool _IsDownload;

    private int _ShowIndex = 0;

    void Start()
    {
        // Scale of the screen against a 1920 by 1080 layout; a 960-pixel-wide screen gives x =
        // 0.5.
        _Scale.x = Screen.width / 1920.0f;
        _Scale.y = Screen.height / 1080.0f;
        if (_Root != null)
        {
            _Listener = EventTriggerListener.Get(_Root.gameObject);
            if (_Listener != null)
            {
                _Listener.onClick += OnCloseClick;
            }
        }

        _Manager = HNSingleton<PlatFormConfig>.Instance.PlatformServerConfig._AdvertiseMgr.AdvertisementItem;
        // With no manager, a disabled manager or no banner image, the advertisement step is
        // skipped and the next step starts at once.
        if (_Manager != null && _Manager.Enable && _Banner != null)
        {
            _Manager.Refresh();
            if (!OnLoadImage(_ShowIndex))
            {
                OnNextStep();
            }
        }
        else
        {
            OnNextStep();
        }

    }


    void OnNextStep()
    {
        NotifyEnterActiviyDialog evt = new NotifyEnterActiviyDialog();
        PushEvent(evt);
    }

    //加载图片
    bool OnLoadImage(int index)
    {
        string savePath = string.Empty;
        string guid = _Manager.GetShowImageServerPathByIndex(index);
        // A null path means there is no image at this index, which every caller treats as the end
        // of the sequence.
        if (guid == null)
        {
            return false;
        }
        _IsDownload = true;
        // savePath is filled in either way: it is read from when the file exists and becomes the
        // write target after a fresh download.
        bool ret = AssetManager.Instance.AdvertiseMentImageExist(guid, out savePath);
        if (!ret)
        {
            string url = _Manager.GetServerUrlByIndex(index);
            StartCoroutine(DownLoadAdvertiseImage(url, savePath));
        }
        else
        {
            savePath = "file://" + savePath;
            StartCoroutine(DownLoadAdvertiseImage(savePath, null));
        }
        // True only means a load was started; if the download later fails, the coroutine moves on
        // to the next index itself.
        return true;
    }

    void SetAdvertiseImage(Texture2D texture2D)
    {
        // Pivot (0,0) anchors the sprite at its lower-left corner; the root is shown only once a
        // sprite exists.
        Sprite sprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0, 0));
        if (sprite != null)
        {
            _Banner.sprite = sprite;
            _Root.gameObject.SetActive(true);
        }
    }

    IEnumerator DownLoadAdvertiseImage(string url, string save_path)
    {
        WWW w = new WWW(url);
        yield return w;
        bool error = false;
        try
        {
            if (string.IsNullOrEmpty(w.error))
            {
                Texture2D texture2D = w.texture;
                if (texture2D != null)
                {
                    SetAdvertiseImage(texture2D);
                }
                if (!string.IsNullOrEmpty(save_path))
                {
                    string path = save_path;
                    // The directory is everything before the last '/', so a/b/c.png gives a/b,
                    // which is created if it is missing.
                    int index = path.LastIndexOf('/');
                    string directory = path.Substring(0, index);
                    if (!Directory.Exists(directory))
                    {
                        Debug.Log("创建目录:" + directory);
                        Directory.CreateDirectory(directory);
                    }
                    byte[] bytes = texture2D.EncodeToPNG();
                    File.WriteAllBytes(path, bytes);
                }
            }
            else
            {
                Debug.LogError(w.error);
                error = true;
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
            error = true;
        }
        // On a WWW error or an exception the next index is tried, and when none is left the next
        // step is pushed.
        if (error)
        {
            _ShowIndex++;
            if (!OnLoadImage(_ShowIndex))
            {
                OnNextStep();
            }
        }
        else
        {
            _IsDownload = false;
            OnShowImageComplate();
        }


    }

    void OnShowImageComplate()
    {
        // Advancing here makes the next click on _Root load the following image.
        _ShowIndex++;
    }

    void OnCloseClick(GameObject go)
    {
        // A click during a download cancels it and closes the advertisement instead of starting
        // another image.
        if (_IsDownload)
        {
            StopAllCoroutines();
            _IsDownload = false;
            Hide();
            return;
        }

        // _ShowIndex was already advanced after the last shown image, so this loads the next one;
        // past the end it hides.
        bool ret = OnLoadImage(_ShowIndex);
        if (!ret)
        {
            Hide();
        }
    }

    void Hide()
    {
        // The root is hidden and the next-step event pushed only when _Root exists.
        if (_Root != null)
        {
            _Root.gameObject.SetActive(false);
            OnNextStep();
        }

    }

    void Update()
    {

    }

    void OnDestroy()
    {
        if (_Listener != null)
        {
            // Releases the click listener that Start registered on _Root.
            _Listener.Clear();
        }
    }
}
