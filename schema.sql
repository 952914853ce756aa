-- The tables that the site's SQL names. fldAuto is the auto-numbered key; datum is yyyy-MM-dd text.
CREATE TABLE IF NOT EXISTS visitor (
	fldAuto INT AUTO_INCREMENT PRIMARY KEY,
	datum VARCHAR(10) NOT NULL,
	antal INT NOT NULL
);

CREATE TABLE IF NOT EXISTS pageview (
	fldAuto INT AUTO_INCREMENT PRIMARY KEY,
	datum VARCHAR(10) NOT NULL,
	page VARCHAR(255) NOT NULL,
	antal INT NOT NULL
);

CREATE TABLE IF NOT EXISTS referer (
	fldAuto INT AUTO_INCREMENT PRIMARY KEY,
	datum VARCHAR(10) NOT NULL,
	page VARCHAR(255) NOT NULL,
	antal INT NOT NULL
);

CREATE TABLE IF NOT EXISTS sitestoignore (
	fldAuto INT AUTO_INCREMENT PRIMARY KEY,
	site VARCHAR(255) NOT NULL
);
