#!/usr/bin/env bash
# Starts the program as a user would: the SQL Server registry key, a build, then the program under Xvfb in tr-TR.
set -euo pipefail
cd "$(dirname "$0")"
bash stubs/SqlServer/register.sh >/dev/null
dotnet build src -c Release -nologo -v q
export LANG=tr_TR.UTF-8 MONO_IOMAP=all
cd src/bin/Release/net48
if [ -n "${DISPLAY:-}" ]; then exec mono deneme.exe; fi
exec xvfb-run -a -s "-screen 0 1280x800x24" mono deneme.exe
