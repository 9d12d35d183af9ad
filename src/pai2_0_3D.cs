/*
 * Builds a two-sided card from a vertex grid that the player peels by dragging a corner, then
 * flips and clicks away. Awake sizes the arrays, set_pai_point fills them and picks texture cells,
 * and SetCameraPaiScript supplies the camera script that mouse handling calls, so all three must
 * run before input. Each frame Mouse_event turns a drag into a fold line and Update_Mesh bends
 * vertices past it around a cylinder of radius R, writing a separate array so _ver keeps the flat
 * shape ReInitMesh restores. Once enough vertices lift, the card turns over and click_update waits
 * for a click on it.
 */
using UnityEngine;
using System.Collections;

public class pai2_0_3D : MonoBehaviour {

    public string cameraName;
    /// <summary>
    /// Awake cuts this down to the text after its last '/', so "Root/Cam" becomes "Cam"; a name
    /// with no '/' is kept whole.
    /// </summary>
    public string cameraPai;

    /// <summary>
    /// Used to turn screen points into world points at the card's depth and to cast the click ray,
    /// so it must be set in the Inspector or by SetCameraPaiScript before any mouse press.
    /// </summary>
    public Camera mCameraPai;
    /// <summary>
    /// Assigned only by SetCameraPaiScript. Mouse_event calls ShowUI on it while dragging and on
    /// release, and click_update calls PlayFanPai on it.
    /// </summary>
    private HundredBeef.camera_pai mScriptPaiCam;

    //生成面片的长宽顶点数
    public int x_count;
    /// <summary>
    /// Both counts must be at least 2, because UVs divide by count - 1; the grid spans count - 1
    /// units centred on the origin.
    /// </summary>
    public int z_count;

    //子物体是否根据正顶点数自动生成
    public bool is_createMesh;

    //面片抬起半径
    public float R;
    //面片四个角坐标
    private Vector3 v1, v2, v3, v4;
    //顶点数组
    private Vector3[] _ver;
    //uv数组
    private Vector2[] _uv;
    //三角形数组
    private int[] _tri;
    //mesh
    private Mesh _mesh;
    //贴图平铺大小
    public Vector2 tex_size;
    /// <summary>
    /// Texture cell shown on the second vertex half; the material offset is tex_size scaled by this
    /// value.
    /// </summary>
    public Vector2 tex_point;
    /// <summary>
    /// Texture cell shown, mirrored, on the first vertex half; see init_Mesh_Double.
    /// </summary>
    public Vector2 back_point;
    /// <summary>
    /// Distance from the fold line below which vertices on the lifted side stay flat; it is
    /// recomputed on every Update_Mesh.
    /// </summary>
    private float off_dis;

    //面片是否位移偏移
    private bool isOff = false;
    //是否鼠标拖动更改面片
    bool is_moust = false;

    //是否全屏
    public bool is_screne = false;
    //起始的鼠标点和鼠标反射点
    private Vector3 start_moust;
    /// <summary>
    /// Pointer positions at press and during the drag, in the card's local space so their x and z
    /// can be compared with the corners v1 to v4.
    /// </summary>
    private Vector3 enter_moust;

    /// <summary>
    /// Rotation captured in Start; set_pai_point restores it after a flip has turned the card over.
    /// </summary>
    private Vector3 trans_pai;

    /// <summary>
    /// True once the card has flipped: drags are then ignored and click_update waits for a click on
    /// the card.
    /// </summary>
    bool is_click = false;

    private void Awake()
    {
        // LastIndexOf returns -1 when there is no '/', so name_pos becomes 0 and the whole name is
        // kept. The test below always holds, because LastIndexOf never exceeds Length - 1.
        int name_pos = cameraPai.LastIndexOf("/");
        name_pos++;
        if (name_pos <= cameraPai.Length)
        {
            cameraPai = cameraPai.Substring(name_pos, cameraPai.Length - name_pos);
        }

        gameObject.layer = layer;
        if (is_createMesh)
        {
            // Only sizes the arrays. Positions, UVs and triangles are filled later by
            // set_pai_point through init_Mesh_Double.
            CreateDoubleMesh();
        }
        else
        {
            get_mesh();
        }


    }

