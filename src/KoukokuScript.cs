/*
 * On Start, registers and starts a full-screen ad spot through IMobileSdkAdsUnityPlugin, using IDs
 * chosen by platform; SomeAction shows that spot.
 */
using UnityEngine;

public class KoukokuScript : MonoBehaviour{

    string TestMID;
    string TestSID;
    string TestPID = "YOUR_PUBLISHER_ID";

    //テスト用広告表示場所
    void Start(){
        //ゲーム起動時に判定する
        SetID();

        //全画面登録
        IMobileSdkAdsUnityPlugin.registerFullScreen(TestPID, TestMID, TestSID);
        IMobileSdkAdsUnityPlugin.start(TestSID);
    }

    public void SomeAction()
    {
        IMobileSdkAdsUnityPlugin.show(TestSID);
    }

    //IOSとAndroidで使い分けるマジック
    void SetID(){
      // Every platform other than the iPhone player, the editor included, gets the Android IDs.
      TestMID = Application.platform == RuntimePlatform.IPhonePlayer ? "YOUR_IOS_MEDIA_ID" : "YOUR_ANDROID_MEDIA_ID";
      TestSID = Application.platform == RuntimePlatform.IPhonePlayer ? "YOUR_IOS_SPOT_ID" : "YOUR_ANDROID_SPOT_ID";
    }
}
