#!/usr/bin/env bash
# Installs what this machine lacks, builds the library, the example and the tests, and runs the
# tests under Mono on a virtual screen.
set -euo pipefail
cd "$(dirname "$0")"

missing=()
for p in mono-devel xvfb xauth gcc libx11-dev; do
	dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
done
if [ ${#missing[@]} -gt 0 ]; then
	sudo=""
	[ "$(id -u)" = 0 ] || sudo=sudo
	$sudo apt-get update
	DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y "${missing[@]}"
fi

dotnet build example/Example.csproj
dotnet build tests/Tests.csproj
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
xvfb-run -a -s "-screen 0 1280x1024x24 -dpi 96" \
	mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll -noshadow -parallel none
