#!/usr/bin/env bash
# Builds every project and runs all tests: the ConfigurationManager NUnit tests under Mono, the
# tests of its example, and the scastle_console tests on the stand-ins. Ends with one line counting
# the tests passed and failed.
set -o pipefail
cd "$(dirname "$0")"
dotnet build ZaltaTixUtil.slnx -nologo -v q || exit 1
log=$(mktemp)
trap 'rm -f "$log"' EXIT
status=0
nunit-console -nologo -noresult ZaltaTix.Util.ConfigurationManager/tests/bin/Debug/ZaltaTix.Util.ConfigurationManager.Tests.dll | tee "$log" || status=1
for script in ZaltaTix.Util.ConfigurationManager/example/tests/config_example_test.sh ZaltaTix.Util.SandCastle/console/tests/scastle_console_test.sh; do
    bash "$script" | tee -a "$log" || status=1
done
read -r run errors failures < <(sed -n 's/^Tests run: \([0-9]*\), Errors: \([0-9]*\), Failures: \([0-9]*\).*/\1 \2 \3/p' "$log")
read -r passed failed < <(sed -n 's/^[a-z_]*: \([0-9]*\) passed, \([0-9]*\) failed$/\1 \2/p' "$log" | awk '{p += $1; f += $2} END {print p, f}')
echo "all: $((run - errors - failures + passed)) passed, $((errors + failures + failed)) failed"
exit $status
