#!/bin/sh
# Runs 001_MgRegAsm under Mono against the RegAsm stand-in (stubs/RegAsm): sets up a Mono registry folder
# whose HKLM\SOFTWARE\Microsoft\.NETFramework InstallRoot points at a folder holding v4.0.30319/RegAsm.exe,
# then registers 005's iBOLTInvoker.dll with /codebase. Usage: examples/regasm/run.sh [assembly]
set -e
cd "$(dirname "$0")/../.."
for p in 001_MgRegAsm/MgRegAsm.csproj stubs/RegAsm/RegAsm.csproj 005_iBOLTInvoker/iBOLTInvoker.csproj; do
  dotnet build "$p" -nologo -v q >/dev/null
done
ASM="$(realpath "${1:-005_iBOLTInvoker/bin/Debug/net48/iBOLTInvoker.dll}")"
TMP="$(mktemp -d)"
trap 'rm -rf "$TMP"' EXIT
# Mono keeps the emulated registry as plain files: <MONO_REGISTRY_PATH>/LocalMachine/<key path, lower case>/values.xml
KEY="$TMP/registry/LocalMachine/software/microsoft/.netframework"
mkdir -p "$KEY" "$TMP/framework/v4.0.30319"
printf '<values>\n<value name="InstallRoot"\ntype="string">%s/framework/</value>\n</values>\n' "$TMP" > "$KEY/values.xml"
cp stubs/RegAsm/bin/Debug/net48/RegAsm.exe "$TMP/framework/v4.0.30319/RegAsm.exe"
MONO_REGISTRY_PATH="$TMP/registry" mono 001_MgRegAsm/bin/Debug/net48/MgRegAsm.exe /codebase "$ASM"
