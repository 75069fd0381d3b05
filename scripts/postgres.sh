#!/usr/bin/env bash
# Brings up this machine's PostgreSQL 15 (cluster 15/main) for the project; postgres user's password: postgres.
set -euo pipefail

if ! command -v pg_ctlcluster >/dev/null 2>&1 || [ ! -d /etc/postgresql/15/main ]; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update
    apt-get install -y postgresql
fi

pg_ctlcluster 15 main start 2>/dev/null || pg_ctlcluster 15 main status >/dev/null

for _ in $(seq 1 30); do
    pg_isready -q -h 127.0.0.1 && break
    sleep 1
done
pg_isready -h 127.0.0.1

su postgres -c "psql -q -c \"ALTER USER postgres PASSWORD 'postgres'\""
