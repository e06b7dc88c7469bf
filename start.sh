#!/bin/bash
# Installs what is missing, builds, starts PostgreSQL (loading the schema into a new database),
# and (re)starts fastcgi-mono-server4 on 127.0.0.1:9000 and nginx on 127.0.0.1:8080.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
if ! command -v mono >/dev/null || ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light
fi
dotnet build src/EvreTix/EvreTix.csproj -nologo -v q

pg_ctlcluster 15 main status >/dev/null || pg_ctlcluster 15 main start
psql_admin() { su postgres -c "psql -v ON_ERROR_STOP=1 -qtAc \"$1\""; }
if [ -z "$(psql_admin "select 1 from pg_roles where rolname='evretix'")" ]; then
    psql_admin "create role evretix login password 'evretix'"
fi
if [ -z "$(psql_admin "select 1 from pg_database where datname='evretix'")" ]; then
    psql_admin "create database evretix owner evretix"
    PGPASSWORD=evretix psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U evretix -d evretix -f stubs/tsql.sql -f db/schema.sql
fi

mkdir -p run
for pidfile in run/fastcgi.pid run/nginx.pid; do
    pid=$(cat $pidfile 2>/dev/null || true)
    if [ -n "$pid" ] && kill "$pid" 2>/dev/null; then
        while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
    fi
    rm -f $pidfile
done
nohup fastcgi-mono-server4 /applications=/:"$ROOT/src/EvreTix/WebSite" /socket=tcp:127.0.0.1:9000 > run/fastcgi.log 2>&1 &
echo $! > run/fastcgi.pid
nginx -p "$ROOT/" -c nginx.conf
for i in $(seq 1 60); do
    curl -sf -o /dev/null http://127.0.0.1:8080/manage/Login.aspx && break
    sleep 1
done
echo "EvreTix back office: http://127.0.0.1:8080/manage/playgame/GameGuide.aspx (login: admin / admin888)"
