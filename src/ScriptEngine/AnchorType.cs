/*
 * Anchor placements toward the left, right, top, bottom or center, with "MORE_" variants for a
 * further shift.
 */
namespace ScriptEngine
{
    /// <summary>
    /// The members have no explicit values, so C# numbers them 0 to 8 in declaration order, from
    /// MORE_RIGHT as 0 to MORE_BOTTOM as 8. Reordering the members changes any stored numbers.
    /// </summary>
    public enum AnchorType
    {
        /// <summary>向かって右、さらに右に寄せる</summary>
        MORE_RIGHT,

        /// <summary>向かって右に寄せる</summary>
        RIGHT,

        /// <summary>向かって左外に寄せる</summary>
        LEFT,

        /// <summary>向かって左外、さらに左に寄せる</summary>
        MORE_LEFT,

        /// <summary>中央づけ(左位置をガチでセンターとすれば、このアンカータイプは不要</summary>
        CENTER,

        /// <summary>上付け上、もっと上につける</summary>
        MORE_TOP,

        /// <summary>上付け</summary>
        TOP,

        /// <summary>下付け</summary>
        BOTTOM,

        /// <summary>下付け、さらに下</summary>
        MORE_BOTTOM
    }
}
