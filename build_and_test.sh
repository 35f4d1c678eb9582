#!/usr/bin/env bash
# Builds every project and runs all tests: the ConfigurationManager NUnit tests under Mono.
cd "$(dirname "$0")"
dotnet build ZaltaTixUtil.slnx -nologo -v q || exit 1
nunit-console -nologo -noresult 004_ZaltaTixUtilConfigurationManager/tests/bin/Debug/ZaltaTix.Util.ConfigurationManager.Tests.dll
