#!/bin/sh
# Serves the mobile site (src/KMobile, built by `dotnet build KW.slnx`) with Mono's ASP.NET FastCGI
# server behind nginx on 127.0.0.1:8080. `run-site.sh stop` stops both.
# SITE_DIR, SITE_PORT, FASTCGI_PORT and RUN_DIR change the site's folder, the port, the FastCGI port
# and the folder for logs and pids.
SITE=${SITE_DIR:-$(cd "$(dirname "$0")/src/KMobile" && pwd)}
PORT=${SITE_PORT:-8080}
FCGI=${FASTCGI_PORT:-9000}
RUN=${RUN_DIR:-/tmp/kmobile-site}

if [ "$1" = "stop" ]; then
	nginx -c "$RUN/nginx.conf" -p "$RUN" -s stop 2>/dev/null
	[ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null
	# Both have let go of their ports before this returns, so that a start may follow at once.
	for i in $(seq 50); do
		[ -f "$RUN/nginx.pid" ] || kill -0 "$(cat "$RUN/fastcgi.pid" 2>/dev/null)" 2>/dev/null || break
		sleep 0.2
	done
	exit 0
fi

mkdir -p "$RUN"
sed -e "s#@SITE@#$SITE#g" -e "s#@PORT@#$PORT#g" -e "s#@FCGI@#$FCGI#g" -e "s#@RUN@#$RUN#g" "$SITE/nginx.conf" > "$RUN/nginx.conf"
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:"$FCGI" > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
nginx -c "$RUN/nginx.conf" -p "$RUN"
echo "The site is on http://127.0.0.1:$PORT/MobileWebForm.aspx (logs in $RUN)"
