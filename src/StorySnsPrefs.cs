/*
 * Persists, per story, which post ids have been flagged, using one JSON dictionary stored under a
 * single preference key. The scene calls Init before loading data: Init keeps the dictionary only
 * if its stored story id matches the current story, and otherwise replaces it with a fresh one
 * holding just that id. Save and IsSaved then write and read one boolean per post id, keyed by the
 * id's decimal string. ResetPrefs wipes everything and also clears the SNS screen history.
 */
using LANNEZO.Core;

public class StorySnsPrefs : AbstractVFPrefs
{
    private enum PostEventFlagKey
    {
        StoryId
    }
    private enum StorySnsPrefsKey
    {
        PostEventFlagDic
    }

    /// <summary>
    /// Each read loads the stored dictionary, or a new empty one when none is stored, so any change
    /// must be written back through the setter, as Save does.
    /// </summary>
    private static VFJsonDictionary PostEventFlagDic
    {
        get
        {
            return Load(StorySnsPrefsKey.PostEventFlagDic, new VFJsonDictionary());
        }
        set
        {
            Save(StorySnsPrefsKey.PostEventFlagDic, value);
        }
    }

    public static void Init()
    {
        var dic = PostEventFlagDic;

        if (dic.GetInt(PostEventFlagKey.StoryId) == SessionManager.Story.StoryId)
        {
            return;
        }

        // When the story changes, all flags from the previous story are dropped. For example, a
        // flag for post 5 saved under story 3 is gone once story 4 is current.
        dic = new VFJsonDictionary();
        dic[PostEventFlagKey.StoryId] = SessionManager.Story.StoryId;
        PostEventFlagDic = dic;
    }

    public static void Save(int postId)
    {
        var dic = PostEventFlagDic;
        // The post id becomes a string key, so post 12 is stored under "12".
        dic[postId.ToString()] = true;
        PostEventFlagDic = dic;
    }

    public static bool IsSaved(int postId)
    {
        return PostEventFlagDic.GetBool(postId.ToString());
    }

    public static void ResetPrefs()

    {
        PostEventFlagDic = new VFJsonDictionary();

        // The session setter ignores the assigned value and clears the whole screen history when
        // any exists.
        SessionManager.StorySns.CurrentSceneDto = null;
    }
}
