# Sourced by test.sh and start.sh: installs what is missing (apt-get, as root), starts PostgreSQL
# and creates the database ixlelin anew from db/schema.sql and db/seed.sql. Extra packages may be given.
# mono-devel holds the facades (netstandard.dll, System.Runtime.dll) that the test run loads.
need=()
for pkg in mono-runtime mono-devel libmono-system-web4.0-cil libmono-system-data4.0-cil postgresql "$@"; do
    dpkg -s "$pkg" >/dev/null 2>&1 || need+=("$pkg")
done
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
pg_ctlcluster "$(ls /etc/postgresql | sort -V | tail -n 1)" main start 2>/dev/null || true
until pg_isready -q -h 127.0.0.1; do sleep 1; done
(cd /tmp && su postgres -c "psql -q -v ON_ERROR_STOP=1") <<'SQL'
DO $$BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'ixlelin') THEN CREATE ROLE ixlelin LOGIN PASSWORD 'ixlelin'; END IF; END$$;
DROP DATABASE IF EXISTS ixlelin WITH (FORCE);
CREATE DATABASE ixlelin OWNER ixlelin;
SQL
PGPASSWORD=ixlelin psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U ixlelin -d ixlelin -f db/schema.sql -f db/seed.sql