	// Use this for initialization
	void Start () {
        trans_pai = gameObject.transform.eulerAngles;
	}

    public void SetCameraPaiScript(HundredBeef.camera_pai script)
    {
        mScriptPaiCam = script;
        mCameraPai = mScriptPaiCam.gameObject.GetComponent<Camera>();
    }
	
	// Update is called once per frame
	void Update () {
        // Mouse_event runs first, so on the click that leaves the flipped state it has already set
        // is_moust. BackGame then clears that flag in the same frame, so the held button does not
        // start a new drag.
        Mouse_event();
        if (is_click)
        {
            click_update();
        }
    }

    void OnDestroy()
    {
        _ver = null;
        _uv = null;
        _tri = null;
        _mesh = null;
    }

    /// <summary>
    /// Writes back _ver, which Update_Mesh never changes, so the card returns to its flat shape;
    /// UVs and triangles are left as they are.
    /// </summary>
    void ReInitMesh()
    {
        _mesh.vertices = _ver;
        _mesh.RecalculateBounds();
        _mesh.RecalculateNormals();
        GetComponent<MeshFilter>().mesh = _mesh;
    }

    void CreateMesh()
    {
        // Single-sided sizes: a 3 by 3 grid gets 9 vertices and 4 quads of two triangles each,
        // which is 24 indices.
        _ver = new Vector3[x_count * z_count];
        _uv = new Vector2[x_count * z_count];
        _tri = new int[(x_count - 1) * (z_count - 1) * 2 * 3];
        _mesh = new Mesh();

    }

    //初始化mesh
    void init_Mesh()
    {
        //顶点和uv
        int c_j = 0;
        for (int z = 0; z < z_count; z++)
        {
            for (int x = 0; x < x_count; x++)
            {
                // Vertices are one unit apart and centred on the origin: with x_count = 5, x runs
                // from -2 to 2, and u runs from 0 to 1 in steps of 0.25.
                _ver[c_j].Set(x - (x_count - 1) / 2.0f, 0, z - (z_count - 1) / 2.0f);
                _uv[c_j].Set((1.0f / (x_count - 1)) * x, (1.0f / (z_count - 1)) * z);
                c_j++;
            }
        }

        //三角形顶点序列
        int c_i = 0;
        for (int z = 1; z < z_count; z++)
        {
            for (int x = 1; x < x_count; x++)
            {
                // A quad whose lower-left vertex is a becomes triangles (a, a+x_count,
                // a+x_count+1) and (a, a+x_count+1, a+1). For x_count = 3 the first quad gives
                // (0,3,4) and (0,4,1).
                _tri[c_i] = (z - 1) * x_count + x - 1;
                _tri[c_i + 1] = z * x_count + (x - 1);
                _tri[c_i + 2] = z * x_count + x;

                _tri[c_i + 3] = _tri[c_i];
                _tri[c_i + 4] = _tri[c_i + 2];
                _tri[c_i + 5] = (z - 1) * x_count + x;

                c_i += 6;

            }
        }

        // These use integer division: with x_count = 5 and z_count = 7 the corners are (±2, 0,
        // ±3), the outer vertices. v1 and v2 have +z, v3 and v4 have -z.
        v1.Set(-(x_count - 1) / 2, 0, (z_count - 1) / 2);
        v2.Set((x_count - 1) / 2, 0, (z_count - 1) / 2);
        v3.Set((x_count - 1) / 2, 0, -(z_count - 1) / 2);
        v4.Set(-(x_count - 1) / 2, 0, -(z_count - 1) / 2);

        _mesh.vertices = _ver;
        _mesh.uv = _uv;
        _mesh.triangles = _tri;
        _mesh.RecalculateBounds();
        _mesh.RecalculateNormals();
        GetComponent<MeshFilter>().mesh = _mesh;
        // The collider covers the grid's flat extent and is 50 units tall in local y, giving the
        // raycast in click_update its target.
        GetComponent<BoxCollider>().size = new Vector3(x_count - 1, 50, z_count - 1);

    }

