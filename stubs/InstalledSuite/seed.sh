#!/usr/bin/env bash
# Stand-in for an installed suite: builds and runs the seeder, which writes the install keys of
# versions 13.0 and 11.0 into Mono's file-backed registry and lays out the install folder
# (default ~/TalretecSuite, or the folder given as the first argument).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dotnet build "$here/InstalledSuite.csproj" -nologo -v q >/dev/null
mono "$here/bin/Debug/InstalledSuite.exe" "$@"
