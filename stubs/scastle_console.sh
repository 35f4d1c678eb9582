#!/usr/bin/env bash
# Start for scastle_console under Mono, on stand-ins for Sandcastle and HTML Help Workshop.
# In a fresh temporary folder it lays out a stand-in Program Files where the documenter looks it
# up: files and folders whose names hold literal backslashes for the existence checks and the
# presentation folders it copies, real folders for the programs it starts (Process.Start turns
# the backslashes into /), each a copy of stubs/SandcastleTool. It writes the registry value
# programfilesdir under MONO_REGISTRY_PATH, sets TEMP, and runs scastle_console with the given
# arguments from the caller's folder. The temporary folder is removed at the end.
# Usage: bash stubs/scastle_console.sh <assembly-path> [<output-folder> [net11|net20]]
set -e
here=$(cd "$(dirname "$0")/.." && pwd)
tool=$here/stubs/SandcastleTool/bin/Debug/SandcastleTool.exe
root=$(mktemp -d)
trap 'rm -rf "$root"' EXIT

pf=$root/pf
mkdir -p "$pf/sandcastle/ProductionTools" "$pf/HTML Help Workshop" "$root/temp"
for name in MRefBuilder XslTransform BuildAssembler; do
    cp "$tool" "$pf/sandcastle/ProductionTools/$name.EXE"
done
cp "$tool" "$pf/HTML Help Workshop/hhc.exe"
touch "$root/"'pf\sandcastle\ProductionTools\MRefBuilder.exe' "$root/"'pf\\HTML Help Workshop\hhc.exe'
for style in vs2005 prototype; do
    for part in icons scripts styles; do
        mkdir -p "$root/pf\\sandcastle\\presentation\\$style\\$part"
        echo "$style $part" > "$root/pf\\sandcastle\\presentation\\$style\\$part/$part.txt"
    done
done

key=$root/registry/LocalMachine/software/microsoft/windows/currentversion
mkdir -p "$key"
echo "<values><value name=\"programfilesdir\" type=\"string\">$pf</value></values>" > "$key/values.xml"

TEMP=$root/temp MONO_REGISTRY_PATH=$root/registry \
    mono "$here/ZaltaTix.Util.SandCastle/console/bin/Debug/scastle_console.exe" "$@"