    void CreateDoubleMesh()
    {
        // Double the single-sided sizes: the second half repeats every vertex so it can carry its
        // own UVs and reversed triangles.
        _ver = new Vector3[x_count * z_count * 2];
        _uv = new Vector2[x_count * z_count * 2];
        _tri = new int[(x_count - 1) * (z_count - 1) * 2 * 3 * 2];
        _mesh = new Mesh();
    }

    void init_Mesh_Double()
    {
        //顶点和uv
        int c_j = 0;
        for (int z = 0; z < z_count; z++)
        {
            for (int x = 0; x < x_count; x++)
            {
                _ver[c_j].Set(x - (x_count - 1) / 2.0f, 0, z - (z_count - 1) / 2.0f);
                // Vertex c_j and vertex c_j + x_count*z_count share a position; _ver.Length/2
                // later in this method is that same offset.
                _ver[z_count * x_count + c_j] = _ver[c_j];
                // The material applies scale tex_size and offset tex_size*tex_point, so this half
                // samples (1 - u + back_point) * tex_size. The tex_point term cancels, so this
                // half shows the cell at back_point mirrored in both axes, while the second half
                // shows the cell at tex_point flipped in v only.
                _uv[c_j].Set(1.0f - (1.0f / (x_count - 1)) * x + (back_point.x - tex_point.x ), 1.0f - (1.0f / (z_count - 1)) * z + (back_point.y - tex_point.y ));
                _uv[z_count * x_count + c_j] = new Vector2((1.0f / (x_count - 1)) * x, 1.0f - (1.0f / (z_count - 1)) * z);
                c_j++;
            }
        }

        //三角形顶点序列
        int c_i = 0;
        for (int z = 1; z < z_count; z++)
        {
            for (int x = 1; x < x_count; x++)
            {
                _tri[c_i] = (z - 1) * x_count + x - 1;
                _tri[c_i + 1] = z * x_count + (x - 1);
                _tri[c_i + 2] = z * x_count + x;

                // Second-half triangles use the same vertices shifted by half the vertex count,
                // with the last two swapped to reverse the winding and so the facing. For a 3 by 3
                // grid, (0,3,4) becomes (9,13,12).
                _tri[(x_count - 1) * (z_count - 1) * 2 * 3 + c_i] = _tri[c_i] + _ver.Length/2;
                _tri[(x_count - 1) * (z_count - 1) * 2 * 3 + c_i + 1] = _tri[c_i + 2] + _ver.Length / 2;
                _tri[(x_count - 1) * (z_count - 1) * 2 * 3 + c_i + 2] = _tri[c_i + 1] + _ver.Length / 2;

                _tri[c_i + 3] = _tri[c_i];
                _tri[c_i + 4] = _tri[c_i + 2];
                _tri[c_i + 5] = (z - 1) * x_count + x;

                // These lines read the front triangle's entries c_i+4 and c_i+5, so they must run
                // after those are written; (0,4,1) becomes (9,10,13).
                _tri[(x_count - 1) * (z_count - 1) * 2 * 3 + c_i + 3] = _tri[c_i] + _ver.Length/2;
                _tri[(x_count - 1) * (z_count - 1) * 2 * 3 + c_i + 4] = _tri[c_i + 5] + _ver.Length/ 2;
                _tri[(x_count - 1) * (z_count - 1) * 2 * 3 + c_i + 5] = _tri[c_i + 4] + _ver.Length/2;
                c_i += 6;

            }
        }

        v1.Set(-(x_count - 1) / 2, 0, (z_count - 1) / 2);
        v2.Set((x_count - 1) / 2, 0, (z_count - 1) / 2);
        v3.Set((x_count - 1) / 2, 0, -(z_count - 1) / 2);
        v4.Set(-(x_count - 1) / 2, 0, -(z_count - 1) / 2);

        _mesh.vertices = _ver;
        _mesh.uv = _uv;
        _mesh.triangles = _tri;
        _mesh.RecalculateBounds();
        _mesh.RecalculateNormals();
        GetComponent<MeshFilter>().mesh = _mesh;
        GetComponent<BoxCollider>().size = new Vector3(x_count - 1, 50, z_count - 1);

        GetComponent<Renderer>().material.mainTextureScale = tex_size;
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(tex_size.x * tex_point.x,tex_size.y * tex_point.y);
    }


