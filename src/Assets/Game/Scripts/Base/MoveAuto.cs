/*
 * Moves a UI element through TargetPoints one point at a time after an optional delay, either by
 * linear interpolation or by stepping with ImageTool.MoveImage, and can turn it to face its
 * heading. BeginMove starts a run and LateUpdate advances it each frame. IsOk turns true at the
 * last point, after which the object is shown or hidden per EndShow and the component disables
 * itself.
 */
using UnityEngine;

/// <summary>
/// 自动走动物体效果
/// </summary>
public class MoveAuto : MonoBehaviour {
    /// <summary>
    /// 目标点
    /// </summary>
    public Vector3[] TargetPoints;

    /// <summary>
    /// 结束后显示
    /// </summary>
    public bool EndShow;

    /// <summary>
    /// 跟随角度移动
    /// </summary>
    public bool FollowAngle;
    /// <summary>
    /// 延时时间
    /// </summary>
    public float DelayTime;
    /// <summary>
    /// 路过的点匀速移动
    /// true 匀速 false ：变速
    /// </summary>
    public bool Uniform;

    RectTransform RectT;
    /// <summary>
    /// 移动的目标点
    /// </summary>
    Vector3 movePoint;
    /// <summary>
    /// 当前点
    /// </summary>
    Vector3 curPoint;

    Vector3 tmpPos;

    int _Index;
    bool _Move;

    float _time;

    /// <summary>
    /// 运行是否完毕
    /// </summary>
    public bool IsOk = true;

    /// <summary>
    /// 移动步长
    /// </summary>
    public float MoveDelta = 0.1f;

    void Start () {
        RectT = GetComponent<RectTransform>();
    }
	
    void LateUpdate()
    {
        if (!_Move)
            return;
        // DelayTime is counted down in place and never restored, so only the first run after it is
        // set waits.
        DelayTime -= Time.deltaTime;
        if (DelayTime > 0)
            return;
        IsOk = move();
    
    }


    /// <summary>
    /// With FollowAngle the element's local right axis is turned to point from its current position
    /// toward the target.
    /// </summary>
    bool move()
    {
        if (FollowAngle)
            RectT.transform.rotation = Quaternion.FromToRotation(Vector3.right, movePoint - RectT.anchoredPosition3D);
        if (Uniform)
        {
            // _time grows by MoveDelta per frame, not per second, and Lerp clamps it at 1. With
            // MoveDelta 0.1 each segment takes about ten frames whatever its length; within 0.5
            // units the element snaps to the point and the next segment starts from there.
            _time += MoveDelta;
            tmpPos = Vector3.Lerp(curPoint, movePoint, _time);
            if (Vector3.Distance(tmpPos, movePoint) > 0.5f)
            {
                RectT.anchoredPosition3D = tmpPos;
            }
            else {
                _Index++;
                RectT.anchoredPosition3D = movePoint;
                if (_Index >= TargetPoints.Length)
                {
                    IsOk = true;
                    _Move = false;
                    gameObject.SetActive(EndShow);
                    this.enabled = false;
                    return true;
                }
                _time = 0;
                curPoint = movePoint;
                movePoint = TargetPoints[_Index];
            }
        }
        else
        {

            if (ImageTool.MoveImage(ref RectT, movePoint, MoveDelta))
            {
                _Index++;
                if (_Index >= TargetPoints.Length)
                {
                    IsOk = true;
                    _Move = false;
                    gameObject.SetActive(EndShow);
                    this.enabled = false;
                    return true;
                }

                movePoint = TargetPoints[_Index];
            }
        }
        return false;
    }


    /// <summary>
    /// TargetPoints must be non-empty because index 0 is read; the run starts from the element's
    /// current anchored position.
    /// </summary>
    public void BeginMove() {
        _Move = true;
        _Index = 0;
        _time = 0;
        IsOk = false;
        if (RectT == null)
            RectT = GetComponent<RectTransform>();

        gameObject.SetActive(true);
        curPoint = RectT.anchoredPosition3D;
        movePoint = TargetPoints[_Index];
        //设置角度
        if (FollowAngle)
        {
            RectT.transform.rotation = Quaternion.FromToRotation(Vector3.right, movePoint - RectT.anchoredPosition3D);
        }

        this.enabled = true;

    }

    public RectTransform GetTrans() {

        return RectT;
    }
}
