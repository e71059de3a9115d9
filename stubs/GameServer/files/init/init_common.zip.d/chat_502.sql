CREATE TABLE m_story_chat_talk (m_story_chat_talk_id INTEGER PRIMARY KEY, name TEXT, icon_file_name TEXT, headline TEXT, action_flag INTEGER, unread_badge_number INTEGER, sort_number INTEGER, del_flag INTEGER);
INSERT INTO m_story_chat_talk VALUES (1, 'Kai', 'chat_icon_kai.png', 'About last night', 1, 2, 1, 0);
INSERT INTO m_story_chat_talk VALUES (2, 'Ren', 'chat_icon_ren.png', 'The hall key', 0, 0, 2, 0);
CREATE TABLE m_story_chat_post (m_story_chat_post_id INTEGER PRIMARY KEY, m_story_chat_talk_id INTEGER, name TEXT, post_date TEXT, post_time TEXT, body TEXT, stamp_image_file_name TEXT, post_image_file_name TEXT, post_image_thumbnail_file_name TEXT, m_effect_set_id INTEGER, send_wait_time REAL, read_wait_time REAL, read_flag INTEGER, sort_number INTEGER, del_flag INTEGER);
INSERT INTO m_story_chat_post VALUES (1, 1, 'Kai', '10/1', '21:00', 'Did you see who left the hall?', '', '', '', 0, 0.5, 0.5, 0, 1, 0);
INSERT INTO m_story_chat_post VALUES (2, 1, '', '10/1', '21:01', 'No, it was too dark.', '', '', '', 0, 0.5, 0.5, 0, 2, 0);
INSERT INTO m_story_chat_post VALUES (3, 2, 'Ren', '10/1', '20:00', 'I still have the hall key.', '', '', '', 0, 0.5, 0.5, 1, 1, 0);