    //获取面片当前位置信息
    void get_mesh()
    {
        // MeshFilter.mesh gives this object its own mesh instance, and the array properties return
        // copies. _ver therefore keeps the starting shape no matter what is later written to the
        // mesh.
        _mesh = GetComponent<MeshFilter>().mesh;
        _ver = _mesh.vertices;
        _uv = _mesh.uv;
        _tri = _mesh.triangles;
    }




    //初始化牌坐标点
    public void set_pai_point(Vector2 p)
    {
        // Resets the card for a new reveal: collider on, saved rotation, a freshly built mesh for
        // texture cell p, and dragging re-enabled by clearing is_click. It must run before the
        // first drag when Awake created the arrays, since until then they hold only zeros and the
        // mesh has no triangles.
        GetComponent<BoxCollider>().enabled = true;
        tex_point = p;
        transform.eulerAngles = trans_pai;
        init_Mesh_Double();
        is_click = false;
    }



    //改变网格数据
    void Update_Mesh(Vector3 p0, Vector3 p1)
    {
        // p0 is the grabbed corner and p1 is where the pointer has moved it; both have y = 0.
        Vector3[] arr_v = new Vector3[_ver.Length];

        // L_p is the drag line through p0 and p1, stored as (slope, intercept) in the x-z plane.
        // L_v is the fold line perpendicular to it through p1. For p0 = (2,0,2) and p1 = (1,0,1)
        // these are z = x and z = -x + 2.
        Vector2 L_p = Lin_PP(p0, p1);
        Vector2 L_v = Lin_PA(p1, L_p.x);

        //面片是否位移偏移了
        bool is_off = true;

        //找到最长的做隐藏曲线
        Vector3 vmax = Vector3.zero;

        ArrayList Arr_list = new ArrayList();
        // Collects the corners on p0's side of the fold; the farthest of them from the fold sets
        // how far the bend reaches.
        if (is_Eq(L_v, p0, v1))
        {
            Arr_list.Add(v1);
        }
        if (is_Eq(L_v, p0, v2))
        {
            Arr_list.Add(v2);
        }
        if (is_Eq(L_v, p0, v3))
        {
            Arr_list.Add(v3);
        }
        if (is_Eq(L_v, p0, v4))
        {
            Arr_list.Add(v4);
        }

        float P_dis = 0;
        float MAX = -1;
        for (int i = 0; i < Arr_list.Count; i++)
        {
            P_dis = P_To_L_Dis((Vector3)Arr_list[i], L_v);

            if (P_dis > MAX)
            {
                MAX = P_dis;
                vmax = (Vector3)Arr_list[i];
            }
        }

        // p0 lies exactly |p0 p1| from the fold, so off_dis is how much farther vmax is than p0,
        // and it is zero when p0 is the farthest. With vmax 4 away and a drag of 1, off_dis is 3,
        // and a vertex 3.5 away is bent with d = 0.5.
        off_dis = P_To_L_Dis(vmax, L_v) - Vector3.Distance(p0, p1);
        int c_i = 0;
        int c_j = 0;

        // Both vertex halves are tested, so c_j counts lifted vertices across the front and back
        // copies together.
        foreach (Vector3 v in _ver)
        {
            arr_v[c_i] = v;
            if (is_Eq(L_v, p0, v))
            {
                float c_dis = P_To_L_Dis(v, L_v) - off_dis;
                if (c_dis > 0)
                {
                    c_j++;
                    arr_v[c_i] = v + get_newPoint(c_dis, L_v, vmax);
                }

            }
            c_i++;
        }

        _mesh.vertices = arr_v;
        _mesh.RecalculateBounds();
        _mesh.RecalculateNormals();
        GetComponent<MeshFilter>().mesh = _mesh;

        // Integer arithmetic: for a 5 by 5 grid this is 25*2/3*2 = 32, so more than 32 of the 50
        // vertices must be lifted before the card flips.
        if (c_j > (x_count * z_count) * 2 / 3 * 2)
        {
            // The flip turns the card 180 degrees about z, flattens it, and sets is_click, so
            // Mouse_event stops bending and click_update takes over.
            transform.eulerAngles = new Vector3(0, 0, 180);
            ReInitMesh();
            is_click = true;
        }
    }

