/*
 * Shared store for touch-pad state: separate pointer IDs and base positions for the left and right
 * pads, the left pad's normalized direction, a common pad width, an attack flag and an angle. It
 * holds no logic of its own. Input code writes values through the setters and other code reads
 * them back through the getters, so they last only as long as the singleton instance.
 */
using UnityEngine;
using UnityEngine.UI;
public class TouchManager : SingletonMonoBehaviour<TouchManager>{
  [SerializeField]
  private Image changeImage;
  private Vector3 leftbasePos,rightbasePos;
  private Vector3 leftNormalizePos;
	//攻撃しもらったかのフラグ
	private bool AttackFlag;

	//translateをまとめて実装できるよう
	[SerializeField]
	private float radian;

  //方向キーのサイズ
  private float width;

  //ポインターIDを左右それぞれで作る
	private int pointerID;
	private int rightPointerID;


	public void setPointerID(int id){
		pointerID = id;
	}

	public int getPointerID(){
		return pointerID;
	}

	//右
	public void setRightPointerID(int id){
		rightPointerID = id;
	}

	public int getRightPointerID(){
		return rightPointerID;
	}
  //左方向キー関連

  public void setLeftBasePos(Vector3 pos){
    leftbasePos = pos;
  }

  public Vector3 getLeftBasePos(){
    return leftbasePos;
  }

  //右方向キー関連

  public void setRightBasePos(Vector3 pos){
    rightbasePos = pos;
  }

  public Vector3 getRightBasePos(){
    return rightbasePos;
  }

  //左矢印正規化関連
  public void setLeftNormalizePos(Vector3 pos){
    leftNormalizePos = pos;
  }

  public Vector3 getLeftNormalizePos(){
    return leftNormalizePos;
  }

  //共通側
  public void setBaseWidth(float width){
    this.width = width;
  }

  public float getBaseWidth(){
    return width;
  }


	//決定出来るかの判定(攻撃)
	public void setFlag(bool check){
		AttackFlag = check;
	}

	public bool getFlag(){
		return AttackFlag;
	}

	public void setRadian(float rad){
		radian = rad;
	}

	/// <summary>
	/// Returns the value set last, or the inspector value before any set.
	/// </summary>
	public float getRadian(){
		return radian;
	}

}
