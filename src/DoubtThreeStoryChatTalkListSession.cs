using System.Collections.Generic;

/// <summary>
/// Shared state for the chat list, reached through SessionManager.DoubtThreeStoryChatTalk.
/// </summary>
public class DoubtThreeStoryChatTalkListSession
{
    public IList<DoubtThreeStoryChatTalkDto> TalkList { get; set; }

    public bool IsSearch { get; set; }

    public bool IsInit { get; set; }

    /// <summary>
    /// 未読件数を取得する
    /// </summary>
    public int UnreadNumber
    {
        get
        {
            int unreadNum = 0;
            // Sums UnReadNumber over SessionManager.DoubtThreeStoryChatTalk.TalkList. A null list throws and
            // an empty one gives 0.
            foreach(var talk in SessionManager.DoubtThreeStoryChatTalk.TalkList)
            {
                unreadNum += talk.UnReadNumber;
            }

            return unreadNum;
        }
    }
    
    /// <summary>
    /// 現在のSceneを消していいか取得する
    /// </summary>
    public bool IsAllComplete
    {
        get
        {
            // Needs StoryChatPost.Talk to be set. Returns true when every other talk is either
            // read or finished, and an empty list gives true.
            foreach(var talk in SessionManager.DoubtThreeStoryChatTalk.TalkList)
            {
                // 現在の会話は対象外
                if(talk.TalkId == SessionManager.DoubtThreeStoryChatPost.Talk.TalkId) { continue; }

                // 未読の投稿があるかつ、会話が終わっていなければfalse
                if(talk.HasUnreadPost && !DoubtThreeStoryChatPrefs.IsFinish(talk.TalkId))  { return false; }
            }
            return true;
        }
    }
}
