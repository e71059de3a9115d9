/*
 * Holds the state of one story-seek visit: the parent object that room views are built under, the
 * room name, the room dto the controller reads and the name of an event database file. Setting
 * Name first clears all of it through Reset. Then it either builds a fixed room dto for a known
 * name or keeps any other value as the event database file name, so that a room dto can be
 * assigned later through CurrentRoomDto.
 */
using UnityEngine;

public class StorySeekSession
{
    public GameObject ViewParent { get; set; }

    private StorySeekRoomDto _CurrentRoomDto;
    public StorySeekRoomDto CurrentRoomDto
    {
        get
        {
            return _CurrentRoomDto;
        }
        // Assignments are dropped while no event database file name is set, so after Reset, or
        // after a Name that matched a fixed room, the room dto can only come from Name.
        set
        {
            // イベント用のデータベースファイル名がセットされていない場合
            if (EventObjectInfoSqliteFileName == null)
            {
                return;
            }

            _CurrentRoomDto = value;
        }
    }

    private string _Name;
    public string Name
    {
        get
        {
            return _Name;
        }
        set
        {
            // Reset runs before the switch, so a fixed room leaves the file name null and an event
            // name leaves the room dto null; ViewParent is cleared as well.
            Reset();

            _Name = value;

            switch (_Name)
            {
                case "StorySeekShizuoRoom":
                    _CurrentRoomDto = StorySeekShizuoRoom.Create();
                    break;

                case "StorySeekKashiOffice":
                    _CurrentRoomDto = StorySeekKashiOffice.Create();
                    break;

                // オタクのリビング
                case "StorySeekOtakuLiving":
                    _CurrentRoomDto = StorySeekOtakuLiving.Create();
                    break;

                // オタクの部屋
                case "StorySeekOtakuRoom":
                    _CurrentRoomDto = StorySeekOtakuRoom.Create();
                    break;
                case "StorySeekShigaOffice":
                    _CurrentRoomDto = StorySeekShigaOffice.Create();
                    break;
                case "StorySeekShigaRoomLiving":
                    _CurrentRoomDto = StorySeekShigaRoomLiving.Create();
                    break;
                case "StorySeekKuronoRoom":
                    _CurrentRoomDto = StorySeekKuronoRoom.Create();
                    break;
                case "StorySeekYuikawaRoom":
                    _CurrentRoomDto = StorySeekYuikawaRoom.Create();
                    break;
                case "StorySeekShigaRoomKitchen":
                    _CurrentRoomDto = StorySeekShigaRoomKitchen.Create();
                    break;
                case "StorySeekShigaRoomStoreroom":
                    _CurrentRoomDto = StorySeekShigaRoomStoreroom.Create();
                    break;

                // イベントで使われるデータベースファイル名が来る
                default:
                    EventObjectInfoSqliteFileName = value;
                    break;
            }
        }
    }

    public string EventObjectInfoSqliteFileName { get; set; }

    public StorySeekSession()
    {
    }

    public void Reset()
    {
        ViewParent = null;
        _Name = null;
        _CurrentRoomDto = null;
        EventObjectInfoSqliteFileName = null;
    }
}
