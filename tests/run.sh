#!/bin/bash
# Builds DorteTec and its tests and runs the tests under Mono on a virtual X display, then prints
# "N passed, N failed". Installs Mono and Xvfb with apt-get when they are missing.
set -u
cd "$(dirname "$0")/.."

need=""
command -v mono > /dev/null || need="$need mono-devel"
command -v xvfb-run > /dev/null || need="$need xvfb"
command -v xauth > /dev/null || need="$need xauth"
if [ -n "$need" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need > /dev/null || exit 1
fi

dotnet build tests/DorteTec.Tests/DorteTec.Tests.csproj -nologo -v q || exit 1

runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
log=$(mktemp)
# The clock test needs a local zone that Mono lists among the system zones; Etc/UTC is not.
export TZ=Asia/Tokyo MONO_IOMAP=all
timeout 1200 xvfb-run -a -s "-screen 0 1280x1024x24" \
  mono "$runner" tests/DorteTec.Tests/bin/Debug/net48/DorteTec.Tests.dll -noshadow -parallel none 2>&1 | tee "$log"
code=${PIPESTATUS[0]}

summary=$(grep -o "Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*" "$log" | tail -1)
rm -f "$log"
if [ -z "$summary" ]; then
  echo "0 passed, 1 failed"
  exit 1
fi
set -- $(echo "$summary" | tr -dc '0-9 ')
echo "$(($1 - $2 - $3 - $4)) passed, $(($2 + $3)) failed"
exit $code
