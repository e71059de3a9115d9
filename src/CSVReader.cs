using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// NGワード等のCSVファイル読み込みクラス
/// </summary>
public class CSVReader
{
    /// <summary>
    /// 読み込んだ値のリスト
    /// </summary>
    private List<string> CSVData = new List<string>();

    /// <summary>
    /// Every comma- or line-separated value becomes one entry, trimmed; empty values are dropped.
    /// A missing file leaves the list empty, so no word is refused.
    /// </summary>
    /// <param name="filePath">ファイルパス</param>
    /// <param name="charSet">文字コード</param>
    public IEnumerator NGWordLoad(string filePath, string charSet)
    {
        CSVData.Clear();
        if (File.Exists(filePath))
        {
            foreach (string line in File.ReadAllLines(filePath, Encoding.GetEncoding(charSet)))
            {
                foreach (string value in line.Split(','))
                {
                    string word = value.Trim();
                    if (word.Length > 0)
                    {
                        CSVData.Add(word);
                    }
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// 読み込んだ値を返す
    /// </summary>
    public List<string> GetCSVData()
    {
        return CSVData;
    }
}
