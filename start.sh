#!/usr/bin/env bash
# Installs what is missing, starts MariaDB, loads schema.sql, builds src/ and serves the page at
# http://127.0.0.1:8080/mapping_regionbranch.aspx (fastcgi-mono-server4 behind nginx).
set -eu
cd "$(dirname "$0")"
if ! dpkg -s mariadb-server mono-fastcgi-server4 nginx-light curl > /dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server mono-fastcgi-server4 nginx-light curl
fi
mariadb-admin ping > /dev/null 2>&1 || service mariadb start
mariadb < schema.sql
dotnet build src
pkill -f fastcgi-mono-server4 || true
nohup fastcgi-mono-server4 /applications=/:"$PWD/src/" /socket=tcp:127.0.0.1:9000 > /tmp/mapping_regionbranch-mono.log 2>&1 &
nginx -p "$PWD/" -c nginx.conf -s reload 2> /dev/null || nginx -p "$PWD/" -c nginx.conf
for i in $(seq 120); do
    curl -sf http://127.0.0.1:8080/mapping_regionbranch.aspx > /dev/null && exit 0
    sleep 1
done
echo "the page does not answer: see /tmp/mapping_regionbranch-mono.log" >&2
exit 1
