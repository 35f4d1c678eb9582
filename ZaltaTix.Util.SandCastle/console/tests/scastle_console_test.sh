#!/usr/bin/env bash
# Tests scastle_console through its start script on the stand-ins (stubs/scastle_console.sh):
# the tool calls of a net20 and of a net11 run, in order and with the transforms each selects,
# the input of the index transform, then the messages for a missing assembly, missing XML
# documentation, an invalid target and a wrong argument count.
here=$(cd "$(dirname "$0")/../../.." && pwd)
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
cd "$work"
cp "$here/ZaltaTix.Util.SandCastle/bin/Debug/ZaltaTix.Util.SandCastle.dll" lib.dll
cp lib.dll nodoc.dll
echo '<doc><assembly><name>lib</name></assembly><members/></doc>' > lib.XML
source "$here/test_check.sh"

# the tools called, one a line, each with the transforms or presentation style it names
calls() {
    bash "$here/stubs/scastle_console.sh" "$@" 2>/dev/null | grep '^\[' | while read -r line; do
        tool=${line%%]*}
        echo "${tool#[}" $(grep -oE '[A-Za-z]+\.xsl|vs2005|prototype' <<< "$line")
    done | paste -sd,
}

# the last line the console program prints
message() {
    bash "$here/stubs/scastle_console.sh" "$@" | tail -1
}

common='XslTransform ReflectionToChmProject.xsl'
check "net20 run" "MRefBuilder,XslTransform ApplyVSDocModel.xsl AddFriendlyFilenames.xsl,XslTransform ReflectionToManifest.xsl,BuildAssembler vs2005,$common,XslTransform createvstoc.xsl,XslTransform TocToChmContents.xsl,XslTransform ReflectionToChmIndex.xsl,hhc" \
    "$(calls lib.dll docs net20)"
check "net11 run" "MRefBuilder,XslTransform ApplyPrototypeDocModel.xsl AddGuidFilenames.xsl,XslTransform ReflectionToManifest.xsl,BuildAssembler prototype,$common,XslTransform createPrototypetoc.xsl,XslTransform TocToChmContents.xsl,XslTransform ReflectionToChmIndex.xsl,hhc" \
    "$(calls lib.dll docs net11)"
check "index from reflection" "reflection.xml" \
    "$(bash "$here/stubs/scastle_console.sh" lib.dll docs net20 2>/dev/null | grep ReflectionToChmIndex | grep -oE '(reflection|toc)\.xml')"
check "output folder" "docs" "$(ls -d docs)"
check "no assembly" "'The source assembly does not exist or was not defined'" "$(message missing.dll)"
check "no XML documentation" "'Cannot find XML Documentation for indicated assembly'" "$(message nodoc.dll)"
check "invalid target" "Invalid target. 'net11' or 'net20' is expected and you indicated 'net30'" "$(message lib.dll docs net30)"
check "no arguments" "Usage: scastle_console <assembly-path> [<output-folder> [net11|net20]]" "$(message)"
check "four arguments" "Usage: scastle_console <assembly-path> [<output-folder> [net11|net20]]" "$(message lib.dll docs net20 more)"

summary scastle_console
