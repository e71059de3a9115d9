-- Room search of the hotel desk, a room read from its own file (EventStorySeekRoomInfoDao, EventStorySeekHomeObjectDao, EventStorySeekHomeObjectMessageDao, EventStorySeekForwardObjectDao, EventStorySeekForwardObjectMessageDao)
CREATE TABLE m_room_info (m_room_info_id INTEGER PRIMARY KEY, start_display_position INTEGER, is_loop INTEGER);
INSERT INTO m_room_info VALUES (1, 1, 1);
CREATE TABLE m_home_object (m_home_object_id INTEGER PRIMARY KEY, display_position INTEGER, object_type INTEGER, texture_name TEXT, evidence_id INTEGER, object_name TEXT, depth INTEGER, position_x REAL, position_y REAL, rotation REAL, is_take_out INTEGER, forward_group_id INTEGER);
INSERT INTO m_home_object VALUES (1, 1, 1, 'story_seek_hotel_desk_bg_1.png', 0, 'DeskFront', 0, 0, 0, 0, 0, 0);
INSERT INTO m_home_object VALUES (2, 2, 1, 'story_seek_hotel_desk_bg_2.png', 0, 'DeskBack', 0, 0, 0, 0, 0, 0);
INSERT INTO m_home_object VALUES (3, 1, 2, 'story_seek_hotel_desk_ledger.png', 0, 'Ledger', 2, -120, 40, 0, 0, 1);
INSERT INTO m_home_object VALUES (4, 1, 3, 'story_seek_hotel_desk_bell.png', 0, 'Bell', 1, 150, 60, 0, 0, 0);
INSERT INTO m_home_object VALUES (5, 2, 2, 'story_seek_hotel_desk_key.png', 96, 'RoomKey', 2, 80, -30, 0, 1, 0);
CREATE TABLE m_home_object_message (m_home_object_message_id INTEGER PRIMARY KEY, m_home_object_id INTEGER, body TEXT, sort_number INTEGER, chara_name TEXT, lwf_file_name TEXT);
INSERT INTO m_home_object_message VALUES (1, 3, 'The guest ledger lies open.', 1, '', '');
INSERT INTO m_home_object_message VALUES (2, 5, 'A key to room 204.', 1, 'ヒロイン', '');
INSERT INTO m_home_object_message VALUES (3, 5, 'Nobody came to take it.', 2, '', '');
CREATE TABLE m_forward_object (m_forward_object_id INTEGER PRIMARY KEY, forward_group_id INTEGER, object_type INTEGER, texture_name TEXT, evidence_id INTEGER, object_name TEXT, depth INTEGER, position_x REAL, position_y REAL, rotation REAL, is_take_out INTEGER);
INSERT INTO m_forward_object VALUES (1, 1, 1, 'story_seek_hotel_desk_ledger_up.png', 0, 'LedgerUp', 0, 0, 0, 0, 0);
INSERT INTO m_forward_object VALUES (2, 1, 2, 'story_seek_hotel_desk_signature.png', 95, 'Signature', 1, 0, 50, 0, 0);
CREATE TABLE m_forward_object_message (m_forward_object_message_id INTEGER PRIMARY KEY, m_forward_object_id INTEGER, body TEXT, sort_number INTEGER, chara_name TEXT, lwf_file_name TEXT);
INSERT INTO m_forward_object_message VALUES (1, 2, 'The last guest signed at midnight.', 1, '', '');
