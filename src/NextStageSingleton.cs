/* Singleton */
public class NextStageSingleton {
    #region Singleton
        /// <summary>
        /// Created once, when the class is first used. The private constructor leaves GetInstance
        /// as the only way to reach it, so one stage number is shared across the game.
        /// </summary>
        private static NextStageSingleton instance = new NextStageSingleton();
        private NextStageSingleton(){}
        public static NextStageSingleton GetInstance() { return instance; }
    #endregion
    /// <summary>
    /// Starts at 0, and nothing here checks it against the length of stageAll.
    /// </summary>
    private int currentStageNum;
    // ファイル名用のステージ名一覧
    public string[] stageAll;

    // 現在のステージ番号を1つ進める
    public void toAddNowStageNum() {
      currentStageNum++;
    }

    // 今何ステージにいるのかを返す
    public int getCurrentStageNum() {
      return currentStageNum;
    }

    // ステージ番号を初期化
    public void ResetCurrentStageNum() {
      currentStageNum = 0;
    }

    // 現在のステージ番号をセット
    public void setStageNum(int num) {
      currentStageNum = num;
    }
}
