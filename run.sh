#!/usr/bin/env bash
# ObnoNor: build, test and start.
#   ./run.sh test    builds the program, its stand-ins and the tests, and runs the tests under Xvfb
#   ./run.sh start [SEED.sql]   builds the program and its stand-ins, starts the SQL Server
#                               replacement (with the rows of SEED.sql) and the program (on
#                               $DISPLAY, else under Xvfb)
set -euo pipefail
cd "$(dirname "$0")"

out=src/bin/Debug/net48
tests=tests/ObnoNor.Tests/bin/Debug/net48

case "${1:-}" in
    test)
        dotnet build tests/ObnoNor.Tests
        cd "$tests"
        set +e
        xvfb-run -a -s "-screen 0 1280x1024x24" mono xunit.console.exe ObnoNor.Tests.dll -noshadow -parallel none | tee xunit.log
        rc=${PIPESTATUS[0]}
        set -e
        # The plain closing line: N passed, N failed
        sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' xunit.log | tail -1 |
            awk '{ printf "%d passed, %d failed, %d skipped\n", $1 - $2 - $3 - $4, $2 + $3, $4 }'
        exit $rc
        ;;
    start)
        dotnet build src/ObnoNor.csproj
        # The SQL Server replacement on 127.0.0.1:1433, where Paras.config's ServerIP leads, with
        # its database beside the exe and the rows of an optional SQL file.
        python3 stubs/sqlserver/sqlserver.py --db "$out/IMEI.db" ${2:+--seed "$2"} &
        server=$!
        trap 'kill $server' EXIT
        cd "$out"
        if [ -n "${DISPLAY:-}" ]; then
            mono ObnoNor.exe
        else
            xvfb-run -a -s "-screen 0 1280x1024x24" mono ObnoNor.exe
        fi
        # The program restarts itself after a DA or ROM file is chosen: keep the replacement up
        # until the last instance has closed.
        while pgrep -f ObnoNor.exe >/dev/null; do sleep 1; done
        ;;
    *)
        echo "usage: $0 test|start [SEED.sql]" >&2
        exit 2
        ;;
esac
