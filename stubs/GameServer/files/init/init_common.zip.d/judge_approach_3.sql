CREATE TABLE m_judge_approach (m_judge_approach_id INTEGER PRIMARY KEY, background_image_file_name TEXT, theme_image_file_name TEXT, chara_lineup_image_file_name TEXT, del_flag INTEGER);
INSERT INTO m_judge_approach VALUES (3, 'bg_judge_approach_3', 'object_judge_approach_theme_3', 'object_judge_approach_lineup_3', 0);
CREATE TABLE m_judge_approach_choice (m_judge_approach_choice_id INTEGER PRIMARY KEY, choice_button_image_file_name TEXT, chara_standing_pose_file_name TEXT, chara_name_file_name TEXT, color TEXT, del_flag INTEGER);
INSERT INTO m_judge_approach_choice VALUES (1, 'button_judge_approach_1', 'object_chara_bustup_large_1', 'object_chara_name_straight_1', '#FF8080', 0);
INSERT INTO m_judge_approach_choice VALUES (2, 'button_judge_approach_2', 'object_chara_bustup_large_2', 'object_chara_name_straight_2', '#80A0FF', 0);
INSERT INTO m_judge_approach_choice VALUES (3, 'button_judge_approach_3', 'object_chara_bustup_large_3', 'object_chara_name_straight_3', '#80FF80', 0);
INSERT INTO m_judge_approach_choice VALUES (4, 'button_judge_approach_4', 'object_chara_bustup_large_4', 'object_chara_name_straight_4', '#FFE080', 0);
INSERT INTO m_judge_approach_choice VALUES (5, 'button_judge_approach_back', '', '', '', 0);
