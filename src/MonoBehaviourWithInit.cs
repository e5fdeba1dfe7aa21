/*
 * Base class for one-time setup: InitIfNeeded runs the overridable Init once, then sets a flag so
 * later calls return at once.
 */
using UnityEngine;

//GamePad用のMonobehaviur
public class MonoBehaviourWithInit : MonoBehaviour {
  //初期化フラグ
  private bool _isInitialized = false;

  public void InitIfNeeded(){
    if(_isInitialized){
      return;
    }
    //初期化
    Init();
    //フラグを立てる
    _isInitialized = true;
  }
  protected virtual void Init(){ }

  //ここで班し化
  protected virtual void Awake(){ }
}
