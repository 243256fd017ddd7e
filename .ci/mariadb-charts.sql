-- Online charts (ChartsOnline, ICCChart.SQL*): the database, user and table the default [MySQL] ConnectionString names
-- (Server=127.0.0.1;Port=3306;Database=icecreamcalculator;User ID=icecream;Password=;). Run as root: mysql < this file
CREATE DATABASE IF NOT EXISTS icecreamcalculator;
CREATE USER IF NOT EXISTS 'icecream'@'localhost' IDENTIFIED BY '';
CREATE USER IF NOT EXISTS 'icecream'@'127.0.0.1' IDENTIFIED BY '';
GRANT ALL PRIVILEGES ON icecreamcalculator.* TO 'icecream'@'localhost';
GRANT ALL PRIVILEGES ON icecreamcalculator.* TO 'icecream'@'127.0.0.1';
FLUSH PRIVILEGES;
CREATE TABLE IF NOT EXISTS icecreamcalculator.Charts (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ChartName VARCHAR(255) NOT NULL DEFAULT '',
  Author VARCHAR(255) NOT NULL DEFAULT '',
  Description TEXT,
  Created DATETIME NOT NULL,
  FileData LONGBLOB NOT NULL,
  FileSize INT UNSIGNED NOT NULL
);
