namespace ScriptEngine {
    /// <summary>
    /// 先送りフラグの種類
    /// </summary>
	public enum StoryJumpType {
        // なにもなし
        NONE,
        // 選択肢が強制的に挟まった（強制終了する）
        SELECTOR,
        //ストーリー終了
        END
	}
}
