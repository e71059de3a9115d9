/*
 * Parses the initial policy response into a PolicyDto that holds the terms text and the privacy
 * policy text, each cut into pages of ten lines, plus a float version for each. Both texts go
 * through the same split-and-chunk steps. They share one StringBuilder variable and one counter,
 * which must be renewed before the second pass.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class InitialPolicyDao : AbstractVFHttpConnectDicDao<PolicyDto> {
	/// <summary>
	/// list key
	/// </summary>
	private enum JsonKey {
		policy_text,
		policy_version,
		privacy_policy_text,
		privacy_policy_version
	}

	public InitialPolicyDao(Action<PolicyDto> callback) : base(callback) {
	}

	protected override IVFCgi Cgi {
		get { return WebCgi.InitialPolicy; }
	}

	protected override PolicyDto GetResult(VFJsonDictionary result) {
		PolicyDto ret = new PolicyDto();
		
		// 利用規約本文とバージョン情報をセット
		// 改行回数が10回以上あると見え方が崩れるので10行毎に区切ったリストを作る。
		ret.PolicyTextList = new List<string>();
		string policyWholeText = result.GetString(JsonKey.policy_text, string.Empty);
		// Splitting on '\n' leaves any '\r' from CRLF text at the end of its line. Empty text
		// still yields one empty line, so the list gets one page holding just a newline.
		string[] policyTextLineArray = policyWholeText.Split('\n');
		
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		int lineCounter = 0;

		foreach(string oneLine in policyTextLineArray) {
			sb.Append(oneLine).AppendLine();

			lineCounter++;
			// A page is flushed after every tenth line, so 25 lines give pages of 10, 10 and 5.
			if (lineCounter % 10 == 0) {
				ret.PolicyTextList.Add(sb.ToString());
				sb = new System.Text.StringBuilder();
			}
		}

		// The remainder is always added, so 20 lines give 10, 10 and an empty string as the last
		// page.
		ret.PolicyTextList.Add(sb.ToString());

		ret.policy_version = result.GetFloat(JsonKey.policy_version, 0.0f);
		
		
		// プライバシーポリシー本文とバージョン情報をセット
		// 改行回数が10回以上あると見え方が崩れるので10行毎に区切ったリストを作る。
		ret.PrivacyPolicyTextList = new List<string>();
		string privacyPolicyWholeText = result.GetString(JsonKey.privacy_policy_text, string.Empty);
		string[] privacyPolicyTextLineArray = privacyPolicyWholeText.Split('\n');
		
		// The builder still holds the last terms page here, so it and the counter must be reset or
		// that text would open the first privacy page.
		sb = new System.Text.StringBuilder();
		lineCounter = 0;

		foreach(string oneLine in privacyPolicyTextLineArray) {
			sb.Append(oneLine).AppendLine();

			lineCounter++;
			if (lineCounter % 10 == 0) {
				ret.PrivacyPolicyTextList.Add(sb.ToString());
				sb = new System.Text.StringBuilder();
			}
		}

		ret.PrivacyPolicyTextList.Add(sb.ToString());

		ret.privacy_policy_version = result.GetFloat(JsonKey.privacy_policy_version, 0.0f);
		
		return ret;
	}
}
