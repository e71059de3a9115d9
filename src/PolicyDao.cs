/*
 * Fetches the terms of use and the privacy policy, splits each text into pages of up to ten lines,
 * and reads each document's version as a float. GetResult runs the same chunking loop twice and
 * reuses the builder and counter between the two passes.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 利用規約・プライバシーポリシー取得処理の外部から呼び出されるダオです。
/// </summary>
public class PolicyDao : AbstractVFHttpConnectDicDao<PolicyDto>
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">コールバックメソッド</param>
	public PolicyDao (System.Action<PolicyDto> callback)
		: base (callback)
	{
	}

    /// <summary>
    /// 接続先CGIを表す列挙型を返します。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get
        {
            return WebCgi.Policy;
        }
    }

    /// <summary>
    /// サーバから返却された内容のディクショナリを本クラスの返却内容にあわせて変換します。
    /// </summary>
    /// <param name="result">サーバから返却された内容</param>
    /// <returns>変換した結果</returns>
    protected override PolicyDto GetResult (VFJsonDictionary result)
    {
        var dto = new PolicyDto();
        dto.PolicyTextList = new List<string>();

        string policyStr = result.GetString (JsonKey.policy_text);

        // Lines are split on '\n' and re-joined with AppendLine, so the pages use the platform
        // newline rather than the original separator.
        string[] policyArray = policyStr.Split ('\n');

        System.Text.StringBuilder builder = new System.Text.StringBuilder();

        int j = 0;

        foreach (string value in policyArray)
        {
            builder.Append(value).AppendLine();

            j ++;

            // After every tenth line the page is stored and a new builder is started; for example,
            // 25 lines give pages of 10, 10 and 5 lines.
            if (j % 10 == 0)
            {
                dto.PolicyTextList.Add(builder.ToString());

                builder = new System.Text.StringBuilder ();
            }
        }

        // The remainder is added unconditionally, so a line count that is an exact multiple of
        // ten, such as 20, ends with an extra empty page.
        dto.PolicyTextList.Add (builder.ToString());

		dto.policy_version = result.GetFloat (JsonKey.policy_version);

		dto.PrivacyPolicyTextList = new List<string> ();

		string privacyPolicyStr = result.GetString (JsonKey.privacy_policy_text);
		
		string[] privacyPolicyArray = privacyPolicyStr.Split ('\n');
		
		builder = new System.Text.StringBuilder();
		
		// The counter and builder are reset so that privacy-policy pages are not offset by the
		// line count of the terms.
		j = 0;
		
		foreach (string value in privacyPolicyArray)
		{
			builder.Append(value).AppendLine();
			
			j ++;
			
			if (j % 10 == 0)
			{
				dto.PrivacyPolicyTextList.Add(builder.ToString());
				
				builder = new System.Text.StringBuilder ();
			}
		}
		
		dto.PrivacyPolicyTextList.Add (builder.ToString());

		dto.privacy_policy_version = result.GetFloat (JsonKey.privacy_policy_version);

        return dto;
    }

    /// <summary>
    /// JSONキーを定義する列挙型です。
    /// </summary>
    private enum JsonKey
    {
		// 利用規約
		policy_text,

		// 利用規約のバージョン
		policy_version,

		// プライバシーポリシー
		privacy_policy_text,

		// プライバシーポリシーのバージョン
		privacy_policy_version
    }
}
