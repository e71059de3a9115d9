CREATE TABLE m_story_selection (m_story_selection_id INTEGER PRIMARY KEY, question TEXT, bg_file_name TEXT, swf_file_name TEXT, del_flag INTEGER);
INSERT INTO m_story_selection VALUES (1, 'Who locked the hall door?', 'selection_bg_01.png', '', 0);
CREATE TABLE m_story_selection_choice (m_story_selection_choice_id INTEGER PRIMARY KEY, m_story_selection_id INTEGER, answer TEXT, swf_file_name TEXT, se_file_name TEXT, sort_number INTEGER, del_flag INTEGER);
INSERT INTO m_story_selection_choice VALUES (11, 1, 'Kai locked it', '', '', 1, 0);
INSERT INTO m_story_selection_choice VALUES (12, 1, 'Ren locked it', '', '', 2, 0);
INSERT INTO m_story_selection_choice VALUES (13, 1, 'Nobody locked it', '', '', 3, 0);
