CREATE TABLE IF NOT EXISTS teacher (id serial PRIMARY KEY, name text, email text, password text, gender text);
CREATE TABLE IF NOT EXISTS student (id serial PRIMARY KEY, name text, email text, password text);
CREATE TABLE IF NOT EXISTS folder (id serial PRIMARY KEY, name text, teacherid int REFERENCES teacher ON DELETE CASCADE);
CREATE TABLE IF NOT EXISTS teacherfile (id serial PRIMARY KEY, name text, contenttype text, content bytea,
    folderid int REFERENCES folder ON DELETE CASCADE, teacherid int REFERENCES teacher ON DELETE CASCADE);
