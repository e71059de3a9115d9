/*
 * Reads the judge file-delete response. It gives null when the response or its delete_file_list
 * array is null or empty; otherwise it builds a new list and hands it back.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 審査員評価削除資材リストDAO
/// </summary>
public class JudgeDeleteFileListDao : AbstractVFHttpConnectDicDao<IList<DeleteResource>> {

	/// <summary>
	/// list key
	/// </summary>
	private enum JsonKey {
        delete_file_list
	}

	public JudgeDeleteFileListDao(Action<IList<DeleteResource>> callback) : base(callback) {
	}
	
    /// <summary>
    /// CGI名
    /// </summary>
	protected override IVFCgi Cgi {
		get { return WebCgi.JudgeFileDelete; }
	}

	protected override IList<DeleteResource> GetResult(VFJsonDictionary result) {
		if (result == null || result.Count == 0)
            return null;

        VFJsonArray fileList = result.GetJsonArray(JsonKey.delete_file_list);
		// An absent or empty delete_file_list gives null rather than an empty list, so receivers
		// of the callback see both null and list results.
		if (fileList == null || fileList.Count == 0)
            return null;

        IList<DeleteResource> ret = new List<DeleteResource>();
		for (int i = 0; i < fileList.Count; i++) {
		}

		return ret;
	}
}
