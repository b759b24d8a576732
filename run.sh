#!/usr/bin/env bash
# bash run.sh test     builds and runs the tests
# bash run.sh example  builds and runs the example
# Both start the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:11433, the port that the
# App.config files name, with the schema sql/Security.sql, and stop it when they end.
set -euo pipefail
cd "$(dirname "$0")"
port=11433
dotnet build stubs/SqlServer -c Release -nologo -v q
dotnet stubs/SqlServer/bin/Release/net10.0/SqlServer.dll "$port" sql/Security.sql &
stub=$!
trap 'kill "$stub" 2>/dev/null || true' EXIT
for _ in $(seq 100); do
  (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
  sleep 0.2
done
case "${1:-test}" in
  test) xvfb-run -a dotnet test tests/Security.Tests ;;
  example) dotnet build example -nologo -v q && mono example/bin/Debug/net48/Example.exe ;;
  *) echo "usage: bash run.sh [test|example]" >&2; exit 2 ;;
esac
