#!/usr/bin/env bash
# Stand-in for the Oracle server: starts a throwaway PostgreSQL on 127.0.0.1, loads src/schema.sql
# and any .sql files given before the command, runs the command with CAMERADB_CONNECTION and
# PGHOST, PGPORT, PGUSER, PGDATABASE set, stops the server and exits with the command's status.
# Usage: stubs/with-db.sh [file.sql ...] command [args ...]
set -u
root=$(cd "$(dirname "$0")/.." && pwd)
PATH="$PATH:$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)"
dir=$(mktemp -d)
as=()
if [ "$(id -u)" = 0 ]; then
    chown postgres "$dir"
    as=(runuser -u postgres --)
fi
export PGHOST=127.0.0.1 PGPORT=$((20000 + RANDOM % 20000)) PGUSER=postgres PGDATABASE=cameradb
export CAMERADB_CONNECTION="Host=$PGHOST;Port=$PGPORT;Username=$PGUSER;Database=$PGDATABASE"
trap '"${as[@]}" pg_ctl -D "$dir/data" -m fast -w stop >/dev/null; rm -rf "$dir"' EXIT
"${as[@]}" initdb -D "$dir/data" -U postgres -A trust -E UTF8 --no-locale >/dev/null || exit 1
"${as[@]}" pg_ctl -D "$dir/data" -l "$dir/log" -w -o "-c listen_addresses=$PGHOST -p $PGPORT -k $dir" start >/dev/null || { cat "$dir/log"; exit 1; }
createdb -E UTF8 -T template0 "$PGDATABASE" || exit 1
psql -q -v ON_ERROR_STOP=1 -f "$root/src/schema.sql" || exit 1
while [ $# -gt 0 ] && [[ $1 == *.sql ]]; do
    psql -q -v ON_ERROR_STOP=1 -f "$1" || exit 1
    shift
done
"$@"
