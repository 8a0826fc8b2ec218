#!/usr/bin/env bash
# Builds UID02603D and runs its tests against a database made anew from the schema and seed.
set -euo pipefail
cd "$(dirname "$0")"
. db/setup.sh
dotnet test tests/Ixlelin.Tests.csproj
