CREATE TABLE m_story_chat_talk (m_story_chat_talk_id INTEGER PRIMARY KEY, name TEXT, icon_file_name TEXT, headline TEXT, action_flag INTEGER, unread_badge_number INTEGER, sort_number INTEGER, del_flag INTEGER);
INSERT INTO m_story_chat_talk VALUES (1, 'Everyone', 'chat_icon_kai.png', 'Tonight', 1, 2, 1, 0);
INSERT INTO m_story_chat_talk VALUES (2, 'Mio', 'chat_icon_ren.png', 'Later', 0, 0, 2, 0);
CREATE TABLE m_story_chat_post (m_story_chat_post_id INTEGER PRIMARY KEY, m_story_chat_talk_id INTEGER, icon_file_name TEXT, member_count INTEGER, name TEXT, post_time TEXT, body TEXT, stamp_image_file_name TEXT, post_image_file_name TEXT, post_image_thumbnail_file_name TEXT, m_effect_set_id INTEGER, send_wait_time REAL, read_wait_time REAL, read_flag INTEGER, sort_number INTEGER, del_flag INTEGER);
INSERT INTO m_story_chat_post VALUES (1, 1, 'chat_icon_kai.png', 3, 'Ren', '21:01', 'Did everyone get home?', '', '', '', 0, 0.5, 0.5, 0, 1, 0);
INSERT INTO m_story_chat_post VALUES (2, 1, 'chat_icon_kai.png', 3, '', '21:02', 'I did.', '', '', '', 0, 0.5, 0.5, 0, 2, 0);
INSERT INTO m_story_chat_post VALUES (3, 2, 'chat_icon_kai.png', 3, 'Mio', '21:03', 'Good night.', '', '', '', 0, 0.5, 0.5, 1, 3, 0);
