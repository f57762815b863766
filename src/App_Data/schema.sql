-- The guestbook's database, in SQLite for the Jet stand-in in stubs/; run.sh creates guestbook.db from it.
create table users (id integer primary key autoincrement, uname text, upsw text, email text, webmaster text, sitename text, httplink text, siteinfo text, addtime text, hits integer default 0);
create table guestbook (id integer primary key autoincrement, uid integer, uname text, guestname text, email text, sex text, httpname text, oicq text, face text, guests text, addtime text, ip text, rely text, relytime text);
create table admin (id integer primary key autoincrement, adname text, adpsw text);
insert into admin (adname, adpsw) values ('admin', 'admin');
