#!/usr/bin/env bash
# Stand-in for the add-in installer's hosts (see README): lays out, once, a temporary SDK install
# (ROOT/sdk, ROOT/bin, ROOT/dsl) the way InstallationPaths looks for it, and Visual Studio
# 2005/2008/2010 installs (ROOT/vs8.0, vs9.0, vs10.0) registered as InstallDir in a Mono registry
# of their own (ROOT/registry); copies the built installer into ROOT/sdk and starts it there.
# Usage: start.sh ROOT [installer arguments]     the installer (-showDialog, -sysTray, ...)
#        start.sh ROOT --setup install|uninstall|rollback   the custom action, through SetupHost
#        start.sh ROOT --layout                  the layout only
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
root=$(mkdir -p "$1" && cd "$1" && pwd); shift
build=${BUILD:-$here/../../src/Telerik/OpenAccess/AddinInstaller/bin/Debug/net48}
setuphost=${SETUP_HOST:-$here/../SetupHost/bin/Debug/net48/SetupHost.exe}

if [ ! -d "$root/sdk" ]; then
  integrations="$root/sdk/IDEIntegrations/Microsoft Visual Studio 2005"
  mkdir -p "$integrations/addin" "$integrations/schema" "$root/bin" "$root/tmp" \
    "$root/dsl/vs2010/CSharp/1033" "$root/dsl/vs2010/VisualBasic/1033"
  touch "$root/sdk/Telerik.OpenAccess.SDK.dll" "$root/bin/Telerik.OpenAccess.dll" \
    "$root/dsl/vs2010/Telerik.Data.Dsl.dll" "$root/dsl/vs2010/Telerik.Data.Dsl.DslPackage.dll" \
    "$root/dsl/vs2010/extension.vsixmanifest" "$root/dsl/vs2010/Telerik.Data.Dsl.DslPackage.pkgdef"
  for lang in CSharp VisualBasic; do
    touch "$root/dsl/vs2010/$lang/1033/EntityDiagrams.zip" "$root/dsl/vs2010/$lang/1033/RlinqDomainService.zip"
  done
  cat > "$integrations/schema/OpenAccessConfiguration.xsd" <<'XSD'
<?xml version="1.0" encoding="utf-8"?>
<xs:schema xmlns:xs="http://www.w3.org/2001/XMLSchema" elementFormDefault="qualified">
  <xs:element name="openaccess" />
</xs:schema>
XSD
  for version in 8.0 9.0 10.0; do
    ide="$root/vs$version/Common7/IDE"
    mkdir -p "$ide/ItemTemplates/CSharp/1033" "$ide/ItemTemplates/VisualBasic/1033" "$root/vs$version/Xml/Schemas"
    key="$root/registry/LocalMachine/software/microsoft/visualstudio/$version"
    mkdir -p "$key"
    printf '<values>\n<value name="InstallDir" type="string">%s/</value>\n</values>\n' "$ide" > "$key/values.xml"
  done
fi
cp "$build"/*.exe "$build"/*.dll "$build"/*.config "$root/sdk/" 2>/dev/null || true

export MONO_REGISTRY_PATH="$root/registry" MONO_IOMAP=all tmp="$root/tmp"
case "${1:-}" in
  --layout) ;;
  --setup) exec mono "$setuphost" "$2" "$root/sdk/Telerik.OpenAccess.AddinInstaller.exe" ;;
  *) exec mono "$root/sdk/Telerik.OpenAccess.AddinInstaller.exe" "$@" ;;
esac
