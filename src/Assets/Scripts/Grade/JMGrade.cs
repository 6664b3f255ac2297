/*
 * Generates one difficulty setup per game. Each Grade subclass pairs GL_ float arrays with shared
 * static Arr_ string arrays and passes each pair to base Grade helpers such as GetZDS, GetSF or
 * GetWJ to draw a single setting. MakeGrade first creates a new CurAch tagged with the game item.
 * It then loops, drawing the settings the game's rules constrain and redrawing until they pass,
 * and afterwards draws the settings no rule touches. The Pos/Len constants lay out consecutive
 * segments, each starting where the previous one ends, and the Len values size the Arr_ arrays.
 * GetXLJG and GetXLSX write into CurAch, so CurAch must exist before they run.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

/// 难度等级的表示
[Serializable]
public class JMGrade : Grade {
	public const int WJPos = 1;
	public const int WJLen = 4;

	/// <summary>
	/// The segments follow one another: WJ 1–4, DA 5–7, ZDS 8–10, ZHK 11–13, SF 14–16, SZ 17–18.
	/// </summary>
	public const int DAPos = WJPos + WJLen;
	public const int DALen = 3;

  public const int ZDSPos = DAPos + DALen;
  public const int ZDSLen = 3;

  public const int ZHKPos = ZDSPos + ZDSLen;
  public const int ZHKLen = 3;

  public const int SFPos = ZHKPos + ZHKLen;
  public const int SFLen = 3;

  public const int SZPos = SFPos + SFLen;
  public const int SZLen = 2;


  //物件信息
  public float[] GL_WJ;

  //物件编码
  public int WJ;


  //舞台大小
  public float[] GL_DA;

  //舞台大小编码
  public int DA;


  //舞台上的总数
  public float[] GL_ZDS;

  //舞台上的总数
  public int ZDS = -1;


  //手里的物件数量
  public float[] GL_ZHK;
  //手里的物件数量编码
  public int ZHK;


  //算法信息
  public float[] GL_SF;
  //算法信息编码
  public enum_Calculation SF;


  //算数补充
  public float[] GL_SZ;
  public enum_SHUZI SZ;
    
  /// <summary>
  /// These are static, so every JMGrade instance shares them; each array is sized by its Len
  /// constant.
  /// </summary>
  public static string[] Arr_WJ = new string[WJLen];
  public static string[] Arr_DA = new string[DALen];
  public static string[] Arr_ZDS = new string[ZDSLen];
  public static string[] Arr_ZHK = new string[ZHKLen];
  public static string[] Arr_SF = new string[SFLen];
  public static string[] Arr_SZ = new string[SZLen];


  /// <summary>
  /// 每次难度生成方法
  /// </summary>
  public override bool MakeGrade()
  {
    //是否已生成符合要求的值
    bool iscontinue = false;

    //系统加载难度级别时产生的成就对象既不会有id值也不会
    CurAch = new AchievementItem();

    // CurAch is replaced on every call, so AcJS from an earlier generation never carries over.
    CurAch.AcType = enum_GameItem.MfdJM;
    //循环读取数据
    int num = 0;
    // Allows up to 100 attempts, each drawing ZDS, ZHK and SF together, which the rules below
    // either reject or adjust. After 100 rejected attempts an error is logged and false is
    // returned, and WJ, DA and SZ are never drawn.
    while (!iscontinue)
    {
      num++;
      if (num > 100)
      {
        Debug.LogError("Error");
        return false;
      }

      // A failed ZDS draw still counts as an attempt.
      if (!this.GetZDS(this.GL_ZDS, Arr_ZDS, ref ZDS))
      {
        iscontinue = false;
        continue;
      }

      this.GetZHK(this.GL_ZHK, Arr_ZHK, ref ZHK);

      this.GetSF(this.GL_SF, Arr_SF, ref SF);
      
      //总数10或以下                    
      //手里最多只有2件
      if (ZDS <= 10 && ZHK > 2)
      {
        iscontinue = false;
        continue;
      }

      //总数11以上                   
      // 手里必须有2件或以上
      if (ZDS > 10 && ZHK <= 1)
      {
        // This raises ZHK instead of rejecting the draw: ZDS 12 with ZHK 1 becomes ZHK 2.
        ZHK = 2;
      }

      //总数2或以下
      //手里必须有1件
      if (ZDS < 2 && ZHK > 1)
      {
        // ZDS 1 with ZHK 2 becomes ZHK 1, which then passes only with SF Count, because the next
        // rule rejects ZHK 1 for any other SF.
        ZHK = 1;
      }

      //自由加减
      //手里至少有两件，才允许
      if (SF != enum_Calculation.Count && ZHK <= 1)
      {
        iscontinue = false;
        continue;
      }

      //连续计数
      //手里只有一件
      if (SF == enum_Calculation.Count && ZHK > 2)
      {
        iscontinue = false;
        continue;
      }

      //减法时候
      //如果总数不满足需求
      if (ZDS <= 2 && SF == enum_Calculation.Subtraction)
      {
        iscontinue = false;
        continue;
      }
            
      // ZHK above 2 can only get here with ZDS above 10, since smaller totals with ZHK above 2
      // were rejected earlier.
      if (ZHK > 2) {
        CurAch.AcJS = "210";
      }
      iscontinue = true;
      // Logs how many attempts the accepted draw needed.
      Debug.Log(num);
    }
    
    // No rule involves these three settings, so they are drawn once, after a combination is
    // accepted.
    this.GetWJ(GL_WJ, Arr_WJ, ref WJ);
    this.GetDA(GL_DA, Arr_DA, ref DA);
    this.GetSZBS(this.GL_SZ, Arr_SZ, ref this.SZ);

    return true;
  }

}

/// <summary>
/// Applies the same ZDS/ZHK/SF rules as JMGrade, with DKWJ in place of DA and no SZ; the segments
/// are WJ 1–4, DKWJ 5–7, ZDS 8–10, ZHK 11–13, SF 14–16.
/// </summary>
[Serializable()]
public class DBCGrade : Grade
{
  public const int WJPos = 1;
  public const int WJLen = 4;

  public const int DKWJPos = WJPos + WJLen;
  public const int DKWJLen = 3;

  public const int ZDSPos = DKWJPos + DKWJLen;
  public const int ZDSLen = 3;
  

  public const int ZHKPos = ZDSPos + ZDSLen;
  public const int ZHKLen = 3;
  

  public const int SFPos = ZHKPos + ZHKLen;
  public const int SFLen = 3;
  

  //物件信息
  public float[] GL_WJ;

  //物件编码
  public int WJ;

  //空白物件信息
  public float[] GL_DKWJ;

  //空白物件编码
  public int DKWJ;

  //舞台上的总数
  public float[] GL_ZDS;
  //舞台上的总数
  public int ZDS;

  //手里的物件数量
  public float[] GL_ZHK;
  //手里的物件数量编码
  public int ZHK;


  //算法信息
  public float[] GL_SF;
  //算法信息编码
  public enum_Calculation SF;
  

  public static string[] Arr_WJ = new string[WJLen];
  public static string[] Arr_DKWJ = new string[DKWJLen];
  public static string[] Arr_ZDS = new string[ZDSLen];
  public static string[] Arr_ZHK = new string[ZHKLen];
  public static string[] Arr_SF = new string[SFLen];
  
  /// <summary>
  /// 计算游戏难度级别的每级情况，并保存
  /// </summary>
  public override bool MakeGrade()
  {
    //系统加载难度级别时产生的成就对象既不会有id值也不会
    CurAch = new AchievementItem();

    CurAch.AcType = enum_GameItem.MfdDBC;

    bool goahead = false;
    // There is no attempt limit here: the loop ends only when a draw passes every rule, so the
    // method always returns true.
    while (!goahead)
    { 
      if (!this.GetZDS(this.GL_ZDS, Arr_ZDS, ref ZDS))
      {
        goahead = false;
        continue;
      }

      this.GetZHK(this.GL_ZHK, Arr_ZHK, ref ZHK);

      this.GetSF(this.GL_SF, Arr_SF, ref SF);

      //总数10或以下                    
      //手里最多只有2件
      if (ZDS <= 10 && ZHK > 2)
      {
        goahead = false;
        continue;
      }

      //总数11以上                   
      // 手里必须有2件或以上
      if (ZDS > 10 && ZHK <= 1)
      {
        ZHK = 2;
      }

      //总数2或以下
      //手里必须有1件
      if (ZDS < 2 && ZHK > 1)
      {
        ZHK = 1;
      }

      //自由加减
      //手里至少有两件，才允许
      if (SF != enum_Calculation.Count && ZHK <= 1)
      {
        goahead = false;
        continue;
      }

      //连续计数
      //手里只有一件
      if (SF == enum_Calculation.Count && ZHK > 2)
      {
        goahead = false;
        continue;
      }

      //减法时候
      //如果总数不满足需求
      if (ZDS <= 2 && SF == enum_Calculation.Subtraction)
      {
        goahead = false;
        continue;
      }

      if (ZHK > 2) {
        CurAch.AcJS = "210";
      }
      goahead = true;

    }

    // WJ and DKWJ are unconstrained and are drawn once after the loop.
    this.GetWJ(this.GL_WJ, Arr_WJ, ref WJ);
    this.GetDKWJ(this.GL_DKWJ, Arr_DKWJ, ref DKWJ);
        
    return true;
  }

}

/// <summary>
/// XHCGrade 顺逆查
/// </summary>
[Serializable()]
public class XHCGrade : Grade
{
  /// <summary>
  /// 列车长度
  /// </summary>
  public const int XLCDPos = 1;
  /// <summary>
  /// The segments run XLCD 1–6, XLKQ 7–9, XLQS 10–14, XLJG 15–19, XLPX 20–21, WJ 22–25, so XLQSPos
  /// is 10; MakeGrade also uses that value as the JustTen step.
  /// </summary>
  public const int XLCDLen = 6;

  /// <summary>
  /// 空车
  /// </summary>
  public const int XLKQPos = XLCDPos + XLCDLen;
  public const int XLKQLen = 3;

  /// <summary>
  /// 起始位置
  /// </summary>
  public const int XLQSPos = XLKQPos + XLKQLen;
  public const int XLQSLen = 5;

  /// <summary>
  /// 间隔
  /// </summary>
  public const int XLJGPos = XLQSPos + XLQSLen;
  public const int XLJGLen = 5;

  /// <summary>
  /// 排序方式
  /// </summary>
  public const int XLPXPos = XLJGPos + XLJGLen;
  public const int XLPXLen = 2;

  /// <summary>
  /// 物件
  /// </summary>
  public const int WJPos = XLPXPos + XLPXLen;
  public const int WJLen = 4;

  /// <summary>
  /// 列车长度
  /// </summary>
  public float[] GL_XLCD;
  /// <summary>
  /// 返回真实的列车长度
  /// </summary>
  /// <returns>列车长度</returns>
  public int GetXLCD()
  {
    // The looked-up value is raised by one, so 5 gives a train length of 6.
    this.XLCD = this.GetIntValue(this.GL_XLCD, Arr_XLCD) + 1;
    return this.XLCD;
  }
  /// <summary>
  /// 列车长度
  /// </summary>
  public int XLCD;

  /// <summary>
  /// 空车
  /// </summary>
  public float[] GL_XLKQ;
  /// <summary>
  /// 返回真实的空车数
  /// </summary>
  /// <returns>空车数</returns>
  public int GetXLKQ()
  {
    // Taken as returned, without the +1 that XLCD gets.
    this.XLKQ = this.GetIntValue(this.GL_XLKQ, Arr_XLKQ);
    return this.XLKQ;
  }
  /// <summary>
  /// 空车
  /// </summary>
  public int XLKQ;

  /// <summary>
  /// 起点
  /// </summary>
  public float[] GL_XLQS;
  /// <summary>
  /// 返回真实的起点
  /// </summary>
  /// <returns>一个骗异值的起点</returns>
  public int GetXLQS()
  {
    int index = 0;
    this.GetIntValue(this.GL_XLQS, Arr_XLQS, out index);
    // index picks an entry of Arr_XLQS, and the start is drawn between the entry before it plus
    // one and the entry itself. For example, neighbouring entries 10 and 20 with index 1 give
    // Random(11, 20, true). The entries must parse as integers, or Convert.ToInt32 throws.
    if (index > 0)
    {
      this.XLQS = DataTool.Random((Convert.ToInt32(Arr_XLQS[index - 1]) + 1), Convert.ToInt32(Arr_XLQS[index]), true);
    }
    else
    {
      this.XLQS = DataTool.Random((1), Convert.ToInt32(Arr_XLQS[index]), false);  //避免为0的情况
    }

    return this.XLQS;
  }

  /// <summary>
  /// 起点
  /// </summary>
  public int XLQS;

  /// <summary>
  /// 间隔
  /// </summary>
  public float[] GL_XLJG;

  /// <summary>
  /// 间隔
  /// </summary>
  public enum_QueueInterval XLJG;
  public enum_QueueInterval GetXLJG()
  {
    string str = this.GetStrValue(this.GL_XLJG, Arr_XLJG);
    // The chosen string must be an enum_QueueInterval name, or Enum.Parse throws; it is also
    // stored as CurAch.AcJS.
    this.XLJG = (enum_QueueInterval)Enum.Parse(typeof(enum_QueueInterval), str);
    this.CurAch.AcJS = str;
    return this.XLJG;
  }

  /// <summary>
  /// 事件类型
  /// </summary>
  public float[] GL_XLPX;
  /// <summary>
  /// 事件类型
  /// </summary>
  public enum_SortType XLPX;
  public enum_SortType GetXLSX()
  {
    string str = this.GetStrValue(this.GL_XLPX, Arr_XLPX);
    // The string must be an enum_SortType name; it is also stored as CurAch.AcSF.
    this.XLPX = (enum_SortType)Enum.Parse(typeof(enum_SortType), str);
    this.CurAch.AcSF = str;
    return this.XLPX;
  }

  /// <summary>
  /// 物件
  /// </summary>
  public float[] GL_WJ;
  /// <summary>
  /// 物件
  /// </summary>
  public int WJ = 1;
  /// <summary>
  /// The train values, filled by MakeGrade as XLQS, XLQS + Interval and so on, and reversed for
  /// Desc.
  /// </summary>
  public int[] XLSJ;
  /// <summary>
  /// 间隔真实数据
  /// </summary>
  public int Interval;

  public static string[] Arr_XLCD = new string[XLCDLen];
  public static string[] Arr_XLKQ = new string[XLKQLen];
  public static string[] Arr_XLQS = new string[XLQSLen];
  public static string[] Arr_XLJG = new string[XLJGLen];
  public static string[] Arr_XLPX = new string[XLPXLen];
  public static string[] Arr_WJ = new string[WJLen];

  /// <summary>
  /// 每次难度生成方法
  /// </summary>
  public override bool MakeGrade()
  {
    //系统加载难度级别时产生的成就对象既不会有id值也不会
    CurAch = new AchievementItem();

    CurAch.AcType = enum_GameItem.MfdXHC;

    bool goahead = false;
    while (!goahead)
    {
      //先获取舞台第一个位置值，避免某个地方出数错误导致的误会
      this.GetXLQS();
      this.GetXLJG();
      this.GetXLCD();
      switch (this.XLJG)
      {
        case enum_QueueInterval.One:
          this.Interval = 1;
          break;
        case enum_QueueInterval.Two:
          this.Interval = 2;
          break;
        case enum_QueueInterval.JustTen:
          // XLQSPos is 10, so the start is rounded down to a multiple of 10 with a floor of 10: 37
          // becomes 30 and 4 becomes 10.
          this.Interval = XLQSPos;
          this.XLQS = Math.Max(this.XLQS - (this.XLQS % XLQSPos), XLQSPos);
          break;
        case enum_QueueInterval.JustFive:
          // Rounded down to a multiple of 5 with a floor of 5: 23 becomes 20 and 3 becomes 5.
          this.XLQS = Math.Max(this.XLQS - (this.XLQS % 5), 5);
          this.Interval = 5;
          break;
        case enum_QueueInterval.LessTen:
          // A random step between 6 and XLQSPos, which is 10.
          this.Interval = DataTool.Random(6, XLQSPos, false);
          break;
        default:
          // Any other value keeps the Interval left over from an earlier pass or call.
          break;
      }
      // Counts XLCD steps, one more than the last value's offset. Start 30 with step 10 and length
      // 8 gives 110 and is redrawn; length 7 gives 100 and passes, and its last value is 90.
      if (this.XLQS + this.Interval * this.XLCD > 100)
      {
        goahead = false;
        continue;
      }
      //先获取车厢数与起始位置之和，避免超出范围
      this.GetXLKQ();
      if (this.XLKQ > 3)
      {
        // Values above 3 are replaced by length − 3; for example, length 7 with XLKQ 5 gives 4.
        this.XLKQ = this.XLCD - 3;
      }
      // Length 7 with XLKQ 4 leaves 2 and passes; length 4 with XLKQ 2 leaves 1, so everything is
      // redrawn.
      if ((this.XLCD - 1 - this.XLKQ) < 2)
      {
        goahead = false;
        continue;
      }
      goahead = true;
    }

    this.GetXLSX();
    // Start 20, step 5 and length 4 give 20, 25, 30, 35; Desc turns this into 35, 30, 25, 20.
    this.XLSJ = new int[this.XLCD];
    for (int i = 0; i < this.XLCD; i++)
    {
      this.XLSJ[i] = this.XLQS + this.Interval * i;
    }
    if (this.XLPX == enum_SortType.Desc)
    {
      Array.Reverse(this.XLSJ); ;
    }
    //列车物件
    this.GetWJ(this.GL_WJ, Arr_WJ, ref WJ);
    return true;
  }

}

/// <summary>
/// KLXW 孔雀寻尾
/// </summary>
[Serializable()]
public class KLXWGrade : Grade
{
  /// <summary>
  /// The segments run WJ 1–4, DA 5–7, ZDS 8–11, DKWJ 12–16, SF 17–18, SZ 19–20.
  /// </summary>
  public const int WJPos = 1;
  public const int WJLen = 4;

  public const int DAPos = WJPos + WJLen;
  public const int DALen = 3;

  public const int ZDSPos = DAPos + DALen;
  public const int ZDSLen = 4;
  
  //最大几个孔雀总数，当前支持（3，2，2，3）
  public const int DKWJPos = ZDSPos + ZDSLen;
  public const int DKWJLen = 5;
  
  public const int SFPos = DKWJPos + DKWJLen;
  public const int SFLen = 2;

  public const int SZPos = SFPos + SFLen;
  public const int SZLen = 2;

  //物件信息
  public float[] GL_WJ;

  //物件编码
  public int WJ;

  //几个展开数量区
  public float[] GL_DA;

  //几个展开数量区
  public int DA;

  //舞台上的总数
  public float[] GL_ZDS;
  //舞台上的总数
  public int ZDS;

  //取几
  public float[] GL_DKWJ;
  //取几
  public int DKWJ;

  //算法信息
  public float[] GL_SF;
  
  //算法信息编码
  public enum_Calculation SF;

  //算数补充
  public float[] GL_SZ;
  public enum_SHUZI SZ;

  //加的孔雀数
  public int[] AddNum;
  //减的孔雀数
  public int[] SubNum;


  public static string[] Arr_WJ = new string[WJLen];
  public static string[] Arr_DA = new string[DALen];
  public static string[] Arr_ZDS = new string[ZDSLen];
  public static string[] Arr_DKWJ = new string[DKWJLen];
  public static string[] Arr_SF = new string[SFLen];
  public static string[] Arr_SZ = new string[SZLen];

  /// <summary>
  /// 生成要加的孔雀数
  /// </summary>
  /// <returns></returns>
  private bool getAddNum()
  {
    bool iscontinue = false;

    int[] tmp = new int[5];//最大支持五次

    int sumrand = 0;//数量和

    int len = 0;//数组长度
    // Makes up to five DKWJ draws, each cut to whatever of ZDS is still left, until the sum equals
    // ZDS. For example, ZDS 7 with draws 3, 3, 3 gives 3, 3, 1. If five draws fall short, false is
    // returned and AddNum stays unchanged.
    for (int i = 0; i < 5; i++)
    {
      //随机取几个
      this.GetDKWJ(this.GL_DKWJ, Arr_DKWJ, ref DKWJ);

      //判断取几个后舞台中剩下的数量是否还有当前最大值那么多
      DKWJ = (ZDS - sumrand >= DKWJ) ? DKWJ : (ZDS - sumrand);

      tmp[i] = DKWJ;

      sumrand += tmp[i];
      len++;

      //数量正好相等时退出循环
      if (sumrand == ZDS)
      {
        iscontinue = true;
        break;
      }
    }

    //已完全生成
    if (iscontinue)
    {
      this.AddNum = new int[len];
      for (int i = 0; i < len; i++)
      {
        this.AddNum[i] = tmp[i];
      }
    }

    return iscontinue;
  }

  /// <summary>
  /// 生成减去的孔雀
  /// </summary>
  /// <returns></returns>
  private bool getSubNum()
  {
    int subsum = 0;

    //注：减的数量至少有1次，可能有0次
    SubNum = new int[DataTool.Random(1, AddNum.Length, false)];

    //注：AddNum[i]为加入的数量，如果为1，在key、doorway游戏里面不能取出来
    for (int i = 0, iLen = SubNum.Length; i < iLen; i++)
    {
      // SubNum[i] is drawn with AddNum[i] as its upper bound, so every subtraction is matched to
      // one addition; the whole set fails when the total reaches ZDS, as with ZDS 5, AddNum 3, 2
      // and SubNum 3, 2.
      SubNum[i] = DataTool.Random(1, AddNum[i], true);

      subsum += SubNum[i];
    }

    //判断减的总数是否为零
    if (subsum >= ZDS)
    {
      return false;
    }

    return true;
  }

  /// <summary>
  /// 计算游戏难度级别的每级情况，并保存
  /// </summary>
  public override bool MakeGrade()
  {
    // Cleared first so arrays from an earlier generation do not remain; SubNum stays null unless
    // SF is Subtraction.
    this.AddNum = null;
    this.SubNum = null;

    //系统加载难度级别时产生的成就对象既不会有id值也不会
    CurAch = new AchievementItem();

    CurAch.AcType = enum_GameItem.KldKLXW;

    bool goahead = false;

    while (!goahead)
    {
      if (!this.GetZDS(this.GL_ZDS, Arr_ZDS, ref ZDS))
      {
        continue;
      }

      // Drawn again on every pass, including passes repeated after getAddNum or getSubNum fails.
      this.GetWJ(this.GL_WJ, Arr_WJ, ref WJ);
      this.GetDA(this.GL_DA, Arr_DA, ref DA);
      this.GetSF(this.GL_SF, Arr_SF, ref SF);

      //生成要加入的孔雀数
      if (!this.getAddNum())
      {
        goahead = false;
        continue;
      }

      //生成减去的孔雀 
      if (SF == enum_Calculation.Subtraction && !this.getSubNum())
      {
        goahead = false;
        continue;
      }

      //判断是否为自由加减法
      if (this.SF == enum_Calculation.Count)
      {
        // Count is turned into Addition and AcSF is set to match, so Count never leaves this
        // method as SF.
        this.SF = enum_Calculation.Addition;
        this.CurAch.AcSF = Enum.GetName(typeof(enum_Calculation), this.SF);
      }

      //生成数制
      this.GetSZBS(this.GL_SZ, Arr_SZ, ref this.SZ);
            
      goahead = true;
    }

    return true;
  }  
}

/// <summary>
/// ZMC 招财猫
/// </summary>
[Serializable()]
public class ZMCGrade : Grade
{
 /// <summary>
 /// DA comes first in this layout: DA 1–3, WJ 4–7, ZDS 8–12, SF 13–15, SZ 16–17.
 /// </summary>
 public const int WJPos = 4;
  public const int WJLen = 4;

  public const int DAPos = 1;
  public const int DALen = 3;

  public const int ZDSPos = WJPos + WJLen;
  public const int ZDSLen = 5;
  
  public const int SFPos = ZDSPos + ZDSLen;
  public const int SFLen = 3;

  public const int SZPos = SFPos + SFLen;
  public const int SZLen = 2;

  //物件信息
  public float[] GL_WJ;

  //物件编码
  public int WJ;

  //几个展开数量区
  public float[] GL_DA;

  //几个展开数量区
  public int DA;

  //舞台上的总数
  public float[] GL_ZDS;
  //舞台上的总数
  public int ZDS;
  
  //算法信息
  public float[] GL_SF;
  //算法信息编码
  public enum_Calculation SF;

  //算数补充
  public float[] GL_SZ;
  public enum_SHUZI SZ;

  public static string[] Arr_WJ = new string[WJLen];
  public static string[] Arr_DA = new string[DALen];
  public static string[] Arr_ZDS = new string[ZDSLen];
  public static string[] Arr_SF = new string[SFLen];
  public static string[] Arr_SZ = new string[SZLen];

  /// <summary>
  /// 计算游戏难度级别的每级情况，并保存
  /// </summary>
  public override bool MakeGrade()
  {
    //系统加载难度级别时产生的成就对象既不会有id值也不会
    CurAch = new AchievementItem();

    CurAch.AcType = enum_GameItem.KldZMC;

    bool goahead = false;
    while (!goahead)
    {
      // A failed draw or a total of 1 or less is redrawn; no other rule applies.
      if (!this.GetZDS(this.GL_ZDS, Arr_ZDS, ref ZDS) || ZDS <= 1)
      {
        goahead = false;
        continue;
      }

      this.GetWJ(this.GL_WJ, Arr_WJ, ref WJ);
      this.GetDA(this.GL_DA, Arr_DA, ref DA);
      this.GetSZBS(this.GL_SZ, Arr_SZ, ref this.SZ);
      this.GetSF(this.GL_SF, Arr_SF, ref SF);

      goahead = true;
    }

    return true;
  }
}

/// <summary>
/// FP 裂开的盒子
/// </summary>
[Serializable()]
public class FPGrade : Grade
{
  /// <summary>
  /// The layout is DA 1–3, WJ 4–7, ZDS 8–13, SZ 14–15, with no SF segment.
  /// </summary>
  public const int WJPos = 4;
  public const int WJLen = 4;

  public const int DAPos = 1;
  public const int DALen = 3;

  public const int ZDSPos = WJPos + WJLen;
  public const int ZDSLen = 6;

  public const int SZPos = ZDSPos + ZDSLen;
  public const int SZLen = 2;

  //物件信息
  public float[] GL_WJ;

  //物件编码
  public int WJ;

  //几个展开数量区
  public float[] GL_DA;

  //几个展开数量区
  public int DA;

  //舞台上的总数
  public float[] GL_ZDS;
  //舞台上的总数
  public int ZDS;
  
  //算数补充
  public float[] GL_SZ;
  public enum_SHUZI SZ;

  public static string[] Arr_WJ = new string[WJLen];
  public static string[] Arr_DA = new string[DALen];
  public static string[] Arr_ZDS = new string[ZDSLen];
  public static string[] Arr_SZ = new string[SZLen];

  /// <summary>
  /// 计算游戏难度级别的每级情况，并保存
  /// </summary>
  public override bool MakeGrade()
  {
    //系统加载难度级别时产生的成就对象既不会有id值也不会
    CurAch = new AchievementItem();

    CurAch.AcType = enum_GameItem.KldFP;
    // With no SF to draw, AcSF is fixed to the Count name before the loop.
    this.CurAch.AcSF = Enum.GetName(typeof(enum_Calculation), enum_Calculation.Count);

    bool goahead = false;
    while (!goahead)
    {
      if (!this.GetZDS(this.GL_ZDS, Arr_ZDS, ref ZDS))
      {
        goahead = false;
        continue;
      }

      this.GetWJ(this.GL_WJ, Arr_WJ, ref WJ);
      this.GetDA(this.GL_DA, Arr_DA, ref DA);

      this.GetSZBS(this.GL_SZ, Arr_SZ, ref this.SZ);

      goahead = true;
    }

    return true;
  }
}

/// <summary>
/// Draws a total, ZDS, then derives DZ from it and draws a calculation, SF; the segments are ZDS
/// 1–4, DZ 5–6, SF 7–8.
/// </summary>
public class MTTGrade : Grade
{
  /// <summary>
  /// 宽度位
  /// </summary>
  public const int ZDSPos = 1;
  public const int ZDSLen = 4;


  /// <summary>
  /// 厚度位
  /// </summary>
  public const int DZPos = ZDSPos + ZDSLen;
  public const int DZLen = 2;

  public const int SFPos = DZPos + DZLen;
  public const int SFLen = 2;

  //舞台上的总数
  public float[] GL_ZDS;
  //舞台上的总数
  public int ZDS;

  //厚度
  public float[] GL_DZ;
  public int DZ;

  //算法信息
  public float[] GL_SF;
  //算法信息编码
  public enum_Calculation SF;

  public static string[] Arr_ZDS = new string[ZDSLen];
  public static string[] Arr_DZ = new string[DZLen];
  public static string[] Arr_SF = new string[SFLen];

  /// <summary>
  /// 计算游戏难度级别的每级情况，并保存
  /// </summary>
  public override bool MakeGrade()
  {
    //系统加载难度级别时产生的成就对象既不会有id值也不会
    CurAch = new AchievementItem();

    CurAch.AcType = enum_GameItem.DfcMTT;

    bool goahead = false;
    while (!goahead)
    {
      if (!this.GetZDS(this.GL_ZDS, Arr_ZDS, ref ZDS) || ZDS <= 1)
      {
        goahead = false;
        continue;
      }

      // Up to 5 gives DZ 1. From 6 to 10, DZ is 2 when the total is even and 1 when it is odd.
      // Above 10, DZ is 2 and ZDS is rounded down to even, so 13 becomes 12.
      if (ZDS <= 5)
      {
        DZ = 1;
      }
      else if (ZDS > 5 && ZDS <= 10)
      {
        DZ = (ZDS % 2 == 0) ? 2 : 1;
      }
      else if (ZDS > 10)
      {
        DZ = 2;
        ZDS = ZDS - (ZDS % 2);
      }

      this.GetSF(this.GL_SF, Arr_SF, ref SF);

      // Count is allowed only for totals of 5 or less; a larger total with Count is redrawn.
      if (ZDS > 5 && SF == enum_Calculation.Count)
      {
        goahead = false;
        continue;
      }

      goahead = true;
    }

    return true;
  }
}