    Vector3 get_newPoint(float d, Vector2 cl, Vector3 vmax)
    {
        float nx = 0;
        float ny;
        // Rolls a point d along the surface onto a cylinder of radius R. Below d = πR it lies on
        // the arc, rising to height 2R and pulled back by d - R·sin(d/R). Beyond that it lies flat
        // on top at 2R, pulled back by 2d - πR. With R = 1 and d = π/2 the offset is 1 up and
        // about 0.57 back.
        float farc = d / R - Mathf.PI / 2;
        if (farc < Mathf.PI / 2)
        {
            ny = Mathf.Sin(farc) * R + R;
            nx = d - Mathf.Cos(farc) * R;
        }
        else
        {
            ny = 2 * R;
            nx = 2 * d - Mathf.PI * R;
        }
        // After the sign flips below, the horizontal offset lies along ±(sin a, -cos a) in x-z,
        // the normal of a fold line at angle a. The sign depends on whether vmax is a +z corner
        // (v1, v2) or a -z corner (v3, v4).
        float arc_x = Mathf.Atan(cl.x);

        float new_x = Mathf.Sin(arc_x) * nx ;
        float new_z = Mathf.Cos(arc_x) * nx ;

        if (vmax == v1 || vmax == v2)
        {
            new_z *= -1;
        }
        if (vmax == v3 || vmax == v4)
        {
            new_x *= -1;
        }
        return new Vector3(new_x, ny, new_z);
    }

