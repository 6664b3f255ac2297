/*
 * Converts points between screen pixels, canvas UI units and world space, and tests points against
 * grid cells and rectangles. The UI conversions read the scale and screen centre that
 * ImageTool.Init stores, so Init must run first. Rectangles here keep x as the left edge and y as
 * the top edge, with height running downward. Rtf2Rect builds such rectangles from a centre,
 * MakeGrid splits them into cell centres, and MakeRectPoly with IsInPolygons gives a ray-cast
 * point test. The comparers sort points into, or out of, the order MakeGrid produces.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 坐标系转换
/// </summary>
public class CoordinateTool  {

    /// <summary>
    /// 屏幕到UI坐标系
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public static Vector3 Screen2UI(Vector3 v) {
        // Computes (v - MZero) * Scale, so the screen centre maps to UI (0,0). With a 1920x1080
        // screen and a 1280x720 canvas, Scale is about 0.667 and MZero is (960,540), so pixel
        // (1920,1080) becomes (640,360). z is dropped.
        Vector3 tmp = new Vector3(v.x * ImageTool.Scale.x, v.y * ImageTool.Scale.y, 0);
        tmp.x -= ImageTool.MZero.x * ImageTool.Scale.x;
        tmp.y -= ImageTool.MZero.y * ImageTool.Scale.y;
        return tmp;
    }

    /// <summary>
    /// UI到屏幕坐标系
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public static Vector3 UI2Screen(Vector3 v)
    {
        // Inverse of Screen2UI: it adds the scaled centre back, then divides by Scale, so Scale
        // must be non-zero.
        v.x += ImageTool.MZero.x * ImageTool.Scale.x;
        v.y += ImageTool.MZero.y * ImageTool.Scale.y;
        Vector3 tmp =new Vector3(v.x / ImageTool.Scale.x, v.y / ImageTool.Scale.y, 0);
        return tmp;
    }

    /// <summary>
    /// 屏幕坐标向世界坐标转换
    /// </summary>
    /// <param name="cam">摄像机</param>
    /// <param name="v">屏幕坐标</param>
    /// <returns>世界坐标</returns>
    public static Vector3 Screen2World(Camera cam,Vector3 v) {
        // Unity reads v.z as the distance in front of the camera, so the caller supplies it; the
        // result is flattened to z = 0.
        Vector3 pos = cam.ScreenToWorldPoint(v);
        pos.z = 0;
        return pos;
    }

    /// <summary>
    /// 捕获RectTransform转为 Rect
    /// </summary>
    /// <param name="rtf"></param>
    /// <param name="scale">坐标系转换</param>
    /// <returns></returns>
    public static Rect Rtf2Rect(RectTransform rtf,Vector2 scale) {
        // anchoredPosition3D is taken as the centre and y becomes the top edge. For example,
        // position (100,50), size 200x100 and scale (1,1) give x=0, y=100, width 200, height 100.
        return new Rect {
            x = rtf.anchoredPosition3D.x - rtf.rect.width / 2 * scale.x,
            y = rtf.anchoredPosition3D.y + rtf.rect.height / 2 * scale.y,
            width = rtf.rect.width*scale.x , 
            height = rtf.rect.height*scale.y
        };
    }

    /// <summary>
    /// 获取Rect
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="rect"></param>
    /// <param name="scale">坐标系转换</param>
    /// <returns></returns>
    public static Rect Rtf2Rect(Vector3 pos, Rect rect, Vector2 scale)
    {
        return new Rect
        {
            x = pos.x - rect.width / 2 * scale.x,
            y = pos.y + rect.height / 2 * scale.y,
            width = rect.width * scale.x,
            height = rect.height * scale.y,
        };
    }

    /// <summary>
    /// 矩形划分块儿
    /// </summary>
    /// <param name="rectT">矩形</param>
    /// <param name="row">行</param>
    /// <param name="col">列</param>
    /// <returns></returns>
    public static Vector3[] GetPoints(RectTransform rectT, int row, int col, Vector2 sacle) {
        return MakeGrid(Rtf2Rect(rectT, sacle), row, col);
    }

    /// <summary>
    /// 矩形划分块儿
    /// </summary>
    /// <param name="rect">矩形</param>
    /// <param name="row">行</param>
    /// <param name="col">列</param>
    /// <returns></returns>
    public static Vector3[] GetPoints(Vector3 pos, Rect rect, int row, int col, Vector2 sacle) {
        return MakeGrid(Rtf2Rect(pos, rect, sacle), row, col);
    }

    /// <summary>
    /// 矩形划分块儿
    /// </summary>
    /// <param name="r">矩形</param>
    /// <param name="row">行</param>
    /// <param name="col">列</param>
    /// <returns></returns>
    public static Vector3[] MakeGrid(Rect r, int row, int col) {
        // If row or col is zero, the array is empty and the loops never run.
        int len = row * col;
        Vector3[] points = new Vector3[len];
        float x = r.x;
        float y = r.y;
        float width = r.width;
        float height = r.height;
        float unitWidth = width / col;
        float unitHeight = height / row;
        // Cell centres are filled row by row from the top edge downward, left to right. For
        // example, x=0, y=100, 200x100, row=2, col=2 gives 100x50 cells and points (50,75),
        // (150,75), (50,25), (150,25).
        for (int i = 0; i < row; i++) {
            for (int j = 0; j < col; j++)
            {
                int index = i * col + j;//一维下坐标
                points[index] = new Vector3
                {
                    x = x + (j + 0.5f) * unitWidth,
                    y = y - (i + 0.5f) * unitHeight,
                    z = 0
                };
            }
        }
        return points;
    }

    /// <summary>
    /// 构造矩形多边形
    /// </summary>
    /// <param name="r"></param>
    /// <returns></returns>
    public static Vector3[] MakeRectPoly(Rect r) {
        // Lists the corners clockwise from the top-left and repeats the first one to close the
        // outline. The zero-length closing edges are horizontal, so IsInPolygons skips them.
        Vector3[] RectPolygons = new Vector3[5];
        float w = r.width;
        float h = r.height;
        float x = r.x;
        float y = r.y;
        RectPolygons[0] = new Vector3(x, y, 0);
        RectPolygons[1] = new Vector3(x + w, y, 0);
        RectPolygons[2] = new Vector3(x + w, y - h, 0);
        RectPolygons[3] = new Vector3(x, y - h, 0);
        RectPolygons[4] = new Vector3(x, y, 0);
        return RectPolygons;
    }

    /// <summary>
    /// 射线与多边形碰撞检测
    /// </summary>
    /// <param name="RectPolygons"></param>
    /// <param name="v"></param>
    /// <returns></returns>
    public static bool IsInPolygons(Vector3[] RectPolygons,Vector3 v) {
        // Casts a ray from v toward +x and counts the edges it crosses; an odd count means inside.
        // Each edge covers y in [min, max), so a vertex shared by two edges is counted once.
        int counter = 0;
        int tmpCount = RectPolygons.Length;
        for (int i = 0; i < tmpCount; ++i) {
            Vector3 s = RectPolygons[i];
            Vector3 e = RectPolygons[(i + 1) % tmpCount];
            if (s.y == e.y) {
                continue;
            }
            if (v.y < Mathf.Min(s.y, e.y)) {
                continue;
            }
            if (v.y >= Mathf.Max(s.y, e.y)) {
                continue;
            }
            double x = (double)(v.y - s.y) * (double)(e.x - s.x) / (e.y - s.y) + s.x;
            if (x > v.x)
            {
                counter++;
            }
        }
        // For rect x=0, y=100, 200x100, point (50,75) crosses only the right edge at x=200, so
        // counter is 1 and the result is true. Points on the left or bottom edge count as inside,
        // points on the right or top edge as outside, and an empty array yields false.
        return ((counter % 2) == 1);
    }

    /// <summary>
    /// 射线法判断点与矩形碰撞
    /// </summary>
    /// <param name="r"></param>
    /// <param name="v"></param>
    /// <returns></returns>
    public static bool IsInRect(Rect r, Vector3 v) {
        return IsInPolygons(MakeRectPoly(r), v);
    }
}

/// <summary>
/// 升序
/// </summary>
public class Vecter3SortAsc : System.Collections.Generic.IComparer<Vector3>
{
    public int Compare(Vector3 v1, Vector3 v2)
    {
        // Puts larger y first and, for equal y, smaller x first, which is the top-down,
        // left-to-right order of MakeGrid.
        if (v1.y < v2.y)
        {
            return 1;
        }
        if (v1.y > v2.y)
        {
            return -1;
        }
        if (v1.y == v2.y)
        {
            if (v1.x > v2.x)
            {
                return 1;
            }
            if (v1.x < v2.x)
            {
                return -1;
            }
            if (v1.x == v2.x)
            {
                return 0;
            }
        }
        return 0;
    }
}


/// <summary>
/// 降序
/// </summary>
public class Vecter3SortDesc : System.Collections.Generic.IComparer<Vector3>
{
    public int Compare(Vector3 v1, Vector3 v2)
    {
        // Exact reverse of Vecter3SortAsc: smaller y first, then larger x first.
        if (v1.y > v2.y)
        {
            return 1;
        }
        if (v1.y < v2.y)
        {
            return -1;
        }
        if (v1.y == v2.y)
        {
            if (v1.x < v2.x)
            {
                return 1;
            }
            if (v1.x > v2.x)
            {
                return -1;
            }
            if (v1.x == v2.x)
            {
                return 0;
            }
        }
        return 0;
    }
}
