#!/usr/bin/env bash
# Starts MariaDB, makes the database on the first start, builds the site and serves src/ at
# http://localhost/ with fastcgi-mono-server4 behind nginx, and once more as the virtual directory
# http://localhost/stat/. Run again, it leaves a working site.
set -eu
cd "$(dirname "$0")"
DIR=$(pwd)
mkdir -p run

service mariadb start
mysql -e "CREATE DATABASE IF NOT EXISTS statmentor;
	CREATE USER IF NOT EXISTS 'statmentor'@'localhost' IDENTIFIED BY 'statmentor';
	GRANT ALL ON statmentor.* TO 'statmentor'@'localhost';"
mysql statmentor < schema.sql

dotnet build src

if ! { [ -f run/fastcgi.pid ] && kill -0 "$(cat run/fastcgi.pid)" 2>/dev/null; }; then
	nohup fastcgi-mono-server4 /applications=/:"$DIR/src/",/stat:"$DIR/src/" /socket=tcp:127.0.0.1:9123 \
		> run/fastcgi.log 2>&1 &
	echo $! > run/fastcgi.pid
fi

if [ -f run/nginx.pid ] && kill -0 "$(cat run/nginx.pid)" 2>/dev/null; then
	nginx -p "$DIR/" -c conf/nginx.conf -s reload
else
	nginx -p "$DIR/" -c conf/nginx.conf
fi

# Mono starts the application at the first request; wait until it answers (nginx says 502 before).
for i in $(seq 1 120); do
	code=$(curl -s -o /dev/null -w '%{http_code}' http://localhost/ || true)
	if [ "$code" != 000 ] && [ "$code" != 502 ]; then
		echo "The site runs at http://localhost/"
		exit 0
	fi
	sleep 1
done
echo "The site did not answer at http://localhost/" >&2
exit 1
