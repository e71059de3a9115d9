CREATE TABLE info (id INTEGER PRIMARY KEY, name TEXT);
INSERT INTO info (id, name) VALUES (1, 'init common');
INSERT INTO info (id, name) VALUES (2, 'version 1');
