using System.Collections.Generic;

/// <summary>
/// Shared state for the chat list, reached through SessionManager.DoubtTwoStoryChatTalk.
/// </summary>
public class DoubtTwoStoryChatTalkListSession
{
    public IList<DoubtTwoStoryChatTalkDto> TalkList { get; set; }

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
            // Sums UnReadNumber over SessionManager.DoubtTwoStoryChatTalk.TalkList. A null list throws and
            // an empty one gives 0.
            foreach(var talk in SessionManager.DoubtTwoStoryChatTalk.TalkList)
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
            foreach(var talk in SessionManager.DoubtTwoStoryChatTalk.TalkList)
            {
                // 現在の会話は対象外
                if(talk.TalkId == SessionManager.DoubtTwoStoryChatPost.Talk.TalkId) { continue; }

                // 未読の投稿があるかつ、会話が終わっていなければfalse
                if(talk.HasUnreadPost && !DoubtTwoStoryChatPrefs.IsFinish(talk.TalkId))  { return false; }
            }
            return true;
        }
    }
}
