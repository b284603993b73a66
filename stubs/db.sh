#!/usr/bin/env bash
# Starts PostgreSQL when it is not running, makes the role ixlelin, and creates database $1 from the
# SQL files that follow when it is missing; with --fresh first, an existing one is dropped first.
set -euo pipefail
fresh=no
if [ "$1" = --fresh ]; then fresh=yes; shift; fi
db=$1; shift
version=$(ls /usr/lib/postgresql | sort -V | tail -n 1)
pg_ctlcluster "$version" main status >/dev/null 2>&1 || pg_ctlcluster "$version" main start
admin() { runuser -u postgres -- psql -qAtX -v ON_ERROR_STOP=1 -c "$1"; }
[ "$(admin "SELECT 1 FROM pg_roles WHERE rolname = 'ixlelin'")" = 1 ] || admin "CREATE ROLE ixlelin LOGIN PASSWORD 'ixlelin'"
[ "$fresh" = no ] || admin "DROP DATABASE IF EXISTS $db WITH (FORCE)"
if [ "$(admin "SELECT 1 FROM pg_database WHERE datname = '$db'")" != 1 ]; then
    admin "CREATE DATABASE $db OWNER ixlelin"
    for file in "$@"; do
        PGPASSWORD=ixlelin psql -qX -v ON_ERROR_STOP=1 -h 127.0.0.1 -U ixlelin -d "$db" -f "$file"
    done
fi
