#!/usr/bin/env bash
# Installs what is missing, starts PostgreSQL, builds the site and serves it on http://127.0.0.1:$PORT/.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
packages="mono-devel mono-fastcgi-server4 nginx-light libmono-microsoft-web-infrastructure1.0-cil postgresql curl"
if ! dpkg -s $packages > /dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages
fi
service postgresql start
sql() { su postgres -c "psql -tAc \"$1\""; }
[ "$(sql "SELECT 1 FROM pg_roles WHERE rolname = 'velmelio'")" = 1 ] || sql "CREATE ROLE velmelio LOGIN PASSWORD 'velmelio'"
[ "$(sql "SELECT 1 FROM pg_database WHERE datname = 'velmelio'")" = 1 ] || sql "CREATE DATABASE velmelio OWNER velmelio"
PGPASSWORD=velmelio psql -q -h 127.0.0.1 -U velmelio -d velmelio -f src/App_Data/schema.sql
dotnet build src -nologo -v q
mkdir -p run
sed "s|RUN|$PWD/run|g; s|SITE|$PWD/src|; s|FASTCGI_PORT|$FASTCGI_PORT|; s|PORT|$PORT|" nginx.conf > run/nginx.conf
setsid fastcgi-mono-server4 /applications=/:"$PWD/src/" /socket=tcp:127.0.0.1:$FASTCGI_PORT > run/fastcgi.log 2>&1 < /dev/null &
echo $! > run/fastcgi.pid
setsid nginx -c "$PWD/run/nginx.conf" > /dev/null 2>&1 < /dev/null &
for i in $(seq 120); do
    curl -sf -o /dev/null "http://127.0.0.1:$PORT/" && echo "velmeLio is up on http://127.0.0.1:$PORT/" && exit 0
    sleep 1
done
echo "no answer: see run/*.log" >&2
exit 1
