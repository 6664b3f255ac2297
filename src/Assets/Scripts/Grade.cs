using UnityEngine;
using System;

[System.Serializable]
public class Grade
{
		/// <summary>
		/// 等级序列号
		/// 用于和题目序列号对应
		/// </summary>
		public string GradeId;
		/// <summary>
		/// 等级名称，中文
		/// </summary>
		public string GradeName;
		/// <summary>
		/// 等级类型，对应八种不同类型题目
		/// </summary>
		public enum_GameItem GradeType;
		/// <summary>
		/// 当前等级：[1-8]
		/// </summary>
		public int CurGrade;
		/// <summary>
		/// 起始值
		/// </summary>
		public int Start;
		/// <summary>
		/// 分值
		/// </summary>
		public int Score;
		/// <summary>
		/// 当前等级对应当前数据
		/// </summary>
		public AchievementItem CurAch;
		

		#region 题目生成函数
		/// <summary>
		/// 获取位置
		/// </summary>
		/// <param name="gl"></param>
		/// <param name="value"></param>
		/// <param name="WJ"></param>
		public void GetWJ (float[] gl, string[] value, ref int WJ)
		{
				WJ = GetIntValue (gl, value);
		}

		/// <summary>
		/// 获取多空位置
		/// </summary>
		/// <param name="gl"></param>
		/// <param name="value"></param>
		/// <param name="DKWJ"></param>
		public void GetDKWJ (float[] gl, string[] value, ref int DKWJ)
		{
				DKWJ = GetIntValue (gl, value);
		}

		/// <summary>
		/// 获取第一行的数量
		/// </summary>
		/// <param name="gl"></param>
		/// <param name="value"></param>
		/// <param name="DA"></param>
		public void GetDA (float[] gl, string[] value, ref int DA)
		{
				DA = GetIntValue (gl, value);
		}

		/// <summary>
		/// 获取第二行数量
		/// </summary>
		/// <param name="gl"></param>
		/// <param name="value"></param>
		/// <param name="DZ"></param>
		public void GetDZ (float[] gl, string[] value, ref int DZ)
		{
				DZ = GetIntValue (gl, value);
		}

		/// <summary>
		/// 获取最大数
		/// </summary>
		/// <param name="gl"></param>
		/// <param name="value"></param>
		/// <param name="ZDS"></param>
		public bool GetZDS (float[] gl, string[] value, ref int ZDS)
		{
				int arraynum = 0;
				int temp = -1;
				// value holds ascending upper bounds; the chosen index selects a band.
				temp = GetIntValue (gl, value, out arraynum);
				CurAch.AcJS = value [arraynum];
				if (arraynum > 0) {
						// The number is drawn above the previous bound, up to the chosen one: with
						// value {"10","20"} and index 1 this is Random(11, 20, true).
						temp = DataTool.Random (Convert.ToInt32 (value [arraynum - 1]) + 1, Convert.ToInt32 (value [arraynum]), true);
				} else {
						temp = DataTool.Random (1, Convert.ToInt32 (value [arraynum]), true);
				}
				// A repeat of the current ZDS is rejected, and ZDS is left unchanged.
				if (ZDS == temp) {
						return false;
				}
				ZDS = temp;
				return true;
		}

		public void GetZHK (float[] gl, string[] value, ref int ZHK)
		{
				int arraynum = 0;
				ZHK = GetIntValue (gl, value, out arraynum);
		}

		/// <summary>
		/// 获取符号
		/// </summary>
		/// <param name="gl"></param>
		/// <param name="value"></param>
		/// <param name="sf"></param>
		public void GetSF (float[] gl, string[] value, ref enum_Calculation sf)
		{
				string temp = GetStrValue (gl, value);
				// The raw symbol text is recorded on CurAch before parsing, so CurAch must be set.
				CurAch.AcSF = temp;
				// Enum.Parse throws unless temp names an enum_Calculation member.
				sf = (enum_Calculation)Enum.Parse (typeof(enum_Calculation), temp);
		}

		/// <summary>
		/// 获取倍数题型
		/// </summary>
		/// <param name="gl"></param>
		/// <param name="value"></param>
		/// <param name="sz"></param>
		public void GetSZBS (float[] gl, string[] value, ref enum_SHUZI sz)
		{
				string temp = GetStrValue (gl, value);
				if (string.IsNullOrEmpty (temp)) {
						// Unlike the other getters, an uncovered draw falls back to SHUZI instead
						// of failing.
						temp = "SHUZI";
				}
				sz = (enum_SHUZI)Enum.Parse (typeof(enum_SHUZI), temp);
		}
		#endregion

		
		#region temp
	
		/// <summary>
		/// 获取随机数
		/// </summary>
		/// <returns>The random value.</returns>
		/// <param name="glvalue">Glvalue.</param>
		/// <param name="zvalue">Zvalue.</param>
		/// <param name="index">Index.</param>
	public string GetRandomValue (float[] glvalue, string[] zvalue, out int index)
		{
				// Weighted pick: gl holds probabilities matched by position to value. With weights
				// {0.2, 0.5, 0.3} and a draw of 0.6, the running sum reaches 0.7 at i = 1, so
				// value[1] is returned. value must be at least as long as gl.
				index = -1;
				float rand = DataTool.Random ();
				float sum = 0f;
				for (int i = 0; i < glvalue.Length; i++) {
						sum += glvalue [i];
						if (sum > rand) {
								index = i;
								return zvalue [i];
						}
				}
				// Reached when the weights never exceed the draw; index stays -1.
				return string.Empty;
		}

		/// <summary>
		/// 获取int值
		/// </summary>
		/// <returns>The int value.</returns>
		/// <param name="glvalue">Glvalue.</param>
		/// <param name="zvalue">Zvalue.</param>
		public int GetIntValue (float[] glvalue, string[] zvalue)
		{
				int index = 0;
				// Convert.ToInt32 throws on the empty string, so an uncovered draw fails here
				// rather than yielding 0.
				return Convert.ToInt32 (GetRandomValue (glvalue, zvalue, out index));
		}

		/// <summary>
		/// 获取int值
		/// </summary>
		/// <returns>The int value.</returns>
		/// <param name="glvalue">Glvalue.</param>
		/// <param name="zvalue">Zvalue.</param>
		/// <param name="index">Index.</param>
		public int GetIntValue (float[] glvalue, string[] zvalue, out int index)
		{
				return Convert.ToInt32 (GetRandomValue (glvalue, zvalue, out index));
		}

		/// <summary>
		/// 获取字符串值
		/// </summary>
		/// <returns>The string value.</returns>
		/// <param name="glvalue">Glvalue.</param>
		/// <param name="zvalue">Zvalue.</param>
		public string GetStrValue (float[] glvalue, string[] zvalue)
		{
				int index = 0;
				return GetRandomValue (glvalue, zvalue, out index);
		}

		/// <summary>
		/// 获取字符串值
		/// </summary>
		/// <returns>The string value.</returns>
		/// <param name="glvalue">Glvalue.</param>
		/// <param name="zvalue">Zvalue.</param>
		/// <param name="index">Index.</param>
		public string GetStrValue (float[] glvalue, string[] zvalue, out int index)
		{
				return GetRandomValue (glvalue, zvalue, out index);
		}
		#endregion

		/// <summary>
		/// 制作等级方法
		/// </summary>
		/// <returns><c>true</c>, if grade was made, <c>false</c> otherwise.</returns>
		public virtual bool MakeGrade ()
		{
				// The base grade produces nothing; subclasses override this.
				return false;
		}
		
}
