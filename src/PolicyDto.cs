/*
 * Carries the policy and privacy policy texts as lists of strings, each with its own float
 * version.
 */
using System.Collections.Generic;

public class PolicyDto {
	public PolicyDto () {
	}
	
	public List<string> PolicyTextList { get; set; }
	public float policy_version { get; set; }
	public List<string> PrivacyPolicyTextList { get; set; }
	public float privacy_policy_version { get; set; }
}
