#!/usr/bin/env bash
# Tests the ConfigurationManager example: an .ini file is printed, changed and saved as .xml, the
# saved file loads again with the changed value (and its empty value), and saving to an unknown
# format or loading a missing file prints a one-line error.
here=$(cd "$(dirname "$0")/.." && pwd)
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
cd "$work"
example() {
    mono "$here/bin/Debug/config_example.exe" "$@"
}
printf '[server]\nhost=localhost\nports=80;8080\nuser=\n' > my.ini
source "$here/../../test_check.sh"

check "ini to xml" "$(printf '[server]\nhost=localhost\nports=80;8080\nuser=\nSet server.host to example.org and saved my.xml.')" \
    "$(example my.ini server host example.org my.xml)"
check "saved xml" "$(printf '[server]\nhost=example.org\nports=80;8080\nuser=\nSet server.host to again.org and saved again.ini.')" \
    "$(example my.xml server host again.org again.ini)"
check "unknown save format" "Error: UnknownFormatException: Exception of type 'ZaltaTix.Util.ConfigurationManager.UnknownFormatException' was thrown." \
    "$(example my.ini server host example.org my.tmp | tail -1)"
check "missing file" "Error: FileNotFoundException: Could not find file \"$work/none.ini\"" "$(example none.ini a b c d.xml)"

summary config_example
