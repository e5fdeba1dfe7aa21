/*
 * Holds one eagerly created shared instance that carries a login id and a flag; setFlag can only
 * turn the flag on, and no member here turns it off.
 */
using UnityEngine;

/// <summary>
/// NC側IDをPUBLISH側に伝えるのに使う
/// </summary>
public class LoginDataSingleton {

    //ログインボタンを押して取り出してきた記録に格納する用
    public string id { get; set; }

    private bool flag = false;
    #region singleton
    public static LoginDataSingleton GetInstance()
    {
        return instance;
    }
    private LoginDataSingleton() { }
    private static LoginDataSingleton instance = new LoginDataSingleton();

    public bool getFlag()
    {
        return flag;
    }

    public void setFlag()
    {
        flag = true;
    }
    #endregion
}
