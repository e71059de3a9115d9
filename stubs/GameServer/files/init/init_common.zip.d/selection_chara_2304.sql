CREATE TABLE m_story_selection_chara (m_story_selection_chara_id INTEGER PRIMARY KEY, heroine_image_file_name TEXT, question TEXT, fade_in_image_file_name_top TEXT, fade_in_image_file_name_bottom TEXT, del_flag INTEGER);
INSERT INTO m_story_selection_chara VALUES (1, 'selection_heroine.png', 'Who do you doubt?', 'selection_fade_top.png', 'selection_fade_bottom.png', 0);
CREATE TABLE m_story_selection_chara_choice (m_story_selection_chara_choice_id INTEGER PRIMARY KEY, chara_image_file_name TEXT, caption_image_file_name TEXT, icon_file_name TEXT, sort_number INTEGER, del_flag INTEGER);
INSERT INTO m_story_selection_chara_choice VALUES (1, 'selection_chara_kai.png', 'selection_caption_kai.png', 'selection_icon_kai.png', 1, 0);
INSERT INTO m_story_selection_chara_choice VALUES (2, 'selection_chara_ren.png', 'selection_caption_ren.png', 'selection_icon_ren.png', 2, 0);
