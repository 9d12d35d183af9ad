/*
 * Captures what the UI camera renders into a reduced-size texture, optionally blurs it with the
 * inherited material in alternating vertical and horizontal passes, and shows the result as the
 * sprite of the Image on the same object. A static instance is created on first use from the
 * ScreenShot prefab and attached under a scene camera. Both capture paths use the downSample
 * shift: each size is the screen size shifted right by it, so 1920x1080 with downSample 3 becomes
 * 240x135. Start records the screen size for RefreshBackground, while BackgroundGaussian reads it
 * again on each call.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 磨砂玻璃面板;
/// 截图方式实现模糊背景效果;
/// 通过Shader来进行贴图的绘制
/// </summary>
public class FrostedGlassPanel : PostEffectBase {
    private int mScreenx;
    private int mScreeny;
    private Texture2D mBackgroundShot;
    public float BlurRadius = 1f;
    public int downSample = 3;
    public int iteration = 1;

    static FrostedGlassPanel instance;
    public static FrostedGlassPanel Instance{
        get{
            // The instance is stored only once the spawned prefab has a parent, that is, once a
            // Camera was found to attach it to; the prefab must carry a FrostedGlassPanel
            // component or the result stays null.
            if (instance == null)
            {
                GameObject TemplateObject = GameObject.Instantiate(Resources.Load<GameObject>("ScreenShot"));
                Camera c = GameObject.FindObjectOfType<Camera>();
                if (c != null)
                {
                    TemplateObject.transform.SetParent(c.transform);
                }
                if (TemplateObject.transform.parent != null)
                {
                    instance = TemplateObject.GetComponent<FrostedGlassPanel>();
                }
            }
            return instance;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        mScreenx = Screen.width;
        mScreeny = Screen.height;
    }

    void OnEnable()
    {
    }
    /// <summary>
    /// 刷新后台
    /// </summary>
    void RefreshBackground()
    {
        // mScreenx stays zero until Start has run, so a call made before Start does nothing.
        if (mScreenx <= 0)
        {
            return;
        }

        //获取一个RenderTexture,RenderTexture是一个持有GPU端RT的引用，GPU的colorBuffer和depthBuffer实际上是存一份在GPU上的，
        //我们不能直接操作GPU的Buffer，只能通过持有GPU端的RT引用来操作GPU的colorBuffer和depthBuffer
        //我们通过得到一个RenderTexture，让UICamera把渲染好的ColorBuffer写进RenderTexture,然后通过读取RenderTexture里的颜色值来拷屏
        RenderTexture temporary = RenderTexture.GetTemporary(mScreenx>>downSample, mScreeny>>downSample, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);

        //找到UICamera
        Camera UCamera = GameObject.Find("UICamera").GetComponent<Camera>();
        //将要让UICamera渲染的colorBuffer写进temporary中
        UCamera.targetTexture = temporary; ;
        //让UICamera手动开始渲染
        UCamera.Render();
        //设置RenderTexture.active,将它作为下次渲染纹理的渲染目标，而不是通过屏幕渲染;如果为空，就是将主渲染目标作为下次渲染纹理的渲染目标
        RenderTexture.active = temporary;

        //这里我们要读取RenderTexture里面的颜色值来逐像素绘制图片，所以使用Texture2D
        Texture2D screenShot = new Texture2D(mScreenx >> downSample, mScreeny >> downSample,TextureFormat.ARGB32,false);
        //循环读取RenderTexture的颜色值，逐像素描绘
        screenShot.ReadPixels(new Rect(0f, 0f, (mScreenx >> downSample), (mScreeny >> downSample)), 0, 0,false);
        //图片采用Clamp模式
        screenShot.wrapMode = TextureWrapMode.Clamp;
        //接受上句话描绘的颜色值到当前绑定的纹理上传到GPU，准备做拷屏
        screenShot.Apply();

        //重置UICamera渲染目标为屏幕
        UCamera.targetTexture = null;
        //释放临时RenderTexture，它们已经保存在了screenShot中了
        RenderTexture.active = null;
        RenderTexture.ReleaseTemporary(temporary);

        //将截图保存进sprite,通过sprite曝露给上层ui使用
        Sprite s = Sprite.Create(screenShot, new Rect(0, 0, mScreenx >> downSample, mScreeny >> downSample), Vector2.zero);
        //清空旧sprite资源
        if (GetComponent<Image>() != null)
        {
            GameObject .Destroy( GetComponent<Image>().sprite);
            GetComponent<Image>().sprite = null;
        }
        //显示新截图
        GetComponent<Image>().sprite = s;
        // The previous capture texture is destroyed only after the new sprite is in place, and the
        // new texture is kept so that the next call can release it.
        if (mBackgroundShot != null)
        {
            GameObject.Destroy(mBackgroundShot);
        }
        mBackgroundShot = screenShot;
    }
    /// <summary>
    /// 背景高斯模糊
    /// </summary>
    /// <returns></returns>
    static Texture2D[] screenShot;
    static int selectShot;
    public Sprite BackgroundGaussian()
    {
        // This checks the static instance rather than this object, so the method returns null
        // until the Instance getter has created one.
        if (instance == null){
            return null;
        }

        // Two texture slots alternate between calls. The slot written now was filled two calls
        // ago, so the texture behind the sprite returned by the previous call is not destroyed.
        // Starting from a new array, calls 1, 2 and 3 write slots 0, 1 and 0, and only call 3
        // destroys a texture.
        if(screenShot==null){
            screenShot = new Texture2D[2];
            selectShot = 0;
        }

        mScreenx = Screen.width;
        mScreeny = Screen.height;
        RenderTexture temporary = RenderTexture.GetTemporary(mScreenx >> downSample, mScreeny >> downSample, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);        
        RenderTexture temporary2 = RenderTexture.GetTemporary(mScreenx >> downSample, mScreeny >> downSample, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);
        Camera UCamera;
        // When no object is named UICamera, any Camera in the scene is used instead.
        if (GameObject.Find("UICamera") != null)
        {
            UCamera = GameObject.Find("UICamera").GetComponent<Camera>();
        }
        else
        {
             UCamera = GameObject.FindObjectOfType< Camera>();
        }
        //设置UICamera渲染目标为temporary
        UCamera.targetTexture = temporary;
        UCamera.Render();
        RenderTexture.active = temporary;
        //进行水平和垂直两次模糊图片叠加
        for (int i = 0; i < iteration; i++)
        {
            // Each iteration blurs vertically into temporary2 and then horizontally back into
            // temporary. The result therefore ends in temporary, the texture made active above,
            // which ReadPixels then copies. With iteration 0 the unblurred capture is read.
            _Material.SetVector("_offsets", new Vector4(0, BlurRadius, 0, 0));
            Graphics.Blit(temporary, temporary2,_Material);
            _Material.SetVector("_offsets", new Vector4(BlurRadius, 0, 0, 0));
            Graphics.Blit(temporary2 , temporary,_Material);
        }
        //先清除原有截图
        if (screenShot[selectShot] != null)
        {
            GameObject.Destroy(screenShot[selectShot]);
        }
        screenShot[selectShot] = new Texture2D(mScreenx >> downSample, mScreeny >> downSample, TextureFormat.ARGB32, false);
        screenShot[selectShot].ReadPixels(new Rect(0f, 0f, (mScreenx >> downSample), (mScreeny >> downSample)), 0, 0, false);
        screenShot[selectShot].wrapMode = TextureWrapMode.Clamp;
        screenShot[selectShot].Apply();

        UCamera.targetTexture = null;
        RenderTexture.active = null;
        RenderTexture.ReleaseTemporary(temporary);
        RenderTexture.ReleaseTemporary(temporary2);
        
        Sprite s = Sprite.Create(screenShot[selectShot], new Rect(0, 0, mScreenx >> downSample, mScreeny >> downSample), Vector2.zero);
        GetComponent<Image>().sprite = s;

        // The slot is flipped after the sprite is built, so the next call writes the other
        // texture.
        if (selectShot == 0) selectShot = 1;
        else selectShot = 0;
        return s;
    }
}
