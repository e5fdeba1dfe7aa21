/*
 * Shared holder of the current stage name (starts as Stage1), the stage number (starts at 0) and
 * the next stage name. One static instance is created eagerly, and plain getters and setters read
 * and write it.
 */
using UnityEngine;

public sealed class StageNameSingleton {
      private static StageNameSingleton instance = new StageNameSingleton();

			//ステージ名と
      private string stageName;

			//ステージnum
			private int stageNum;

			/// <summary>
			/// Null until NextStageName is called.
			/// </summary>
			private string nextStageName;

			private StageNameSingleton(){
				stageName = "Stage1";
				stageNum = 0;
			}

      public static StageNameSingleton GetInstance()
      {
        return instance;
      }

			//次のステージへ
			public void NextStageName(string name)
			{
					nextStageName = name;
			}

			public string NextStage(){
				return nextStageName;
			}

			//ステージ名
      public void setStageName(string name){
        stageName = name;
      }
			//ステージnum
			public void setStageNum(int num){
				stageNum = num;
			}

      public string getStageName(){
        return stageName;
      }
			//本編ではstagenumが使えないのでnamed時でなければならない
			public int getStageNum(){
				return stageNum;
			}
}
