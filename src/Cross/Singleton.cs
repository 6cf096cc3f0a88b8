/*
 * Keeps one registered instance per component type T. The first Awake claims the static slot, and
 * any later copy disables itself and destroys its GameObject.
 */
using UnityEngine;

namespace Cross {
	/// <summary>Singleton管理用のスクリプト</summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
		/// <summary>自身のインスタンスを保存する変数</summary>
		protected static T instance;
		
		/// <summary>自身のインスタンスを取得します</summary>
		public static T Instance {
			get {
				// Never creates an instance. Before any Awake has run it only logs and returns
				// null.
				if (Singleton<T>.instance == null) { Debug.Log(typeof(T).Name + " is not exist."); }
				return Singleton<T>.instance;
			}
		}
		
		/// <summary>Awake時に色々手続きを行います</summary>
		/// <returns>自身のインスタンスが処理したか</returns>
		protected virtual bool Awake() {
			
			// 既に処理されている場合はなにもしない
			if (Singleton<T>.instance == this) { return true; }
			
			// まだ設定されていなければ設定する
			if (Singleton<T>.instance == null) {
				Singleton<T>.instance = this as T;
				// False means this call just registered the instance. True means it was already
				// registered, or this copy was a duplicate and has been removed.
				return false;
			}
			// ある状態でAwakeを読んだ場合はなにもせずに削除する
			this.enabled = false;
			Destroy(this.gameObject);
			return true;
		}
	}
}
