#!/usr/bin/env bash
# GarteDor: build, test and start the site.  Usage: bash run.sh build|test|start
set -euo pipefail
cd "$(dirname "$0")"

build() {
    dotnet build GarteDor.slnx
}

case "${1:-}" in
    build) build ;;
    test) build && dotnet test GarteDor.slnx --no-build ;;
    *) echo "usage: bash run.sh build|test|start" >&2; exit 2 ;;
esac
