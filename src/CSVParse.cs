/*
 * Loads a text asset from Resources by name and splits it into rows of comma-separated cells; a
 * null name gives an empty list.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// csvファイルを読む処理
/// </summary>
public class CSVParse {

    string csvName;//csvファイル名

    TextAsset csvFile; // CSVファイル

    /// <summary>
    /// 1行ずつ切り分けて2次元配列でファイルの情報を返却する
    /// </summary>
    /// <returns></returns>
    public List<string[]> Parse(string fileName)
    {
        List<string[]> csvDatas = new List<string[]>();

        if (fileName != null)
        {
            csvFile = Resources.Load(fileName) as TextAsset; //Resourcesディレクトリからファイル名でファイルを取得

            //CSVファイルをページ行き１行ずつ取り出して保存する流し
            StringReader reader = new StringReader(csvFile.text);
            while (reader.Peek() > -1)//行がなくなるまで読み込み続ける
            {
                string line = reader.ReadLine();//一行ずつ読み込む
                // Splits on every comma without quote handling, so a row "a,,b" gives three cells
                // with an empty middle one.
                csvDatas.Add(line.Split(','));// ","区切りで分割してリストに追加
            }
        }
        return csvDatas;
    }

    private void Update()
    {
       
    }
}
