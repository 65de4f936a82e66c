#!/usr/bin/env bash
# Starts PostgreSQL if it is down, makes the role galnelin and loads db/*.sql into the database named.
# usage: db/preparar.sh DATABASE [--nueva]   (--nueva drops the database first; without it an existing one is kept)
set -euo pipefail
base="$1"
aqui=$(cd "$(dirname "$0")" && pwd)
if ! pg_lsclusters -h | grep -q online; then
	read -r version cluster _ < <(pg_lsclusters -h | head -n 1)
	pg_ctlcluster "$version" "$cluster" start
fi
sql() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -q "$@"; }
sql -c "do \$\$ begin if not exists (select from pg_roles where rolname = 'galnelin') then create role galnelin login password 'galnelin'; end if; end \$\$;"
if [ "${2:-}" = "--nueva" ]; then
	sql -c "drop database if exists $base"
fi
if [ -z "$(sql -tAc "select 1 from pg_database where datname = '$base'")" ]; then
	sql -c "create database $base owner galnelin"
	for f in "$aqui/schema.sql" "$aqui/datos.sql"; do
		PGPASSWORD=galnelin psql -h localhost -U galnelin -d "$base" -v ON_ERROR_STOP=1 -q -f "$f"
	done
fi
