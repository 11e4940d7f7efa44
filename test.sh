#!/usr/bin/env bash
# Builds the program, its stand-ins and the tests, and runs the tests under Xvfb in the Turkish culture.
set -euo pipefail
cd "$(dirname "$0")"
export LANG=tr_TR.UTF-8 MONO_IOMAP=all
bash stubs/SqlServer/register.sh >/dev/null
xvfb-run -a -s "-screen 0 1280x800x24" dotnet test tests/deneme.Tests
