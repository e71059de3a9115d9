namespace ScriptEngine
{
    /// <summary>
    /// 立ち絵タイプ
    /// </summary>
    public enum FarType
    {
        /// <summary>一時的な立ち絵</summary>
        TEMPORARY,

        /// <summary>背景</summary>
        BACKGROUND,

        /// <summary>背面最奥、背景よりした</summary>
        BACK_FAR,

        /// <summary>バスト(背面最奥より手前)の奥</summary>
        BACK,

        /// <summary>右側基準</summary>
        BASE_R,

        /// <summary>左側基準</summary>
        BASE_L,

        /// <summary>中央基準</summary>
        BASE_C,

        /// <summary>表面、FarTypeの基準となるキャラより手前であることを保証y</summary>
        FRONT,

        /// <summary>表面最前(FarTypeの基準となるキャラより手前であることを保証</summary>
        FRONT_NEAR,

        /// <summary>エのパーティクルが出てくるタイプの効果描画エリア</summary>
        PARTICLES
    }
}
