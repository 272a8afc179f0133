#!/usr/bin/env bash
# Starts the site on http://127.0.0.1:PORT/ (default 8080): nginx, and behind it fastcgi-mono-server4 on PORT + 1, in the foreground.
# Creates the ODIN profile database from App_Data/OdinProfile.sql when it is missing. Ctrl-C stops both.
set -e
cd "$(dirname "$0")"
PORT=${1:-8080}
SITE=$PWD/src
RUN=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$RUN"' EXIT
trap 'exit 0' INT TERM
[ -f "$SITE/App_Data/OdinProfile.db" ] || sqlite3 "$SITE/App_Data/OdinProfile.db" < "$SITE/App_Data/OdinProfile.sql"
sed -e "s|@PORT@|$PORT|g; s|@FASTCGI_PORT@|$((PORT + 1))|g; s|@SITE@|$SITE|g; s|@RUN@|$RUN|g" nginx.conf > "$RUN/nginx.conf"
fastcgi-mono-server4 /applications=/:"$SITE"/ /socket=tcp:127.0.0.1:$((PORT + 1)) &
nginx -p "$RUN" -c "$RUN/nginx.conf" -e stderr &
echo "Back office: http://127.0.0.1:$PORT/stubs/SignIn.aspx?UserId=U1&GroupID=G1"
wait -n
