/*
 * Shares three registries through one instance obtained with GetInstance: variables declared by
 * external scenes, scene factories by name and actions by key. Scenes and actions are registered
 * first and are later reached through MoveScene and ExecuteMethod. An unknown name throws
 * VFJsonAnalyzeException, whose constructor logs the message.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
	/// <summary>
	/// 外部シーン 管理クラス
	/// </summary>
	public class VFExternalVariableManager : AbstractVFPermanent
	{
		#region 宣言
		private VFJsonDictionary _Variables = new VFJsonDictionary();

		private IDictionary<string, Func<IVFScene>> _SceneDic = new Dictionary<string, Func<IVFScene>>();

		private IDictionary<string, Action> _MethodDic = new Dictionary<string, Action>();
		#endregion
		#region プロパティ
		/// <summary>
		/// 外部シーンで宣言した変数のコレクション
		/// </summary>
		public static VFJsonDictionary Variables
		{
			get { return GetInstance<VFExternalVariableManager>()._Variables; }
		}
		private static IDictionary<string, Func<IVFScene>> SceneDic
		{
			get { return GetInstance<VFExternalVariableManager>()._SceneDic; }
		}
		private static IDictionary<string, Action> MethodDic
		{
			get { return GetInstance<VFExternalVariableManager>()._MethodDic; }
		}
		#endregion
		#region 静的メソッド
		public static void AddSceneDic(IDictionary<string, Func<IVFScene>> dic)
		{
			// Copies entries one by one; an existing name is overwritten, not rejected, and a null
			// dictionary throws.
			foreach (KeyValuePair<string, Func<IVFScene>> keyValuePair in dic)
			{
				SceneDic[keyValuePair.Key] = keyValuePair.Value;
			}
		}
		public static void AddSceneDic(string sceneName, IVFScene scene)
		{
			// Wraps the instance in a factory that returns the same scene object every time.
			SceneDic[sceneName] = () => scene;
		}
		public static void MoveScene(string sceneName)
		{
			if (SceneDic.ContainsKey(sceneName))
			{
				// The factory is invoked on every move, so a factory registered through the
				// dictionary overload may build a new scene each time.
				SceneDic[sceneName]().Move();
			}
			else
			{
				throw new VFJsonAnalyzeException("Scene key is not found. scene_name : " + sceneName);
			}
		}
		public static void AddMethodDic(IDictionary<string, Action> dic)
		{
			foreach (KeyValuePair<string, Action> keyValuePair in dic)
			{
				// An existing key is overwritten; a null dictionary throws.
				MethodDic[keyValuePair.Key] = keyValuePair.Value;
			}
		}
		public static void AddMethodDic(string methodKey, Action action)
		{
			// Replaces any action already registered under this key.
			MethodDic[methodKey] = action;
		}
		public static void ExecuteMethod(string key)
		{
			if (MethodDic.ContainsKey(key))
			{
				MethodDic[key]();
			}
			else
			{
				throw new VFJsonAnalyzeException("Method key is not found. method_key : " + key);
			}
		}
		#endregion
	}
}
