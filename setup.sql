CREATE USER IF NOT EXISTS 'newsdbadmin'@'localhost' IDENTIFIED BY '<password>';
GRANT ALL ON sytelixnews.* TO 'newsdbadmin'@'localhost';
