#!/usr/bin/env bash
# Brings up this machine's PostgreSQL 15 (cluster 15/main; postgres user's password: postgres) and the sign-in
# stand-in (stubs/SeldavioApi) on 127.0.0.1:5081, for the start and the tests.
set -euo pipefail
cd "$(dirname "$0")/.."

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

if ! (exec 3<>/dev/tcp/127.0.0.1/5081) 2>/dev/null; then
    dotnet build -v q stubs/SeldavioApi/SeldavioApi.csproj
    setsid nohup dotnet stubs/SeldavioApi/bin/Debug/net10.0/SeldavioApi.dll --urls http://127.0.0.1:5081 \
        >/tmp/seldavio-api.log 2>&1 </dev/null &
    for _ in $(seq 1 30); do
        (exec 3<>/dev/tcp/127.0.0.1/5081) 2>/dev/null && break
        sleep 1
    done
fi
