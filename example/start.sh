#!/usr/bin/env bash
# Builds, starts the SQL Server stand-in (fresh database from db/schema.sql and stubs/host.sql)
# and the UPS Ship stand-in in the background, then the example on the current display.
# Stop the stand-ins with: kill $(cat /tmp/i_KurierUPS.pids)
set -e
cd "$(dirname "$0")/.."
for p in stubs/SqlServer stubs/UpsShip example; do dotnet build -nologo -v q "$p" -o out/$(basename $p); done
mono out/SqlServer/SqlServer.exe 14330 /tmp/i_KurierUPS.db db/schema.sql stubs/host.sql > /tmp/i_KurierUPS.sql.log 2>&1 &
echo $! > /tmp/i_KurierUPS.pids
mono out/UpsShip/UpsShip.exe 18080 > /tmp/i_KurierUPS.ups.log 2>&1 &
echo $! >> /tmp/i_KurierUPS.pids
sleep 2
mono out/example/Przyklad.exe "Data Source=127.0.0.1,14330;Initial Catalog=ups;User ID=sa;Password=x;"
