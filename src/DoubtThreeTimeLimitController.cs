using UnityEngine;

/// <summary>
/// 判断学習のタイマー処理
/// </summary>
public class DoubtThreeTimeLimitController : MonoBehaviour
{
    /// <summary>
    /// タイマーの開始
    /// </summary>
    public void StartTimer()
    {
        IsTimerOn = true;
    }

    /// <summary>
    /// 設定した時間
    /// </summary>
    public float TimeLimit { get; set; }

    /// <summary>
    /// ポーズした時の時間
    /// </summary>
    private float PausedTime;

    private void Start()
    {
        // ポーズ時間の初期化
        PausedTime = 0f;
    }

    /// <summary>
    /// タイマーがオンになっているフラグ
    /// </summary>
    private bool IsTimerOn;

    private void Update()
    {
        // タイマーがオンでなければここで処理を返す
        if (!IsTimerOn)
        {
            return;
        }

        // ゲーム設定時間の更新
        TimeLimit -= Time.deltaTime;

        // 0以下にならないようにする
        if (TimeLimit < 0)
        {
            TimeLimit = 0f;
        }
    }

    /// <summary>
    /// アプリがポーズした場合は,一時停止する
    /// </summary>
    private void OnApplicationPause(bool isPause)
    {
        // ポーズした場合に
        if (isPause)
        {
            // 開始してからの時間
            PausedTime = Time.realtimeSinceStartup;
        }
        // ポーズから復帰する場合に
        else
        {
            // ポーズしていた時間を引く
            if (PausedTime > 0f)
            {
                TimeLimit -= Time.realtimeSinceStartup - PausedTime;
            }
            PausedTime = 0f;
        }
    }
}
