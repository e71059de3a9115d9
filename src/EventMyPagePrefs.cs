/*
 * Static accessors over saved preferences: the event ID whose initial popup was last shown, a
 * saved event ID, and a list of file names per event. The per-event lists are all stored under one
 * key, with the event ID passed as the number. Missing values load as 0 or as an empty array.
 */
using LANNEZO.Core;

public class EventMyPagePrefs : AbstractVFPrefs
{
    enum EventMyPagePrefsKey
    {
        InitialPopupShowedEventId,
        SaveEventId,
        SaveEventFileList,
    }

    // 表示済みのイベントIDを設定
    public static int ShowedInitialPopupEventId
    {
        get { return Load(EventMyPagePrefsKey.InitialPopupShowedEventId, 0); }
        set { Save(EventMyPagePrefsKey.InitialPopupShowedEventId, value); }
    }

    public static VFJsonArray GetDelFileList(int eventId)
    {
        return LoadWithNumber(EventMyPagePrefsKey.SaveEventFileList, eventId, new VFJsonArray());
    }

    public static void SetDelFileList(string fileName, int eventId)
    {
        // Loads the list for this event, and returns early without saving if the name is already
        // present, so each name is stored at most once.
        VFJsonArray fileList = LoadWithNumber(EventMyPagePrefsKey.SaveEventFileList, eventId, new VFJsonArray());
        for (int i = 0; i < fileList.Count; i++)
        {
            if (fileList.GetString(i) == fileName)
            {
                // 同一ファイルは設定しない
                return;
            }
        }

        fileList.Add(fileName);
        SaveWithNumber(EventMyPagePrefsKey.SaveEventFileList, eventId, fileList);
    }

    public static void ClearDelFileList(string fileName, int eventId)
    {
        VFJsonArray fileList = LoadWithNumber(EventMyPagePrefsKey.SaveEventFileList, eventId, new VFJsonArray());
        // The index still moves forward after RemoveAt, so a match right after a removed one would
        // be skipped; because SetDelFileList allows no duplicates, at most one entry matches. The
        // list is saved even when nothing was removed.
        for (int i = 0; i < fileList.Count; i++)
        {
            if (fileList.GetString(i) == fileName)
            {
                fileList.RemoveAt(i);
            }
        }
        SaveWithNumber(EventMyPagePrefsKey.SaveEventFileList, eventId, fileList);
    }

    public static int SavedEventId
    {
        get { return Load(EventMyPagePrefsKey.SaveEventId, 0); }
        set { Save(EventMyPagePrefsKey.SaveEventId, value); }
    }
}
