-- Test values for the list fields of plug-in 013 DocumentIndexing, read through ODBC (MariaDB Connector/ODBC).
CREATE DATABASE IF NOT EXISTS scantopdf_indexing;
CREATE USER IF NOT EXISTS 'scantopdf'@'127.0.0.1' IDENTIFIED BY 'scantopdf';
CREATE USER IF NOT EXISTS 'scantopdf'@'localhost' IDENTIFIED BY 'scantopdf';
GRANT SELECT ON scantopdf_indexing.* TO 'scantopdf'@'127.0.0.1';
GRANT SELECT ON scantopdf_indexing.* TO 'scantopdf'@'localhost';
USE scantopdf_indexing;
DROP TABLE IF EXISTS departments;
CREATE TABLE departments (code VARCHAR(8) PRIMARY KEY, name VARCHAR(40) NOT NULL);
INSERT INTO departments (code, name) VALUES ('ACC', 'Accounts'), ('HR', 'Human resources'), ('LEG', 'Legal'), ('SAL', 'Sales');