    //鼠标事件
    void Mouse_event()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The depth passed to ScreenToWorldPoint is the card's distance from the camera, and
            // the result is converted to local space. Any press on the screen starts a drag, not
            // only a press on the card.
            start_moust = transform.InverseTransformPoint(mCameraPai.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, Vector3.Distance(transform.position, mCameraPai.transform.position))));
            is_moust = true;
        }
        if (Input.GetMouseButton(0) && is_moust && !is_click)
        {
            enter_moust = transform.InverseTransformPoint(mCameraPai.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, Vector3.Distance(transform.position, mCameraPai.transform.position))));
            // A move that changes only x is ignored, because the z comparison fails.
            if (enter_moust != start_moust && enter_moust.z != start_moust.z)
            {
                mScriptPaiCam.ShowUI(false);
                Vector3 P0;
                Vector3 P1;
                // The quadrant of the press chooses which corner to lift, and that corner is moved
                // by the same amount as the pointer. It tests x and z, the plane the mesh lies in.
                if (start_moust.x < 0)
                {
                    if (start_moust.z < 0)
                    {
                        P0 = v4;
                        P1 = enter_moust + (v4 - start_moust);
                    }
                    else
                    {
                        P0 = v1;
                        P1 = enter_moust + (v1 - start_moust);
                    }
                }
                else
                {
                    if (start_moust.z < 0)
                    {
                        P0 = v3;
                        P1 = enter_moust + (v3 - start_moust);
                    }
                    else
                    {
                        P0 = v2;
                        P1 = enter_moust + (v2 - start_moust);
                    }
                }
                // y is dropped so the line maths works only in the x-z plane of the grid.
                Update_Mesh(new Vector3(P0.x, 0, P0.z), new Vector3(P1.x, 0, P1.z));
            }

        }
        if (Input.GetMouseButtonUp(0))
        {
            // Runs on every release, including after a flip, so a bent card springs back flat and
            // the UI is shown again.
            mScriptPaiCam.ShowUI(true);
            ReInitMesh();
            is_moust = false;



        }
    }

    void click_update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            //射线检测
            RaycastHit hit;
            // Only a hit within 2000 units on this object counts; a click anywhere else leaves the
            // card flipped.
            if (Physics.Raycast(mCameraPai.ScreenPointToRay(Input.mousePosition), out hit, 2000)
                && hit.transform.gameObject == gameObject)
            {
                mScriptPaiCam.PlayFanPai();
                BackGame();
            }
            
        }
    }

    /// <summary>
    /// Restores the flat, untouched state and re-enables dragging, but keeps the flipped rotation
    /// and the texture; set_pai_point resets those.
    /// </summary>
    public void BackGame()
    {
        mScriptPaiCam.ShowUI(false);
        is_screne = false;
        ReInitMesh();
        is_moust = false;
        is_click = false;
    }

    //判断二维点是否在直线某方
    bool is_Eq(Vector2 l, Vector3 p0, Vector3 p)
    {
        // The line is z = l.x·x + l.y. The result is true when p falls on the same side as p0, and
        // a point exactly on the line counts as above it.
        float p0_num = (l.x * p0.x) + l.y;

        if (p0_num > p0.z)
        {
            float p_num = (l.x * p.x) + l.y;
            if (p_num > p.z)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        else
        {
            float p_num = (l.x * p.x) + l.y;
            if (p_num > p.z)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }


    //点到直线距离
    float P_To_L_Dis(Vector3 p, Vector2 l)
    {
        float arc1 = l.x;
        float t = l.y;
        // Finds the foot of the perpendicular by intersecting with a line of slope tan(atan m +
        // π/2) = -1/m through p; the zero guard keeps that tangent finite. For z = x and p =
        // (2,0,0) the foot is (1,0,1) and the distance is √2. p.y also enters the distance, since
        // the foot has y = 0.
        float arc = Mathf.Atan(arc1);
        if(arc==0)
        {
            arc = 0.000001f;
        }
        float arc2 = Mathf.Tan(arc + Mathf.PI / 2);
        float new_t = p.z - arc2 * p.x;
        float x1 = (new_t - t) / (arc1 - arc2);
        float y1 = arc1 * x1 + t;
        float d = Vector3.Distance(p, new Vector3(x1, 0, y1));

        return d;
    }

    //二点确定一条直线
    Vector2 Lin_PP(Vector3 p0, Vector3 p1)
    {
        float arc;
        // A vertical drag would divide by zero, so the x difference is replaced by 0.000001,
        // giving a very steep slope. A nearly flat slope is pushed to 0.00001 so the perpendicular
        // taken in Lin_PA stays finite.
        if (p0.x == p1.x)
        {
            arc = (p0.z - p1.z) / 0.000001f;
        }
        else
        {
            arc = (p0.z - p1.z) / (p0.x - p1.x);
        }

        if (0.00001 > arc && arc > -0.00001)
        {
            arc = 0.00001f;

        }
        float t;
        t = p1.z - arc * p1.x;


        return new Vector2(arc, t);
    }

    //一点一斜确定线
    Vector2 Lin_PA(Vector3 p, float a)
    {
        //改为垂线
        float arc = Mathf.Atan(a);
        if (arc < 0.000001 && arc > -0.000001)
        {
            arc = 0.000001f;
        }
        float arc2;
        // tan(atan a + π/2) equals -1/a, so this is the line through p perpendicular to slope a: a
        // = 1 through (1,0,1) gives z = -x + 2.
        arc2 = Mathf.Tan(arc + Mathf.PI / 2);
        float t = p.z - arc2 * p.x;
        return new Vector2(arc2, t);
    }

    #region 牌预制体相关
    /// <summary>
    /// Serialized, so an Inspector value overrides 21; Awake assigns it to this object's layer.
    /// </summary>
    public int layer = 21;
    #endregion
}
