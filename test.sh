#!/usr/bin/env bash
# Builds and starts the site, runs the tests against it, then stops it.
cd "$(dirname "$0")"
bash start.sh || exit 1
dotnet test tests
rc=$?
bash stop.sh
exit $rc
