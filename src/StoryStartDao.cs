using System;
using LANNEZO.Core;

/// <summary>
/// ストーリー開始
/// </summary>
public class StoryStartDao : AbstractStoryDao {
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public StoryStartDao(Action<bool> callback) : base(callback) { }

	/// <summary>CGI</summary>
	protected override IVFCgi Cgi { get { return WebCgi.StoryStart; } }
}
