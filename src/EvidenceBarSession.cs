using System.Collections.Generic;

/// <summary>
/// 証拠バーセッション実装
/// </summary>
public class EvidenceBarSession {
	// 証拠IDのリスト
	public List<int> EvidenceIdList { get; set; }
}
