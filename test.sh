#!/usr/bin/env bash
cd "$(dirname "$0")"
bash start.sh || exit 1
dotnet test tests
rc=$?
bash stop.sh
exit $rc
