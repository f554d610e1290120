using UnityEngine;


namespace DG.Tweening
{
	public static class DOTweenAnimationExtensions
	{
		/// <summary>
		/// True when t is T or derives from it; false when t is null.
		/// </summary>
		public static bool IsSameOrSubclassOf<T>(this Component t)//定义扩展方法
		{
			//"if (t is T) return true;else return false;"IS运算符主要用于检查对象是否是指定类型(或其派生类型)的实例。
			return t is T;
		}

	}
}
