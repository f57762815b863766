#!/bin/bash
# Builds the site, creates its database from the schema when it is missing, and serves it with
# fastcgi-mono-server4 behind nginx at http://127.0.0.1:8080/ (PORT sets another port) until stopped.
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q --disable-build-servers Guestbook.csproj
[ -f src/App_Data/guestbook.db ] || sqlite3 src/App_Data/guestbook.db < src/App_Data/schema.sql
run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' EXIT
cat > "$run/nginx.conf" <<CONF
daemon off;
master_process off;
pid nginx.pid;
events {}
http {
	access_log off;
	charset utf-8;
	server {
		listen 127.0.0.1:${PORT:-8080};
		server_name 127.0.0.1;
		location ~ ^/(bin|App_Data)/ {
			return 404;
		}
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_index default.aspx;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME $PWD/src\$fastcgi_script_name;
			fastcgi_pass unix:$run/fcgi.sock;
		}
	}
}
CONF
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=unix:"$run/fcgi.sock" &
nginx -p "$run" -c nginx.conf -e error.log &
wait -n
