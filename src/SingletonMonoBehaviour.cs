/*
 * Generic singleton base. On first use, Instance finds a T in the scene, runs its one-time Init
 * and caches it in a static field kept per T; if none exists it logs an error and returns null.
 * Awake destroys any object of the type other than that instance.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviourWithInit where T : MonoBehaviourWithInit {
  static private T _instance;

  static public T Instance{
    get{
      //まだ使われていない場合
      if(_instance == null){
         _instance = (T)FindObjectOfType(typeof(T));
         //イニシャライザ登録＆未初期化チェック
         if(_instance == null){
             Debug.LogError( typeof(T) + " is nothing" );
           }
         else{
           _instance.InitIfNeeded();
         }
      }
      return _instance;
    }
  }

  protected sealed override void Awake(){
    if(this != Instance){
        Destroy(this.gameObject);
        Debug.LogError(typeof(T) + " is duplicated");
      }
  }

}
