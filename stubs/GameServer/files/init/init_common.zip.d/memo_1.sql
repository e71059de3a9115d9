CREATE TABLE m_story_memo_index (m_story_memo_index_id INTEGER PRIMARY KEY, image_file_name TEXT, color TEXT, sort_number INTEGER, del_flag INTEGER);
INSERT INTO m_story_memo_index VALUES (1, 'memo_name_kai', '#3A6EA5', 1, 0);
INSERT INTO m_story_memo_index VALUES (2, 'memo_name_ren', '#A53A3A', 2, 0);
CREATE TABLE m_story_memo (m_story_memo_id INTEGER PRIMARY KEY, m_story_memo_index_id INTEGER, body TEXT, sort_number INTEGER, del_flag INTEGER);
INSERT INTO m_story_memo VALUES (1, 1, 'Kai sent the letter to the hall.', 1, 0);
INSERT INTO m_story_memo VALUES (2, 1, 'Kai says one of us is lying.', 2, 0);
INSERT INTO m_story_memo VALUES (3, 2, 'Ren still has the hall key.', 1, 0);
