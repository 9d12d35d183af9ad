/*
 * Runs a carousel of game scenes laid out on the key points of a Route. Each frame, Update reads
 * keys and mouse into mCtlState, ProcessControl turns that into flags in mMoveState, and
 * UpdateScene advances lerpRatio and repositions the scenes. A move shifts every scene one key
 * point up (increase) or down (decrease): lerpRatio grows toward ±1 to complete it (forward) or
 * winds back toward 0 to cancel it (backward). mActiveScenes is kept in ascending PointIdx order.
 * A scene that would leave the route is recycled to the other end with the neighbouring entry of
 * mGameList, wrapping around the ends of the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSceneMgr : MonoBehaviour
{
    /// <summary>
    /// One input event per frame, written by GetControl and consumed by ProcessControl; TOUCHUP
    /// takes the implicit value 5.
    /// </summary>
    public enum CTLState {
        NONE        = 0,
        INCREASE    = 1,    // 00000001 增加
        DECREASE    = 2,    // 00000010 减少
        TOUCHDOWN   = 3,    // 00000011 触摸
        TOUCHMOVE   = 4,    // 00000100 移动
        TOUCHUP,            // 00000101
    }
    private CTLState mCtlState;

    /// <summary>
    /// Bit flags in three groups, and each group holds at most one value at a time.
    /// INCREASE/DECREASE give the direction of the shift. STEP (dragging) or CONTINUE (UpdateScene)
    /// says who drives lerpRatio. FORWARD or BACKWARD says whether the move is being completed or
    /// undone. Each FILTER value masks one group.
    /// </summary>
    public enum Movement {
        NONE        = 0,    // 00000000 空
        INCREASE    = 1,    // 00000001 增加
        DECREASE    = 4,    // 00000100 减少
        IDFILTER    = 5,    // 00000101

        STEP        = 8,    // 00001000 单步
        CONTINUE    = 16,   // 00010000 连续
        SCFILTER    = 24,   // 00011000

        FORWARD     = 32,   // 00100000 前进
        BACKWARD    = 64,   // 01000000 后撤
        FBFILTER    = 96,   // 01100000

        /// <summary>
        /// Sum of every flag bit (1+4+8+16+32+64), so any set bit counts as moving.
        /// </summary>
        MOVEFILTER  = 125,
        /*
        total:
        ID          end
        0000        0000    00000000    NONE    
        0000        0001    00000001    INCREASE                
        0000        0100    00000100    DECREASE    
        
        SC          end
        0000        1000    00001000    STEP            
        0001        0000    00010000    CONTINUE        
        
        FB          end
        0010        0000    00100000    FORWARD         
        0100        0000    01000000    BACKWARD        
        */
    }

    public GameObject[] mPrefabs = null;
    /// <summary>
    /// Holds indices into mPrefabs; a scene's GameIdx is a position in this list, not in mPrefabs.
    /// </summary>
    public int[] mGameList = null;

    /// <summary>
    /// Scenes on the route, in ascending PointIdx order, so index 0 has the lowest key point and
    /// the last entry the highest.
    /// </summary>
    private List<GameScene> mActiveScenes = new List<GameScene>();

    public Route mRoute = null;

    /// <summary>
    /// Units of lerpRatio per second; at 10 and 60 fps a key-to-key move takes about six frames.
    /// </summary>
    public float moveSpeed = 10;

    private Movement mMoveState;
    /// <summary>
    /// Progress of the current move, raised by StepIncrease and lowered by StepDecrease. Its
    /// magnitude is the interpolation factor between each scene's PointIdx and DstPointIdx, and a
    /// forward move completes at magnitude 1.
    /// </summary>
    private float lerpRatio;

    /// <summary>
    /// Mouse position at the previous frame of a drag, so mMoveDelta is the per-frame movement.
    /// </summary>
    private Vector3 _mousePosition;
    private Vector3 mMoveDelta = Vector3.zero;

    private bool IsMoving() {
        return (mMoveState & Movement.MOVEFILTER) != 0;
    }

    private void SetStop() {
        mMoveState = Movement.NONE;
    }
    private bool IsIncrease() {
        return (mMoveState & Movement.IDFILTER) == Movement.INCREASE;
    }
    /// <summary>
    /// Each setter clears its group before setting, so a group never holds two flags.
    /// </summary>
    private void SetIncreacse() {
        mMoveState &= ~Movement.IDFILTER;
        mMoveState |= Movement.INCREASE;
    }
    private bool IsDecrease() {
        return (mMoveState & Movement.IDFILTER) == Movement.DECREASE;
    }
    private void SetDecrease() {
        mMoveState &= ~Movement.IDFILTER;
        mMoveState |= Movement.DECREASE;
    }
    private bool IsStep() {
        return (mMoveState & Movement.SCFILTER) == Movement.STEP;
    }
    private void SetStep() {
        mMoveState &= ~Movement.SCFILTER;
        mMoveState |= Movement.STEP;
    }
    private bool IsContinue() {
        return (mMoveState & Movement.SCFILTER) == Movement.CONTINUE;
    }
    private void SetContinue() {
        mMoveState &= ~Movement.SCFILTER;
        mMoveState |= Movement.CONTINUE;
    }
    private bool IsForward() {
        return (mMoveState & Movement.FBFILTER) == Movement.FORWARD;
    }
    private void SetForward() {
        mMoveState &= ~Movement.FBFILTER;
        mMoveState |= Movement.FORWARD;
    }
    private bool IsBackward() {
        return (mMoveState & Movement.FBFILTER) == Movement.BACKWARD;
    }
    private void SetBackward() {
        mMoveState &= ~Movement.FBFILTER;
        mMoveState |= Movement.BACKWARD;
    }

    /// <summary>
    /// Instantiates the prefab for mGameList[gameIdx] on key point pointIdx, at rest (DstPointIdx
    /// equal to PointIdx), so UpdateMove leaves it alone until a move starts.
    /// </summary>
    private GameScene CreateGameScene(int gameIdx, int pointIdx)
    {
        GameObject prefab = Instantiate(mPrefabs[mGameList[gameIdx]]);
        GameScene gScene = prefab.GetComponent<GameScene>();
        gScene.transform.position = mRoute.Evaluate(pointIdx);
        gScene.GameIdx = gameIdx;
        gScene.PointIdx = pointIdx;
        gScene.DstPointIdx = gScene.PointIdx;
        return gScene;
    }

    void Start()
    {
        mRoute = GetComponent<Route>();
        mMoveState = Movement.NONE;

        // The first loop fills MainKey upward with games from the start of mGameList. The second
        // places games from the end of the list below MainKey, inserting at the front to keep
        // ascending order. The condition i >= gameIdx stops it before reusing a game already
        // placed. Example: MainKey 3, 7 keys and 10 games give games 7,8,9,0,1,2,3 on points 0..6.
        int gameIdx = 0;
        for (int i = mRoute.MainKey;
            gameIdx < mGameList.Length && i < mRoute.KeyPointNum;
            gameIdx++, i++)
        {
            mActiveScenes.Add(CreateGameScene(gameIdx, i));
        }

        for (int i = mGameList.Length - 1, j = mRoute.MainKey - 1;
            i >= gameIdx && j >= 0;
            i--, j--)
        {
            mActiveScenes.Insert(0, CreateGameScene(i, j));
        }
    }
	
    void Update()
    {
        // Order matters: input is read, turned into movement flags, then applied in the same
        // frame.
        GetControl();
        ProcessControl();
        UpdateScene();
    }

    void GetControl() {
        mCtlState = CTLState.NONE;

        // B is checked after F, so pressing both reads as DECREASE; any mouse-button state below
        // overrides either key.
        if (Input.GetKeyDown(KeyCode.F)) {
            mCtlState = CTLState.INCREASE;
        }
        if (Input.GetKeyDown(KeyCode.B)) {
            mCtlState = CTLState.DECREASE;
        }

        if (Input.GetMouseButtonDown(0)) {
            _mousePosition = Input.mousePosition;
            mCtlState = CTLState.TOUCHDOWN;
        } else if (Input.GetMouseButton(0)) {
            mCtlState = CTLState.TOUCHMOVE;
            mMoveDelta = Input.mousePosition - _mousePosition;
            _mousePosition = Input.mousePosition;
        } else if (Input.GetMouseButtonUp(0)) {
            mCtlState = CTLState.TOUCHUP;
        }
    }

    void ProcessControl() {
        switch (mCtlState) {
            case CTLState.INCREASE:
                if (!CanIncrease()) {
                    break;
                }

                // With no move running, every scene gets a destination one key up, then the scene
                // on the last key is recycled to the front before it would run off the route.
                if (!IsMoving()) {
                    StartIncrease();
                    CheckInvalidOnStartMove(true);
                }

                // Pressing against a running move flips it between completing and undoing, e.g. a
                // forward decrease becomes a backward one that winds lerpRatio back to 0.
                // Otherwise a fresh move is set forward, and one already backward stays so.
                if (IsDecrease()) {
                    if (IsBackward()) {
                        SetForward();
                    } else {
                        SetBackward();
                    }
                } else if (!IsBackward()) {
                    SetForward();
                }
                // CONTINUE hands stepping to UpdateScene until the move ends.
                SetIncreacse();
                SetContinue();
                break;
            case CTLState.DECREASE:
                if (!CanDecrease()) {
                    break;
                }

                if (!IsMoving()) {
                    StartDecrease();
                    CheckInvalidOnStartMove(false);
                }

                if (IsIncrease()) {
                    if (IsBackward()) {
                        SetForward();
                    } else {
                        SetBackward();
                    }
                } else if (!IsBackward()) {
                    SetForward();
                }
                SetDecrease();
                SetContinue();
                break;
            case CTLState.TOUCHDOWN:
                // Touching during a key-driven move switches it to STEP, so UpdateScene stops
                // advancing it and the drag takes over.
                if (IsMoving()) {
                    SetStep();
                }
                break;
            case CTLState.TOUCHMOVE:
                // Dragging right decreases and dragging left increases. Each frame of drag moves
                // lerpRatio by one speed step, however far the mouse moved.
                if (Mathf.Abs(mMoveDelta.x) < float.Epsilon) {
                    // do nothing
                } else if (mMoveDelta.x > 0) {
                    if (!CanDecrease()) {
                        break;
                    }

                    if (!IsMoving()) {
                        StartDecrease();
                        CheckInvalidOnStartMove(false);
                    }
                    
                    if (IsIncrease()) {
                        if (IsBackward()) {
                            SetForward();
                        } else {
                            SetBackward();
                        }
                    } else if (!IsBackward()) {
                        SetForward();
                    }
                    SetDecrease();
                    StepDecrease();
                    UpdateMove();
                }
                else {
                    if (!CanIncrease()) {
                        break;
                    }
                    
                    if (!IsMoving()) {
                        StartIncrease();
                        CheckInvalidOnStartMove(true);
                    }
                    
                    if (IsDecrease()) {
                        if (IsBackward()) {
                            SetForward();
                        } else {
                            SetBackward();
                        }
                    } else if (!IsBackward()) {
                        SetForward();
                    }
                    SetIncreacse();
                    StepIncrease();
                    UpdateMove();
                }
                break;
            case CTLState.TOUCHUP:
                // On release, a finished forward move is committed and a backward one near zero is
                // undone. Otherwise the move is finished under CONTINUE: forward past halfway (0.7
                // goes on to 1), backward below it (0.3 returns to 0). A tap with no move leaves
                // lerpRatio at 0 and changes nothing.
                if (Mathf.Abs(lerpRatio) >= 1) {
                    if (IsForward()) {
                        FinishForward();
                        SetStop();
                    }
                } else if (Mathf.Abs(lerpRatio) <= 0.01f) {
                    if (IsBackward()) {
                        // Runs before FinishBackward because it reads the neighbour's DstPointIdx,
                        // which FinishBackward resets.
                        CheckInvalidOnStopMove(IsIncrease());
                        FinishBackward();
                        SetStop();
                    }
                } else if (Mathf.Abs(lerpRatio) > 0.5f) {
                    SetForward();
                    SetContinue();
                } else {
                    SetBackward();
                    SetContinue();
                }
                break;
            default:
                break;
        }
        // Clears the event so it is consumed only once.
        mCtlState = CTLState.NONE;
    }

    void UpdateScene() {

        if (!IsMoving()) {
            return;
        }

        bool bStop = false;

        // Only CONTINUE steps here; while dragging, ProcessControl steps instead and this method
        // only checks completion.
        if (IsContinue()) {
            if (IsIncrease()) {
                bStop = StepIncrease();
            } else if (IsDecrease()) {
                bStop = StepDecrease();
            }
            UpdateMove();
        }

        // Forward ends at magnitude 1; Mathf.Lerp clamps, so an overshoot such as 1.08 still lands
        // on the destination. Backward ends when the step crossed zero, e.g. 0.05 to -0.12.
        if (IsForward()) {
            if (Mathf.Abs(lerpRatio) >= 1) {
                FinishForward();
                SetStop();
            }
        } else if (IsBackward()) {
            if (bStop) {
                CheckInvalidOnStopMove(IsIncrease());
                FinishBackward();
                SetStop();
            }
        }

    }

    /// <summary>
    /// PointIdx stays the origin of the move until FinishForward commits the destination.
    /// </summary>
    void StartIncrease() {
        for (int i = 0; i < mActiveScenes.Count; i++) {
            mActiveScenes[i].DstPointIdx = mActiveScenes[i].PointIdx + 1;
        }
    }

    void StartDecrease() {
        for (int i = 0; i < mActiveScenes.Count; i++) {
            mActiveScenes[i].DstPointIdx = mActiveScenes[i].PointIdx - 1;
        }
    }

    /// <summary>
    /// Commits the move: destinations become current points and progress resets for the next move.
    /// </summary>
    void FinishForward() {
        for (int i = 0; i < mActiveScenes.Count; i++) {
            mActiveScenes[i].PointIdx = mActiveScenes[i].DstPointIdx;
        }
        lerpRatio = 0;
    }

    /// <summary>
    /// Cancels the move: destinations are pulled back to the current points.
    /// </summary>
    void FinishBackward() {
        for (int i = 0; i < mActiveScenes.Count; i++) {
            mActiveScenes[i].DstPointIdx = mActiveScenes[i].PointIdx;
        }
        lerpRatio = 0;
    }
    
    void UpdateMove() {
        for (int i = 0; i < mActiveScenes.Count; i++) {
            // Scenes at rest, such as one just recycled, keep their position.
            if (mActiveScenes[i].PointIdx == mActiveScenes[i].DstPointIdx) {
                continue;
            }
            mActiveScenes[i].gameObject.transform.position =
                mRoute.Evaluate(mActiveScenes[i].PointIdx, mActiveScenes[i].DstPointIdx, Mathf.Abs(lerpRatio));
        }
    }

    bool StepIncrease() {
        float oldRatio = lerpRatio;

        lerpRatio += moveSpeed * Time.deltaTime;
        // True only when the sign flipped; from exactly 0 the product is 0, so starting a move
        // never reports a stop.
        return oldRatio * lerpRatio < 0;
    }

    bool StepDecrease() {
        float oldRatio = lerpRatio;

        lerpRatio -= moveSpeed * Time.deltaTime;
        return oldRatio * lerpRatio < 0;
    }

    /// <summary>
    /// Index 0 holds the lowest point, so only it needs checking; the Count test also keeps the
    /// recycle methods from taking a modulo by zero.
    /// </summary>
    public bool CanIncrease() {
        return mActiveScenes.Count > 0
            && mActiveScenes[0].PointIdx < mRoute.MainKey;
    }

    public bool CanDecrease() {
        return mActiveScenes.Count > 0
            && mActiveScenes[mActiveScenes.Count - 1].PointIdx > mRoute.MainKey;
    }

    /// <summary>
    /// Before a move starts, recycles the end scene that would leave the route: on increase, the
    /// last scene if it sits on the final key; on decrease, the first if it sits on key 0. It takes
    /// the game before (increase) or after (decrease) its new neighbour in mGameList, wrapping:
    /// with 10 games, a neighbour of game 0 gives game 9. The object is reused when that game index
    /// already matches, otherwise replaced.
    /// </summary>
    void CheckInvalidOnStartMove(bool bIncrease) {
        int listNum = mActiveScenes.Count;
        int gameIdx = bIncrease ? (listNum - 1) : 0;
        int pointIdx = bIncrease ? (mRoute.KeyPointNum - 1) : 0;
        GameScene gScene = mActiveScenes[gameIdx];

        if (gScene.PointIdx == pointIdx) {
            // The neighbour is at the opposite end, read before removal. With one element removed,
            // the insert at nextGIdx puts the scene at the front (increase) or appends it
            // (decrease).
            int nextGIdx = ((bIncrease ? (gameIdx + 1) : (gameIdx + listNum - 1)) % listNum);
            int mgNum = mGameList.Length;
            GameScene nextGScene = mActiveScenes[nextGIdx];
            int nextGameIdx = nextGScene.GameIdx;
            nextGameIdx = ((bIncrease ? (nextGameIdx - 1 + mgNum) : (nextGameIdx + 1)) % mgNum);

            mActiveScenes.Remove(gScene);
            if (gScene.GameIdx != nextGameIdx) {
                DestroyImmediate(gScene.gameObject);
                gScene = null;

                GameObject prefab = Instantiate(mPrefabs[mGameList[nextGameIdx]]);
                gScene = prefab.GetComponent<GameScene>();
                gScene.GameIdx = nextGameIdx;
            }
            // Placed at rest on the neighbour's starting key, filling the key the neighbour is
            // leaving.
            gScene.PointIdx = gScene.DstPointIdx = nextGScene.PointIdx;
            gScene.transform.position = mRoute.Evaluate(gScene.PointIdx);
            mActiveScenes.Insert(nextGIdx, gScene);
        }
    }

    /// <summary>
    /// After a backward move, an end scene in the current direction whose PointIdx equals
    /// DstPointIdx took no part in the move. It is sent back to the other end with the game
    /// adjacent to its neighbour there, placed on that neighbour's DstPointIdx.
    /// </summary>
    void CheckInvalidOnStopMove(bool bIncrease) {
        int listNum = mActiveScenes.Count;
        int gameIdx = bIncrease ? (listNum - 1) : 0;
        int pointIdx = bIncrease ? 0 : (mRoute.KeyPointNum - 1);
        GameScene gScene = mActiveScenes[gameIdx];

        if (gScene.PointIdx == gScene.DstPointIdx) {
            int nextGIdx = ((bIncrease ? (gameIdx + 1) : (gameIdx + listNum - 1)) % listNum);
            int mgNum = mGameList.Length;
            GameScene nextGScene = mActiveScenes[nextGIdx];
            int nextGameIdx = nextGScene.GameIdx;
            nextGameIdx = ((bIncrease ? (nextGameIdx - 1 + mgNum) : (nextGameIdx + 1)) % mgNum);

            mActiveScenes.Remove(gScene);
            if (gScene.GameIdx != nextGameIdx) {
                DestroyImmediate(gScene.gameObject);
                gScene = null;

                GameObject prefab = Instantiate(mPrefabs[mGameList[nextGameIdx]]);
                gScene = prefab.GetComponent<GameScene>();
                gScene.GameIdx = nextGameIdx;
            }
            gScene.DstPointIdx = gScene.PointIdx = nextGScene.DstPointIdx;
            gScene.transform.position = mRoute.Evaluate(gScene.PointIdx);
            mActiveScenes.Insert(nextGIdx, gScene);
        }
    }
}
