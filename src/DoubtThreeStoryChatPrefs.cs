/*
 * Keeps one saved JSON dictionary of read talks for a single story: the StoryId entry records the
 * story, and each read talk is stored under its id as text with the value true.
 */
using LANNEZO.Core;


public class DoubtThreeStoryChatPrefs : AbstractVFPrefs
{
	private enum StoryChatPrefsKey
	{
		TalkReadFlagDic,
	}


	private enum TalkReadFlagKey
	{
		StoryId,
	}



	private static VFJsonDictionary TalkReadFlagDic
	{
		get { return Load( StoryChatPrefsKey.TalkReadFlagDic, new VFJsonDictionary() ); }
		set { Save( StoryChatPrefsKey.TalkReadFlagDic, value ); }
	}

	#region 会話済みフラグ
	public static void InitTalkReadFlag()
	{
		var dic = TalkReadFlagDic;

		// 取得したのがストーリーと違っていたら、初期化
		if ( dic.GetInt( TalkReadFlagKey.StoryId, 0 ) != SessionManager.Story.StoryId ) {
			dic = new VFJsonDictionary();
			
			dic[TalkReadFlagKey.StoryId] = SessionManager.Story.StoryId;
			TalkReadFlagDic = dic;
		}
	}

	/// <summary>
	/// Each call loads the whole dictionary, adds the flag and saves it back.
	/// </summary>
	public static void Save( int talkId )
	{
		var dic = TalkReadFlagDic;
		dic[talkId.ToString()] = true;
		
		TalkReadFlagDic = dic;
	}
	
	/// <summary>
	/// A talk id that was never saved reads as false.
	/// </summary>
	public static bool IsFinish( int talkId )
	{
		return TalkReadFlagDic.GetBool( talkId.ToString(), false );
	}
	

	public static void ResetPrefs()
	{
		TalkReadFlagDic = new VFJsonDictionary();
	}
	#endregion
}
