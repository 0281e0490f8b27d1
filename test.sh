#!/bin/bash
# BusMap's test command: installs what is missing, builds, starts MariaDB and the SQL Server stand-in
# (services.sh), runs the xunit tests under Mono, stops what it started, and exits with the tests' status.
set -e
cd "$(dirname "$0")"
source ./services.sh
install_missing mono-complete mariadb-server
trap stop_services EXIT
start_services
dotnet test tests/BusMap.Tests/BusMap.Tests.csproj -nologo
